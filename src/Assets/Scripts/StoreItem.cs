using UnityEngine;

//! 스토어 목록 (Store._Scroll) 의 슬롯. 이름이 진영 기체 목록의 번호.
public class StoreItem : MonoBehaviour
{
	public int _Num;

	public UILabel _Name;
	public UITexture _Icon;

	void SetItem()
	{
		_Num = int.Parse(transform.name);

		int idx = TableMgr.shop_fighter[GetShopIdx()].FighterIndex;

		_Name.text = TableMgr.fighter[idx].Model;
		_Icon.mainTexture = TagMgr.Store.GetTexture(TableMgr.fighter[idx].Model);
	}

	//! shop_fighter 의 행
	int GetShopIdx()
	{
		if (Constant.Instance.userGroup == 2)
		{
			return TableMgr.shop_fighter.IndexOf(TableMgr.shop_fighter_c[_Num]);
		}
		return TableMgr.shop_fighter.IndexOf(TableMgr.shop_fighter_a[_Num]);
	}

	void OnClick()
	{
		StoreCtl.selectidx = GetShopIdx();

		TagMgr.Store._Selector.position = transform.position;
		TagMgr.Store.UpdateInof();
	}
}
