/*
 * A modal message popup: SetPopup loads a message from the message table, chooses the button set
 * by the message's RType and fills the text. Each way of closing it (OK, Yes, No, X or Escape)
 * runs SetMsg, which acts on the message index and the isYesNo flag, then destroys the popup and
 * resets WaitPopup.state to None. Only the OK and Yes handlers set isYesNo to true.
 */
using UnityEngine;

public class Popup : MonoBehaviour {
	
	public int idx;
	
	public GameObject button_ok;
	public GameObject button_ok_cancel;
	public GameObject button_x;
	
	public UILabel name;
	public UILabel text;
	
	public UILabel _SingleOK;
	public UILabel _OK;
	public UILabel _Cancel;
	
	void OnEnable()
	{		
		_SingleOK.text = TableMgr.Text_UIGetText(_SingleOK, (int)TableMgr.eTEXT_UI.OK);
		_OK.text = TableMgr.Text_UIGetText(_OK, (int)TableMgr.eTEXT_UI.OK);
		_Cancel.text = TableMgr.Text_UIGetText(_Cancel, (int)TableMgr.eTEXT_UI.POPUP_BTN_CANCEL);
	}
	
	/// <summary>
	/// RType 0 hides all buttons, 1 shows the single OK, 2 shows OK and Cancel; any other RType
	/// leaves the buttons as they are. The message table is loaded on demand the first time it is
	/// needed.
	/// </summary>
	public void SetPopup(int idx, params object[] args)
	{
		this.idx = idx;
		name.enabled=false;
		text.enabled=true;
		
		if(TableMgr.text_message == null)
			TableMgr.LoadTexMessage(true);
		
		if (Debug.isDebugBuild)
			Debug.Log(idx);
		
		if (Debug.isDebugBuild)
			Debug.Log(TableMgr.text_message[idx]);
		
		if(TableMgr.text_message[idx].RType == 0)
		{
			button_ok.SetActive(false);
			button_ok_cancel.SetActive(false);
			button_x.SetActive(false);
		}
		else if(TableMgr.text_message[idx].RType == 1)
		{
			button_ok.SetActive(true);
			button_ok_cancel.SetActive(false);
			button_x.SetActive(false);
		}
		else if(TableMgr.text_message[idx].RType == 2)
		{
			button_ok.SetActive(false);
			button_ok_cancel.SetActive(true);
			button_x.SetActive(false);
		}
		
		SetText(args);
	}
	
	/// <summary>
	/// Set to true only by the OK handlers; No, X and Escape run SetMsg with its current value,
	/// which is false unless something else set it.
	/// </summary>
	public bool isYesNo;
	private void SetText(params object[] args)
	{
		// With no extra arguments the params array is empty rather than null, so string.Format
		// still runs on the message text; only an explicit null skips formatting.
		text.text = (args == null) ? 
			TableMgr.Text_MessageGetText(idx) : 
				string.Format(TableMgr.Text_MessageGetText(idx), args);
	}
	
	public void SetText(string s)
	{
		text.text = s;
	}
	
	public void SetTextAddParam(string param)
	{
		// Fills the {0} placeholder in the text already shown, so it must follow a SetPopup or
		// SetText whose text contains that placeholder.
		text.text = string.Format(text.text, param);
	}
	
	private void SetMsg()
	{
		// The message index is cast to IDX, whose members map to 0..99; any unlisted index falls
		// to default and does nothing.
		switch((IDX)idx)
		{
		case IDX.IDX_003://버스팅 보급 출격
			if (isYesNo)
			{
				SupersonicManager.Instance.ShowRewardedVideo(0);
			}
			break;
		case IDX.IDX_016://전체접속 
			break;
		case IDX.IDX_017://withdraw
		case IDX.IDX_019://gameend
			if(isYesNo)
			{
				Application.Quit();
			}
			break;
		case IDX.IDX_018://업데이트체크
		case IDX.IDX_021://마음1개
			if(isYesNo)
			{
				// Opens a fixed external URL when the user confirms.
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.lordalix.aceofsky");
			}
			break;
		case IDX.IDX_022://앱 강제종료 		
			// Quits whatever the answer is.
			Application.Quit();
			
			break;
		case IDX.IDX_024: //결제
			break;			
		case IDX.IDX_025: //언락
			if(isYesNo)
			{
				TagMgr.lab.Unlock();
			}
			break;
		case IDX.IDX_032: //콘티뉴
			if(isYesNo)
			{
				// On yes, pauses the game and flags that the continue comes from an ad before
				// requesting the rewarded video; on no, restores time scale and goes to landing as
				// a result screen.
				TagMgr.GameUIMgr.InGame_Pause();
				TagMgr.GameUIMgr._ContinueAD = true;
				SupersonicManager.Instance.ShowRewardedVideo(2);
			}
			else
			{
				Time.timeScale = 1f;
				Landing.isComplete=false;
				TagMgr.GameUIMgr.isResult=true;
				TagMgr.GameUIMgr.InGame_GoLanding();
			}
			break;
		case IDX.IDX_033: //리트라이
			if(isYesNo)
			{
				TagMgr.GameUIMgr.InGame_Pause();
				TagMgr.GameUIMgr._ContinueAD = true;
				SupersonicManager.Instance.ShowRewardedVideo(3);
			}
			else
			{
				// Declining the retry restores time scale and ends the game.
				Time.timeScale = 1f;
				TagMgr.AirplaneCtl.SetGameOver();
			}			
			break;
		default:
			//메세지를 선택할 수 없으면
			break;
		}
		
	}
	
