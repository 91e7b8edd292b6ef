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
