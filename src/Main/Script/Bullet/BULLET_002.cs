/*
 * Bullet behaviour that flies and expires through BulletBase and logs Start, every Update and
 * every contact in debug builds. It passes contact tags to BulletBase's one-argument
 * CollisionEnter and spawns no effect of its own.
 */
using UnityEngine;

public class BULLET_002 : BulletBase
{
    /// <summary>
    /// 처음 호출
    /// </summary>
	protected new void Start ()
    {
        if (Debug.isDebugBuild) Debug.Log("Start() " + gameObject.name);
        base.Start();
	}

    /// <summary>
    /// 매 프레임 호출
    /// </summary>
    protected new void Update()
    {
        // Update runs every frame, so debug builds log once per frame for each live bullet.
        if (Debug.isDebugBuild) Debug.Log("Update() " + gameObject.name);
        base.Update();
    }

    /// <summary>
    /// 충돌 처리
    /// </summary>
    /// <param name="name"></param>
    /// <param name="o"></param>
    protected new void CollisionEnter(string name, GameObject o)
    {
        if(Debug.isDebugBuild) Debug.Log("OnCollisionEnter() " + gameObject.name);
        CollisionEnter(name);
    }

    protected new void OnTriggerEnter(Collider other)
    {
        CollisionEnter(other.transform.tag, other.transform.gameObject);
    }

    protected new void OnCollisionEnter(Collision other)
    {
        CollisionEnter(other.transform.tag, other.transform.gameObject);
    }
}