	void LateUpdate()
	{		
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			// Escape is ignored while WaitPopup is in the DateOut state; otherwise it closes the
			// popup like a negative answer.
			if(WaitPopup.state != WaitPopup.STATE.DateOut)
			{
				SetMsg();
				DestroyObject(this.gameObject);
				WaitPopup.state = WaitPopup.STATE.None;	
			}
		}
	}
	
	public void PopupOK()
	{
		isYesNo=true;
		SetMsg();
		DestroyObject(this.gameObject);
		WaitPopup.state = WaitPopup.STATE.None;	
	}
	
	public void PopupSelectOK()
	{
		isYesNo=true;
		SetMsg();
		DestroyObject(this.gameObject);
		WaitPopup.state = WaitPopup.STATE.None;	
	}
	
	public void PopupSelectNO()
	{
		SetMsg();
		DestroyObject(this.gameObject);
		WaitPopup.state = WaitPopup.STATE.None;	
	}
	
	public void PopupX()
	{
		SetMsg();
		DestroyObject(this.gameObject);
		WaitPopup.state = WaitPopup.STATE.None;
	}
	
	public void MoreGame()
	{
		TagMgr.MainUIMgr.Main_GoCallHome();
	}
	
	/// <summary>
	/// Members are in declaration order, so each member's value equals the message index in its
	/// name.
	/// </summary>
	public enum IDX
	{
		IDX_000,
		IDX_001,
		IDX_002,
		IDX_003,
		IDX_004,
		IDX_005,
		IDX_006,
		IDX_007,
		IDX_008,
		IDX_009,
		
		IDX_010,
		IDX_011,
		IDX_012,
		IDX_013,
		IDX_014,
		IDX_015,
		IDX_016,
		IDX_017,
		IDX_018,
		IDX_019,
		
		IDX_020,
		IDX_021,
		IDX_022,
		IDX_023,
		IDX_024,
		IDX_025,
		IDX_026,
		IDX_027,
		IDX_028,
		IDX_029,
		
		IDX_030,
		IDX_031,
		IDX_032,
		IDX_033,
		IDX_034,
		IDX_035,
		IDX_036,
		IDX_037,
		IDX_038,
		IDX_039,
		
		IDX_040,
		IDX_041,
		IDX_042,
		IDX_043,
		IDX_044,
		IDX_045,
		IDX_046,
		IDX_047,
		IDX_048,
		IDX_049,
		
		IDX_050,
		IDX_051,
		IDX_052,
		IDX_053,
		IDX_054,
		IDX_055,
		IDX_056,
		IDX_057,
		IDX_058,
		IDX_059,
		
		IDX_060,
		IDX_061,
		IDX_062,
		IDX_063,
		IDX_064,
		IDX_065,
		IDX_066,
		IDX_067,
		IDX_068,
		IDX_069,
		
		IDX_070,
		IDX_071,
		IDX_072,
		IDX_073,
		IDX_074,
		IDX_075,
		IDX_076,
		IDX_077,
		IDX_078,
		IDX_079,
		
		IDX_080,
		IDX_081,
		IDX_082,
		IDX_083,
		IDX_084,
		IDX_085,
		IDX_086,
		IDX_087,
		IDX_088,
		IDX_089,
		
		IDX_090,
		IDX_091,
		IDX_092,
		IDX_093,
		IDX_094,
		IDX_095,
		IDX_096,
		IDX_097,
		IDX_098,
		IDX_099,
	}
}
