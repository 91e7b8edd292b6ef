using UnityEngine;

//! 초기화, 수리의 방법 선택 (Index: initialization_info, repair_Info 의 행)
public class LabChoicePopup : MonoBehaviour
{
	public static int Index;
	public static bool isRepair;	//! 고른 뒤 수리 (아니면 초기화)

	public void ChooseM()
	{
		Choose(0);
	}

	public void ChooseGold()
	{
		Choose(1);
	}

	//! 값을 낼 수 있으면 초기화는 확인 창, 수리는 바로 진행. 모자라면 팝업 4 (M) 나 3 (골드)
	void Choose(int idx)
	{
		Index = idx;

		int researchCnt = Constant.Instance.GetResearchCnt(Lab.index);
		int priceType = isRepair ? TableMgr.repair_Info[idx].RepairPriceType : TableMgr.initialization_info[idx].InitPriceType;
		int price = isRepair ? TableMgr.GetRepiarPrice(idx, researchCnt) : TableMgr.GetInitializationPrice(idx, researchCnt);
		if ((priceType == 0 ? Constant.Instance.userM.Self : Constant.Instance.userGold.Self) < price)
		{
			TagMgr.MainUIMgr.CreatePopup(priceType == 0 ? 4 : 3);
			return;
		}

		LabPopup labPopup = TagMgr.lab.labPopup;
		labPopup.gameObject.SetActive(true);
		if (isRepair)
		{
			labPopup.ShowRepairProcessing();
		}
		else
		{
			labPopup.ShowInitializationDialog(true);
		}
	}
}
