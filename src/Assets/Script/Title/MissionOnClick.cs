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
		Label[0].text = TableMgr.Text_UIGetText(Label[0], 233)+(missionIdx+1).ToString("00");
		
		int _group = EpisodeCtl.GetGroup ();
		
		int ungroup = -1;
		byte unlock = 0xFF;
		int stage = 0;
		int _stando = 0;
		int _stando1 = 0;
		int _stando2 = 0;
		
		if (EpisodeCtl.selectIdx > 0)
		{
			stage =36*EpisodeCtl.selectIdx; 
		}
		stage += (12*DifficultyBtn.DifficultyLevel);
		
		_stando = stage;
		_stando1 = (stage + 12);
		_stando2 = (stage + 24);
		
		_stando += (20 + missionIdx);
		_stando1 += (20 + missionIdx);
		_stando2 += (20 + missionIdx);
		
		stage += (20 + missionIdx);
		
		if(_group == 1)
		{
			ungroup = Constant.Instance.saveData1[EpisodeCtl.selectIdx];
			unlock = Constant.Instance.saveData1[stage];
		}
		else
		{
			ungroup = Constant.Instance.saveData2[EpisodeCtl.selectIdx];
			unlock = Constant.Instance.saveData2[stage];
		}
		
		
		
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
		if(mislock.activeSelf == false)
		{
			MissionInfoCtl.mSelectIdx = missionIdx;
			TagMgr.MissionInfoCtl.UpdateMission();
			TagMgr.MissionInfoCtl._Selector.transform.parent = transform;
			TagMgr.MissionInfoCtl._Selector.transform.localPosition = Vector3.zero;
			Debug.Log("MissionInfoCtl.mSelectIdx : " + MissionInfoCtl.mSelectIdx);
		}
	}
}
