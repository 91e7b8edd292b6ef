using UnityEngine;

//! 인앱 결제 (Prime31). selectidx 가 6 보다 작으면 골드 (shop_exchange), 아니면 패키지 (package_Info + 6).
/// 골드는 로비와 전투 중 (일시정지의 상점) 에 살 수 있다.
public class Prime31Mgr : Singleton<Prime31Mgr>
{
	public void Purchase(int idx)
	{
		Prime31.IAB.purchaseProduct("aceofsky_item_" + idx, PurchaseSucceeded, PurchaseFailed);
	}

	static bool InLobby()
	{
		return Application.loadedLevelName == LoadingMgr.SCENE_MENU;
	}

	void PurchaseSucceeded(string sku)
	{
		if (StoreCtl.selectidx >= 6)
		{
			Package.Instance.GetPackage();
		}
		else if (InLobby())
		{
			TagMgr.MainUIMgr.GetGold();
		}
		else
		{
			TagMgr.GameUIMgr.GetGold();
		}
	}

	void PurchaseFailed(string sku, string error)
	{
		WaitPopup.state = WaitPopup.STATE.None;
		if (InLobby())
		{
			Object.Destroy((GameObject)TagMgr.MainUIMgr.waitPopup.Pop());
			TagMgr.MainUIMgr.CreatePopup(24);
		}
		else
		{
			Object.Destroy((GameObject)TagMgr.GameUIMgr.waitPopup.Pop());
			TagMgr.GameUIMgr.CreatePopup(24);
		}
	}
}
