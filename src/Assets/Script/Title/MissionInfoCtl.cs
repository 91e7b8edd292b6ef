/*
 * Drives the mission briefing panel: it shows the selected mission's title, orders, story, reward
 * money, minimap and reward items, and shows or hides the Hard and Extreme buttons. The static
 * mSelectIdx (set by MissionOnClick) and EpisodeCtl.selectIdx together pick the mission.
 * UpdateMission redraws everything and always ends by calling SetCursor. Awake and Start register
 * this instance in TagMgr so that other scripts can call UpdateMission. Start must run before
 * UpdateMission's item loop, because it fills the itemScript and itemButton caches that loop uses.
 */
using UnityEngine;

public class MissionInfoCtl : MonoBehaviour {
	public UILabel labelTitle;
	public UILabel missionOder;
	public UILabel l_missionInfo;
	public UILabel l_missionInfoText;
	public UILabel labelOrder1;
	
	public UILabel missionRe;
	
	public UILabel money;
	
	
	public GameObject btnNommal;
	public GameObject btnHard;
	public GameObject btnExtremel;
	
	public UITexture map;
	public Texture[] maps;
	
	public UILabel episodeLable, normalLable, hardLable, extremeLable, startMissionLable, eligibleForItem;
	
	public EPCtl[] Allies_epList;
	public EPCtl[] CentralPowers_epList;
	
	/// <summary>
	/// Index of the selected mission within the episode, shared across all instances;
	/// MissionOnClick writes it before calling UpdateMission.
	/// </summary>
	public static int mSelectIdx = 0;
	
	public UISprite[] items;
	
	public GameObject[] backs;
	
	/// <summary>
	/// These arrays are parallel to items (and to backs): element i holds the UIButton and Item
	/// components of items[i], cached in Start.
	/// </summary>
	UIButton[] itemButton;
	Item[] itemScript;
	
	
	public UIScrollView _ScrollView;
	public Transform _Selector;
	
	public Transform _DiffiSelector;
	
	void Awake()
	{
		TagMgr.MissionInfoCtl = this;
	}
	
	void OnEnable()
	{
		// Resets the scroll view to its start position each time the panel is shown.
		_ScrollView.SetDragAmount(0, 0, false);
	}
	
	// Use this for initialization
	void Start () {
		TagMgr.MissionInfoCtl = this;
		
		// The panel deactivates itself unless the main UI is in the MissionInfo state; Start still
		// finishes, so the caches are built either way.
		if(MainUIMgr.state != MainUIMgr.STATE.MissionInfo)
			gameObject.SetActive(false);
		
		itemScript = new Item[items.Length];
		itemButton = new UIButton[items.Length];
		for(int i = 0; i<items.Length; i++)
		{
			itemScript[i] = items[i].GetComponent<Item>();
			itemButton[i] = items[i].GetComponent<UIButton>();
		}
		
		UpdateMission();
	}
	
