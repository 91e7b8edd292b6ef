using UnityEngine;
using System.Collections.Generic;

//! 전투 중 얻은 아이템 (BP, 골드, M) 과 필드의 드롭 아이템
public class DropItemMgr : ResourceManager<DropItemMgr>
{
	public List<DropItemCtl> dropItem = new List<DropItemCtl>();

	public int BP;
	public int gold;
	public int Mmoney;

	//! 미션 시작
	public void Init()
	{
		BP = 0;
		gold = 0;
		Mmoney = 0;
		dropItem.Clear();
	}

	//! 얻은 아이템 (item_consumable) 의 BP, 골드, M 을 모은다
	public void AddCnt(int item_ConsumableIdx)
	{
		TableMgr.ItemConsumableRow item = TableMgr.item_consumable[item_ConsumableIdx];
		BP += item.BP;
		gold += item.Gold;
		Mmoney += item.Mmoney;
	}
}
