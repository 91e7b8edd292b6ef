using UnityEngine;

//! 광고 (Supersonic). 보상형 광고를 끝까지 보면 종류별로 보상을 기다리는 곳에 준다.
/// 0 로비의 무료 골드, 2 시간 종료 후 계속, 3 격추 후 재도전, TableMgr.RewardType.ChooseReward 보상 상자 다시 고르기
public class SupersonicManager : Singleton<SupersonicManager>
{
	public const uint AD_COOL_TIME = 30 * 60;		//! 무료 골드 광고의 대기 시간 (초)

	public void ShowRewardedVideo(int type)
	{
		//! 무료 골드는 대기 시간이 끝나야 (로비의 _ADCoolTime 이 가리는 동안은 안 됨)
		if (type == 0 && TableMgr.GetTimestamp() <= PrefsMgr._ShowAD)
		{
			return;
		}

		if (Supersonic.Agent.isRewardedVideoAvailable())
		{
			Supersonic.Agent.showRewardedVideo(() => Rewarded(type));
		}
	}

	void Rewarded(int type)
	{
		switch (type)
		{
			case 0:
				PrefsMgr.SetShowAD(TableMgr.GetTimestamp() + AD_COOL_TIME);
				TagMgr.MainUIMgr.OnADFinished(true);
				break;
			case 2:
				GameUIMgr.addItemConsumableInofIdx = UIPopup.POPUP_ANDROID_DATA.POPUP_INDEX_AD_TIME;
				TagMgr.GameUIMgr.Pause_ItemAdd(false);
				TagMgr.GameUIMgr.Pause_InGame();
				break;
			case 3:
				GameUIMgr.addItemConsumableInofIdx = UIPopup.POPUP_ANDROID_DATA.POPUP_INDEX_AD_HP;
				TagMgr.GameUIMgr.Pause_ItemAdd(false);
				TagMgr.GameUIMgr.Pause_InGame();
				break;
			case TableMgr.RewardType.ChooseReward:
				TagMgr._ChooseReward.ChooseOnceADResult();
				break;
		}
	}

	//! 전면 광고. 닫히면 보상 상자를 닫고 착륙 화면으로.
	public void ShowInterstitial()
	{
		Supersonic.Agent.showInterstitial(() =>
		{
			TagMgr._ChooseReward.Clear();
			TagMgr.GameUIMgr.InGame_GoLanding();
		});
	}
}
