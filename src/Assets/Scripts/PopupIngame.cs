/*
 * Shows an in-game message popup and handles how it closes. SetPopup stores the message index in
 * idx, picks the visible buttons from the message table's RType and fills the text. Most close
 * paths (OK, select-OK, Escape) first run SetMsg, which does an index-specific action, then
 * destroy the popup and set Time.timeScale back to 1. Cancel and X only destroy and restore the
 * time scale. SetMsg reads idx, so SetPopup should run before any close handler.
 */
using UnityEngine;

public class PopupIngame : MonoBehaviour
{
	public enum IDX
	{
		IDX_000 = 0,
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
		IDX_099
	}
	
	public int idx;
	
	public GameObject button_ok;
	public GameObject button_ok_cancel;
	public GameObject button_x;
	
	public UILabel name;
	public UILabel text;
	
	public UILabel itemDes;
	
	public UILabel button_okLable;
	public UILabel button_ok_cancelLable;
	
	public GameObject[] icons;
	
	/// <summary>
	/// A negative idx skips the message table and shows UI text entries 113, 114 and 115 on the
	/// body and both button labels. The name label is left as it was.
	/// </summary>
	public void SetPopup(int idx)
	{
		this.idx = idx;
		
		if(idx > -1)
		{
			name.enabled = false;
			text.enabled = true;
			
			// Only RType 0, 1 and 2 are handled: 0 shows no buttons, 1 only OK, 2 only OK/Cancel.
			// Any other value leaves the buttons as they were. The X button is hidden in all three
			// handled cases.
			switch(TableMgr.text_message[idx].RType)
			{
			case 0:
				{
					button_ok.SetActive(false);
					button_ok_cancel.SetActive(false);
					button_x.SetActive(false);
				}break;

			case 1:
				{
					button_ok.SetActive(true);
					button_ok_cancel.SetActive(false);
					button_x.SetActive(false);
				}break;

			case 2:
				{
					button_ok.SetActive(false);
					button_ok_cancel.SetActive(true);
					button_x.SetActive(false);
				}break;
			}

			SetText();
		}
		else
		{
			text.enabled = true;
			
			text.text = TableMgr.Text_UIGetText(text, 113);
			button_okLable.text = TableMgr.Text_UIGetText(button_okLable, 114);
			button_ok_cancelLable.text = TableMgr.Text_UIGetText(button_ok_cancelLable, 115);
		}
	}
	
	private void SetText()
	{	
		switch((IDX)idx)
		{
		// The message text is a format string whose {0} receives the consumable name of the
		// battle-zone shop item chosen by Pause.idx.
		case IDX.IDX_016:
			{
				text.text = string.Format(TableMgr.Text_MessageGetText(idx), TableMgr.Item_Consumable_Name(TableMgr.shop_battleZone[Pause.idx].ItemIndex));
			}break;
			
		default:
			{
				text.text = TableMgr.Text_MessageGetText(idx);
			}break;
		}
	}
	
	private void SetMsg()
	{		
		switch((IDX)idx)
		{
		// A popup opened with a negative index calls Pause_ItemAdd(false) on close, but only in a
		// debug build.
		case (IDX)(-1):
			{
				if(Debug.isDebugBuild)
				{
					TagMgr.GameUIMgr.Pause_ItemAdd(false);
				}
				break;
			}		
		
		case IDX.IDX_016:
			{ }break;

		// Closing message 32 through OK, select-OK or Escape quits the application.
		case IDX.IDX_032:
			{
                Application.Quit();
			}break;
		default:
			break;
		}
	}
	
	void LateUpdate()
	{
		// Escape acts like OK, so the index-specific action still runs.
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			SetMsg();
			
			DestroyObject(gameObject);

			Time.timeScale = 1f;
		}
	}
	
	public void PopupOK()
	{
		SetMsg();
		
		DestroyObject(gameObject);

        Time.timeScale = 1f;
	}

	public void PopupSelectOK()
	{
		// Hides the advertise object and shows the item button before the shared OK handling.
		TagMgr.GameUIMgr.advertise.SetActive(false);
		TagMgr.GameUIMgr.itmeBtn.SetActive(true);

		SetMsg();
		
		DestroyObject(gameObject);

        Time.timeScale = 1f;
	}

	/// <summary>
	/// Closes without SetMsg, so no index-specific action runs.
	/// </summary>
	public void PopupSelectNO()
	{
		DestroyObject(gameObject);
		
		Time.timeScale = 1f;
	}
	
	public void PopupX()
	{
		DestroyObject(gameObject);
		
		Time.timeScale = 1f;
	}
}
