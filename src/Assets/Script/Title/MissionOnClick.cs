/*
 * A mission button that each frame refreshes its number label and its lock and complete markers
 * from save data. A click on a button that is not locked makes this mission the selection in
 * MissionInfoCtl and moves the shared selector onto this button.
 */
using UnityEngine;

public class MissionOnClick : MonoBehaviour {
	public int missionIdx;
	
	public UILabel[] Label;
	public GameObject mislock;
	public GameObject miscom;
	
	
	UISprite sprite;
	Color color;
	
	
	TweenColor tweenColor;
	Color from;
	Color to;
	
	
	
	void Awake()
	{
	}
	
	void LateUpdate()
	{
		// Appends the mission number as two digits: missionIdx 4 shows "05".
		Label[0].text = TableMgr.Text_UIGetText(Label[0], 233)+(missionIdx+1).ToString("00");
		
		int _group = EpisodeCtl.GetGroup ();
		
		byte unlock = 0xFF;
		int stage = 0;
		
		// Save slot = 36*selectIdx + 12*difficulty + 20 + missionIdx; example: selectIdx 1,
		// difficulty 2, missionIdx 3 gives 36+24+23 = 83.
		if (EpisodeCtl.selectIdx > 0)
		{
			stage =36*EpisodeCtl.selectIdx; 
		}
		stage += (12*DifficultyBtn.DifficultyLevel);
		
		stage += (20 + missionIdx);
		
		if(_group == 1)
		{
			unlock = Constant.Instance.saveData1[stage];
		}
		else
		{
			unlock = Constant.Instance.saveData2[stage];
		}
		
		
		
		// 0 shows the lock, 1 shows neither marker, 2 shows the completed marker; any other value
		// leaves the markers as they were.
		if(unlock == 0)
		{
			miscom.SetActive(false);
			mislock.SetActive(true);
		}
		else if(unlock == 1)
		{
			miscom.SetActive(false);
			mislock.SetActive(false);
		}
		else if(unlock == 2)
		{
			mislock.SetActive(false);
			miscom.SetActive(true);
		}
	} 
	
	void OnClick()
	{
		// The lock marker's active state, set in LateUpdate, is the gate for selection.
		if(mislock.activeSelf == false)
		{
			MissionInfoCtl.mSelectIdx = missionIdx;
			TagMgr.MissionInfoCtl.UpdateMission();
			// Reparents the shared selector to this button and zeroes its local position, so it
			// sits on the clicked entry.
			TagMgr.MissionInfoCtl._Selector.transform.parent = transform;
			TagMgr.MissionInfoCtl._Selector.transform.localPosition = Vector3.zero;
			Debug.Log("MissionInfoCtl.mSelectIdx : " + MissionInfoCtl.mSelectIdx);
		}
	}
}
