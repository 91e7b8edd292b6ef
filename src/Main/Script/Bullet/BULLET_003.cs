/*
 * Rocket behaviour that flies straight along the direction BulletBase captured until it has
 * travelled its range, then is handed to physics with a forward push. It explodes once, on its
 * first contact with terrain, an airplane or an NPC on another layer. Start records the launch
 * point and, for rockets on the AIRPLANE layer, loads the range from the fighter table and the
 * blast radius from the airplane controller. Update replaces BulletBase's movement but keeps the
 * same lifetime countdown, and the isHit flag stops later contacts from triggering the blast
 * again.
 */
using System;
using UnityEngine;
using ejoy2dgame;

public class BULLET_003 : BulletBase
{
    Vector3 startPoint = new Vector3();
    bool isAirplane = false;
    bool isHit = false;

    /// <summary>
    /// 처음 호출 (미사일)
    /// </summary>
    protected new void Start()
    {
        if (Debug.isDebugBuild) Debug.Log("Start() " + gameObject.name);
        base.Start();

        startPoint = gameObject.transform.position;
        isAirplane = (gameObject.layer == LayerMask.NameToLayer("AIRPLANE"));

        if(isAirplane) {
			bulletCtl.Range = TableMgr.fighter[TagMgr.AirplaneCtl.tableIndex].RocketRange;
            bulletCtl.radius = TagMgr.AirplaneCtl.RocketDRadius();
        }
    }

    /// <summary>
    /// 매 프레임 호출
    /// </summary>
    protected new void Update()
    {
        // A Range of -1 marks the rocket as past its straight flight. It is also BulletCtl's
        // default, so a rocket whose Range is never set is not translated here at all.
        if (bulletCtl.Range != -1)
        {
            transform.Translate(trans * bulletCtl.speed * Time.deltaTime);
            if (bulletCtl.Range < Vector3.Distance(transform.position, startPoint))
            {
                // Setting Range to -1 makes this hand-off run only once. With speed 200 and
                // rocketAddForce 10, the push is 2000 along the rocket's forward axis.
                bulletCtl.Range = -1;
                Rigidbody r = gameObject.GetComponent<Rigidbody>();
                r.isKinematic = false;
                r.AddForce(transform.forward * bulletCtl.speed * bulletCtl.rocketAddForce);
            }
        }

        bulletCtl.deleteTime -= Time.deltaTime;
        if (bulletCtl.deleteTime < 0) Destroy(gameObject);
    }

    /// <summary>
    /// 충돌 처리
    /// </summary>
    /// <param name="name"></param>
    /// <param name="o"></param>
    protected new void CollisionEnter(string name, GameObject o)
    {
        if (Debug.isDebugBuild) Debug.Log("OnCollisionEnter() " + gameObject.name);
        if (!isHit && (TagMgr.isTerrain(name) || TagMgr.isAirplane(name) || (TagMgr.isNPC(name) && gameObject.layer != o.layer)))
        {
            isHit = true;
            // The collider is widened to the blast radius so the explosion can reach nearby
            // objects during the 0.2 seconds before the rocket is destroyed.
            gameObject.GetComponent<SphereCollider>().radius = bulletCtl.radius; // 폭발 범위 지정

            int efIndex;
            if (isAirplane) efIndex = TableMgr.fighter[TagMgr.AirplaneCtl.tableIndex].RoketHitEffect;
            else efIndex = EFFECT_INDEX.BULLET_003_HIT;
            
            TagMgr.EffectMgr.Create(efIndex, transform.position);
            Destroy(gameObject, 0.2f);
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
