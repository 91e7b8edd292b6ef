using UnityEngine;

//! 인앱 결제 (Prime31). selectidx 가 6 보다 작으면 골드 (shop_exchange), 아니면 패키지 (package_Info + 6).
public class Prime31Mgr : Singleton<Prime31Mgr>
{
	public void Purchase(int idx)
	{
		Prime31.IAB.purchaseProduct("aceofsky_item_" + idx, PurchaseSucceeded, PurchaseFailed);
	}

	void PurchaseSucceeded(string sku)
	{
		if (StoreCtl.selectidx < 6)
		{
			TagMgr.MainUIMgr.GetGold();
		}
		else
		{
			Package.Instance.GetPackage();
		}
	}

	void PurchaseFailed(string sku, string error)
	{
		Object.Destroy((GameObject)TagMgr.MainUIMgr.waitPopup.Pop());
		WaitPopup.state = WaitPopup.STATE.None;
		TagMgr.MainUIMgr.CreatePopup(24);
	}
}
