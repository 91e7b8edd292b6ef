using UnityEngine;

//! 골드 구매 슬롯 (UIGrid_G). shop_exchange[idx] 의 골드를 인앱 결제로 산다.
public class GoldOnClick : MonoBehaviour 
{
	public int idx;
	public UILabel g;
	
	void Start()
	{
		g.text = TableMgr.item_consumable[TableMgr.shop_exchange[idx].ItemIndex].Gold.ToString("n0");
	}
	
	void OnClick()
	{
		StoreCtl.selectidx = idx;
		
		if(Application.loadedLevelName =="MainUIScene")
		{
			TagMgr.MainUIMgr.CreateWaitPopup();
		}
		else
		{
			TagMgr.GameUIMgr.CreateWaitPopup();
		}
		WaitPopup.state = WaitPopup.STATE.Gold;
		Prime31Mgr.Instance.Purchase(idx);
	}
}
