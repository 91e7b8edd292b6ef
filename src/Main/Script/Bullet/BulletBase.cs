/*
 * Shared base for bullet behaviours. Start caches the sibling BulletCtl and the airplane manager's
 * forward vector at that moment. Update then moves the bullet along that fixed vector at
 * BulletCtl.speed and destroys it once BulletCtl.deleteTime runs out.
 */
using UnityEngine;

public abstract class BulletBase : MonoBehaviour
{
    protected BulletCtl bulletCtl;
	protected Vector3 trans;

    /// <summary>
    /// 처음 호출
    /// </summary>
    protected void Start()
    {
        bulletCtl = this.gameObject.GetComponent<BulletCtl>();
        trans = TagMgr.AirplaneMgr.transform.forward;
    }

    /// <summary>
    /// 매 프레임 호출
    /// </summary>
    protected void Update ()
    {
        // Translate works in local space, so with speed 200 and a 0.02 s frame the bullet moves 4
        // units per frame.
        transform.Translate(trans * bulletCtl.speed*Time.deltaTime);

        bulletCtl.deleteTime -= Time.deltaTime;
        if (bulletCtl.deleteTime < 0) Destroy(gameObject);
    }

    /// <summary>
    /// 충돌 처리
    /// </summary>
    /// <param name="name"></param>
    protected void CollisionEnter(string name)
    {
    }

    protected void OnTriggerEnter(Collider other)
    {
        CollisionEnter(other.transform.tag);
    }

    protected void OnCollisionEnter(Collision other)
    {
        CollisionEnter(other.transform.tag);
    }
}
