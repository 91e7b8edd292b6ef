using UnityEngine;

//! 필드의 드롭 아이템. 맵에 표시된다 (mark).
public class DropItemCtl : MonoBehaviour
{
	[System.NonSerialized]
	public GameObject mark;

	void Awake()
	{
		TagMgr.DropItemMgr.dropItem.Add(this);
	}

	void OnDestroy()
	{
		TagMgr.DropItemMgr.dropItem.Remove(this);
		if (mark != null)
		{
			Destroy(mark);
		}
	}
}
