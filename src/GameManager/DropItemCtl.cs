using UnityEngine;

//! 필드의 드롭 아이템 (item_consumable). 맵에 표시되고 (mark), 비행기가 지나가면 얻는다.
public class DropItemCtl : MonoBehaviour
{
	public int item_ConsumableIdx;

	[System.NonSerialized]
	public GameObject mark;

	void Awake()
	{
		TagMgr.DropItemMgr.dropItem.Add(this);
	}

	//! 얻은 것은 착륙 때 정산되고 (DropItemMgr), 화면에 알린다
	void OnTriggerEnter(Collider other)
	{
		if (!TagMgr.isAirplane(other.transform.tag))
		{
			return;
		}

		TagMgr.DropItemMgr.AddCnt(item_ConsumableIdx);
		TagMgr.GameUIMgr.CreateDropItemText(string.Format(TableMgr.Text_UIGetText(null, 97), TableMgr.Item_Consumable_Name(item_ConsumableIdx)));
		Destroy(gameObject);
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
