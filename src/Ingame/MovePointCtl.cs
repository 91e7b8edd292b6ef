using UnityEngine;

//! 이동 미션의 지점. 플레이어가 순서 (index) 대로 지나가면 NPCMgr.Move_SucConditionCur 가 오른다.
public class MovePointCtl : MonoBehaviour
{
	public int index;

	void OnTriggerEnter(Collider other)
	{
		if (!TagMgr.isAirplane(other.transform.tag) || !TagMgr.NPCMgr.Move_OnOff || TagMgr.NPCMgr.Move_SucConditionCur != index)
		{
			return;
		}

		TagMgr.NPCMgr.Move_SucConditionCur++;
		TagMgr.NPCMgr.CheckResult();
		gameObject.SetActive(false);
	}
}
