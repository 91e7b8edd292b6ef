using UnityEngine;

//! 연구소 페이지. index 는 로비에서 고른 기체.
public class Lab : MonoBehaviour
{
	public static int index;

	public LabPopup labPopup;
	public LabWeaponInfo weaponInfo;
	public GameObject labChoicePopup;

	void Awake()
	{
		TagMgr.lab = this;
	}

	void OnEnable()
	{
		MainPivot.type = MainPivot.eTYPE.LAB;
		UpdateData();
	}

	void OnDisable()
	{
		MainPivot.type = MainPivot.eTYPE.LOBBY;
	}

	void LateUpdate()
	{
		if (index != MainPivot.selectIdx)
		{
			UpdateData();
		}
	}

	//! 방공포 해제 버튼: 해제 값을 낼 수 있으면 팝업 25 (확인하면 Unlock), 모자라면 팝업 4 (M) 나 3
	public void ClickUnlock()
	{
		if (Constant.Instance.IsUnlocked(index))
		{
			return;
		}

		int priceType = TableMgr.fighter[index].UnlockPriceType;
		if (Constant.Instance.GetUserItemCnt(priceType) < TableMgr.fighter[index].UnlockPriceValue)
		{
			TagMgr.MainUIMgr.CreatePopup(TableMgr.item_info[priceType].ItemType == 1 ? 4 : 3);
			return;
		}
		TagMgr.MainUIMgr.CreatePopup(25);
	}

	//! 초기화 / 수리 버튼: M 이나 골드를 고른다 (LabChoicePopup)
	public void ClickInitialization()
	{
		LabChoicePopup.isRepair = false;
		labChoicePopup.SetActive(true);
	}

	public void ClickRepair()
	{
		LabChoicePopup.isRepair = true;
		labChoicePopup.SetActive(true);
	}

	//! 방공포 해제 (팝업 25 의 확인)
	public void Unlock()
	{
		labPopup.gameObject.SetActive(true);
		labPopup.ShowUnlockProcessing();
	}

	public void UpdateData()
	{
		index = MainPivot.selectIdx;
		weaponInfo.SetValue(index);
	}

	public void HideLabChoicePopup()
	{
		labChoicePopup.SetActive(false);
	}
}
