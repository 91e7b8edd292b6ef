/*
 * Handles bullet hits on an NPC from either trigger or physical contact, reading the hit points
 * and table index from the NPCCtl on the same object.
 */
using UnityEngine;

public class NPCBase : MonoBehaviour {

	//-------------------------------
	protected NPCCtl npcCtl;
	//-------------------------------

	protected void Start () {
		npcCtl = gameObject.GetComponent<NPCCtl> ();
	}

	protected void Update () {
	}

	protected void CollisionEnter( string name ){
		if (TagMgr.isBullet (name)) {
			// Table index 85 loses 20 hit points per hit; with hp 50 it survives two hits and is
			// destroyed on the third. Every other NPC is destroyed on its first hit.
			if ( npcCtl.tableIndex == 85 ){
				npcCtl.hp -= 20;
				if( npcCtl.hp <= 0 ){
					TagMgr.NPCMgr.AddCnt(npcCtl.tableIndex);
					DestroyObject (gameObject);
					TagMgr.EffectMgr.Create( 5, transform.position );
				} else {
					TagMgr.EffectMgr.Create( 20, transform.position );
				}
			} else {
				TagMgr.NPCMgr.AddCnt(npcCtl.tableIndex);
				DestroyObject (gameObject);
				TagMgr.EffectMgr.Create( 0, transform.position );
			}
		}
	}

	//トリガー用の当たり判定
	protected void OnTriggerEnter(Collider other) {
		CollisionEnter( other.transform.tag );
	}
	
	//コリジョン(物理あり)の当たり判定
	protected void OnCollisionEnter(Collision other) {
		CollisionEnter( other.transform.tag );
	}
}
