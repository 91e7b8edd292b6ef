/*
 * Bomb behaviour that moves and ages through BulletBase. Once it comes within startDis (20 units)
 * of the airplane's bombTargetBackup, it detonates a single time, widening its collider to the
 * bomb blast radius and shaking the camera. After detonation, endTime gives the blast two seconds
 * before the bomb removes itself, unless BulletBase's deleteTime countdown destroys it first.
 * Contacts with terrain, or with NPCs on another layer, only spawn the hit effect and do not end
 * the bomb.
 */
using UnityEngine;
using ejoy2dgame;

public class BULLET_004 : BulletBase
{
    bool isEnd = false;
    float startDis = 20.0f;
    bool isStart = true;
    float endTime = 2.0f;

    /// <summary>
    /// 처음 호출 (폭탄)
    /// </summary>
    protected new void Start()
    {
        if (Debug.isDebugBuild) Debug.Log("Start() " + gameObject.name);
        base.Start();
    }

    /// <summary>
    /// 매 프레임 호출
    /// </summary>
    protected new void Update()
    {
        if (Debug.isDebugBuild) Debug.Log("Update() " + gameObject.name);

        base.Update();

        // isStart limits detonation to the first frame inside the radius, and bombTargetBackup is
        // read every frame until then.
        if (isStart && Vector3.Distance(TagMgr.AirplaneCtl.bombTargetBackup.transform.position, transform.position) < startDis)
        {
            isStart = false;
            isEnd = true;
            gameObject.GetComponent<SphereCollider>().radius = TagMgr.AirplaneCtl.BombDRadius();     // 폭발 범위 지정

            TagMgr.CameraCtl.SetShakeUpDown(1.0f);  // 화면 흔들기
        }

        if (isEnd)
        {
            endTime -= Time.deltaTime;
            if (endTime < 0.0f) Destroy(gameObject);
        }
    }

    /// <summary>
    /// 충돌 처리
    /// </summary>
    /// <param name="name"></param>
    /// <param name="o"></param>
    protected new void CollisionEnter(string name, GameObject o)
    {
        if (Debug.isDebugBuild) Debug.Log("OnCollisionEnter() " + gameObject.name);

        if (TagMgr.isTerrain(name))
        {
            TagMgr.EffectMgr.Create(EFFECT_INDEX.BULLET_004_HIT, transform.position);
        } else if(TagMgr.isNPC(name) && gameObject.layer != o.layer) {
            TagMgr.EffectMgr.Create(EFFECT_INDEX.BULLET_004_HIT, transform.position);
        }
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