	/// <summary>
	/// Reads the save byte that holds the Hard and Extreme state of the selected mission, and shows
	/// each button only when that byte is nonzero. The offsets +12 and +24 match the
	/// 12*DifficultyLevel term in MissionOnClick for levels 1 and 2. Example: selectIdx 2 and
	/// mSelectIdx 3 give stage 72, so the Hard slot is 72+12+23 = 107 and the Extreme slot is 119.
	/// </summary>
	public void SetCursor()
	{
		int _group = EpisodeCtl.GetGroup ();
		int stage = 0;
		int _stando1 = 0;
		int _stando2 = 0;
		
		// A selectIdx of zero or below leaves stage at 0.
		if (EpisodeCtl.selectIdx > 0)
		{
			stage =36*EpisodeCtl.selectIdx; 
		}
		
		_stando1 = (stage + 12);
		_stando2 = (stage + 24);
		
		_stando1 += (20 + mSelectIdx);
		_stando2 += (20 + mSelectIdx);
		
		stage += (20 + mSelectIdx);
		
		// Group 1 reads saveData1; any other group reads saveData2.
		if(_group == 1)
		{
			if(Constant.Instance.saveData1[_stando1]==0){
				TagMgr.MissionInfoCtl.btnHard.SetActive(false);
			}else{
				TagMgr.MissionInfoCtl.btnHard.SetActive(true);
			}
			if(Constant.Instance.saveData1[_stando2]==0){
				TagMgr.MissionInfoCtl.btnExtremel.SetActive(false);
			}else{
				TagMgr.MissionInfoCtl.btnExtremel.SetActive(true);
			}
		}
		else
		{
			if(Constant.Instance.saveData2[_stando1]==0){
				TagMgr.MissionInfoCtl.btnHard.SetActive(false);
			}else{
				TagMgr.MissionInfoCtl.btnHard.SetActive(true);
			}
			if(Constant.Instance.saveData2[_stando2]==0){
				TagMgr.MissionInfoCtl.btnExtremel.SetActive(false);
			}else{
				TagMgr.MissionInfoCtl.btnExtremel.SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// Linear search by texture name that returns the first match, or null; a null result leaves
	/// the minimap blank.
	/// </summary>
	public Texture GetMapImg(string name) 
	{
		for (int i = 0; i < maps.Length; i++)
		{
			if(maps[i].name == name)
			{
				return maps[i];
			}
		}
		return null;
	}
	
	/// <summary>
	/// Activates only the Allies entry whose index equals EpisodeCtl.selectIdx, calling ActiveEP
	/// with the mission index before it is shown, and hides every Central Powers entry. If
	/// selectIdx is out of range, every entry ends up hidden.
	/// </summary>
	public void SetAlliesEpisode()
	{
		for(int i=0; i < Allies_epList.Length;i++)
		{
			bool visible = ( i == EpisodeCtl.selectIdx );
			if( visible )
			{
				Allies_epList[i].ActiveEP( mSelectIdx );
			}
			Allies_epList[i].gameObject.SetActive(visible); 
		}		
		for(int i=0; i < CentralPowers_epList.Length;i++)
		{
			CentralPowers_epList[i].gameObject.SetActive(false); 
		}	
	}
	
	/// <summary>
	/// Mirror of SetAlliesEpisode: shows the matching Central Powers entry and hides all Allies
	/// entries.
	/// </summary>
	public void SetCentralPowersEpisode()
	{
		for(int i=0; i < CentralPowers_epList.Length;i++)
		{
			bool visible = ( i == EpisodeCtl.selectIdx );
			if( visible )
			{
				CentralPowers_epList[i].ActiveEP( mSelectIdx );
			}
			CentralPowers_epList[i].gameObject.SetActive(visible); 
		}
		for(int i=0; i < Allies_epList.Length;i++)
		{
			Allies_epList[i].gameObject.SetActive(false); 
		}			
	}
	
	public void UpdateMission()
	{
		if (Debug.isDebugBuild)
			Debug.Log("Mission IDX : " + (EpisodeCtl.missionIdx[mSelectIdx] + DifficultyBtn.DifficultyLevel));
		
		if (Debug.isDebugBuild)
			Debug.Log("CAMPE:::::: : " + Constant.Instance.userGroup);
		
		// A userGroup other than 1 or 2 leaves both episode lists as they are.
		if(Constant.Instance.userGroup == 1)
		{
			SetAlliesEpisode();
		}
		else if(Constant.Instance.userGroup == 2)
		{
			SetCentralPowersEpisode();
		}
		
		// 번역
		episodeLable.text = TableMgr.Text_UIGetText(episodeLable, 10);
		normalLable.text = TableMgr.Text_UIGetText(normalLable, 12);
		hardLable.text = TableMgr.Text_UIGetText(hardLable, 13);
		extremeLable.text = TableMgr.Text_UIGetText(extremeLable, 14);
		startMissionLable.text = TableMgr.Text_UIGetText(startMissionLable, 21);
		eligibleForItem.text = TableMgr.Text_UIGetText(eligibleForItem, 132);
		
		//mission setting
		if(EpisodeCtl.missionIdx[mSelectIdx] > -1)
		{
			int missonIdx = EpisodeCtl.CurrentMissionIdx();
			
			if (Debug.isDebugBuild)
				Debug.Log(TableMgr.MissionText_MissOrder(null, missonIdx));
			
			//title		
			if (labelTitle != null)
			{
				labelTitle.text = TableMgr.MissionText_MissTitle( labelTitle, missonIdx );
			}
			
			// 미션 정보
			if (labelOrder1 != null)
			{
				labelOrder1.text = TableMgr.MissionText_MissOrder(labelOrder1, missonIdx);
			}	
			
			//story
			if (l_missionInfoText != null)
			{
				l_missionInfoText.text = TableMgr.MissionText_MissStory( l_missionInfoText, missonIdx );
			}	
			
			missionOder.text = TableMgr.Text_UIGetText(missionOder, 19);
			missionRe.text = TableMgr.Text_UIGetText(missionRe, 20);
			l_missionInfo.text = TableMgr.Text_UIGetText(l_missionInfo, 93);
			
			//money
			money.text = TableMgr.mission[missonIdx].ClearRewardM1.ToString("n0");
			
			map.mainTexture = GetMapImg( TableMgr.mission[missonIdx].Mission_MiniTerrain );
			
			
			//items
			for(int i = 0; i < items.Length; i++)
			{
				int itemId = TableMgr.mission[missonIdx].Items[i];
				if (itemId >= 0)
				{		
					itemScript[i].itemIdx = itemId;
					backs[i].SetActive(true);
					items[i].gameObject.SetActive(true);
					items[i].spriteName = TableMgr.item_info[itemId].imageName;
					itemButton[i].gameObject.SetActive(true);
					itemButton[i].normalSprite = TableMgr.item_info[itemId].imageName;
				}
				else
				{
					backs[i].SetActive(false);
					items[i].gameObject.SetActive(false);
					itemButton[i].gameObject.SetActive(false);
				}
			}
			//mission setting end
		}
		//미션이 남아 있지 않을때
		else
		{
			// Clears the text and map only; the item slots keep whatever they last showed.
			if(labelTitle != null)
			{
				labelTitle.text=string.Empty;
			}
			if(missionOder != null)
			{
				missionOder.text=string.Empty;
			}
			if(l_missionInfoText != null)
			{
				l_missionInfoText.text=string.Empty;
			}
			if(labelOrder1 != null)
			{
				labelOrder1.text=string.Empty;
			}
			
			missionRe.text=string.Empty;
			money.text=string.Empty;
			
			map.mainTexture=null;
		}
		// SetCursor runs on both branches, so the Hard and Extreme buttons follow the selection
		// even when no mission is shown.
		SetCursor();
	}
}
