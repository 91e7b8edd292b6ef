using System;
using UnityEngine;

public class BULLET_005 : BulletBase
{
    /// <summary>
    /// 처음 호출
    /// </summary>
    protected new void Start()
    {
        base.Start();
    }

    /// <summary>
    /// 매 프레임 호출
    /// </summary>
    protected new void Update()
    {
        base.Update();
    }

    /// <summary>
    /// 충돌 처리
    /// </summary>
    /// <param name="name"></param>
    /// <param name="o"></param>
    protected new void CollisionEnter(String name, GameObject o)
    {
        // Only terrain hits spawn BULLET_005_HIT. The bullet keeps moving and is removed only by
        // the deleteTime countdown in BulletBase.Update.
        if (TagMgr.isTerrain(name))
        {
            TagMgr.EffectMgr.Create(EFFECT_INDEX.BULLET_005_HIT, transform.position);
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
