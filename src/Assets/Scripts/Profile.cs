/*
 * Drives the profile screen. Each frame, LateUpdate rewrites the device id, nickname, NPCMgr kill
 * counters and all localized labels, so they follow changes made elsewhere. ChangeNickName opens a
 * nickname panel. Cancel, Escape or UpdateNicknameToServer close it, and only
 * UpdateNicknameToServer stores the trimmed name and saves through TableMgr.SaveForEncrypt. Backup
 * and import open a wait popup and set WaitPopup.state when the social user is authenticated.
 * DownLoadFile fetches bytes into TableMgr, removes the wait popup and resets that state. Start
 * must run first because it caches the input components the other methods use.
 */
using UnityEngine;
using System.Collections;


public class Profile : MonoBehaviour
{
	public UILabel uid;
	public UILabel nickName;
	
	public UILabel infantryKilled;
	public UILabel AircraftsDestroyed;
	public UILabel VehiclesDestroyed;
	public UILabel BuildingsDestroyed;
	
	public UILabel profileLable;
	
	public UILabel uidLable;
	public UILabel nickNameLable;
	
	public UILabel infantryKilledLable;
	public UILabel AircraftsDestroyedLable;
	public UILabel VehiclesDestroyedLable;
	public UILabel BuildingsDestroyedLable;
	
	public UILabel OKLable;
	public UILabel BackupDataToServerLable;
	public UILabel ImportBackupDataLable;

	public UILabel NewNickNameLable;
	public UILabel NewNIckNameOKLable;
	public UILabel NewNIckNameCancelLable;

 	private UIInput uiInput;
	private UILabel textInput;
	public GameObject InputNickName;

	void Start()
	{
        TagMgr.Profile = this;

		// Takes the first UIInput on this object or its children, and the UILabel on that same
		// object. Cancel, ChangeNickName and UpdateNicknameToServer depend on both.
		uiInput = gameObject.GetComponentInChildren<UIInput>();
		textInput = uiInput.GetComponent<UILabel>();
		InputNickName.SetActive(false);
	}

	void LateUpdate()
	{	
		uid.text = SystemInfo.deviceUniqueIdentifier;
		nickName.text = Constant.Instance.userNick;
		
		if(0 == NPCMgr.InfantryKilled)
		{
			infantryKilled.text = "0";
		}
		else
		{
			// "n0" adds group separators with no decimals, so 12345 shows as 12,345 in a culture
			// that uses commas.
			infantryKilled.text = NPCMgr.InfantryKilled.ToString("n0");
		}
		
		if(0 == NPCMgr.AircraftsDestroyed)
		{
			AircraftsDestroyed.text = "0";
		}
		else
		{
			AircraftsDestroyed.text = NPCMgr.AircraftsDestroyed.ToString("n0");
		}
		
		if(0 == NPCMgr.VehiclesDestroyed)
		{
			VehiclesDestroyed.text = "0";
		}
		else
		{
			VehiclesDestroyed.text = NPCMgr.VehiclesDestroyed.ToString("n0");
		}
		
		if(0 == NPCMgr.BuildingsDestroyed)
		{
			BuildingsDestroyed.text = "0";
		}
		else
		{
			BuildingsDestroyed.text = NPCMgr.BuildingsDestroyed.ToString("n0");
		}

		profileLable.text = TableMgr.Text_UIGetText(profileLable, (int)TableMgr.eTEXT_UI.PROFILE);
		
		uidLable.text = TableMgr.Text_UIGetText(uidLable, 104);
		nickNameLable.text = TableMgr.Text_UIGetText(nickNameLable, 73);
		
		infantryKilledLable.text = TableMgr.Text_UIGetText(infantryKilledLable, 75);
		AircraftsDestroyedLable.text = TableMgr.Text_UIGetText(AircraftsDestroyedLable, 76);
		VehiclesDestroyedLable.text = TableMgr.Text_UIGetText(VehiclesDestroyedLable, 77);
		BuildingsDestroyedLable.text = TableMgr.Text_UIGetText(BuildingsDestroyedLable, 78);
		
		OKLable.text = TableMgr.Text_UIGetText(OKLable, 116);

		NewNickNameLable.text = TableMgr.Text_UIGetText(NewNickNameLable, 105);
		NewNIckNameOKLable.text = TableMgr.Text_UIGetText(NewNIckNameOKLable, (int)TableMgr.eTEXT_UI.OK);
		NewNIckNameCancelLable.text = TableMgr.Text_UIGetText(NewNIckNameCancelLable, (int)TableMgr.eTEXT_UI.POPUP_BTN_CANCEL);

		// Escape only closes the nickname panel while it is showing. Otherwise the key is ignored
		// here.
		if(InputNickName.activeSelf && Input.GetKeyUp(KeyCode.Escape))
		{
			uiInput.hideInput = true;
			uiInput.enabled = false;

			InputNickName.SetActive(false);
		}
	}

	float GoogleCloudDownloadTime = 15f;
	IEnumerator DownLoadFile (string url)
	{
		WWW www = new WWW (url);

		// Polls once per frame until the request finishes.
		while (!www.isDone)
		{
			yield return null;
		}
		
		// Cleared first so that a failed download leaves saveData null.
		TableMgr.saveData = null;
		if(string.IsNullOrEmpty(www.error))
		{
			TableMgr.saveData = www.bytes;
			// On success the bytes go to LoadForDecrypt, and the result is written straight back
			// with SaveForEncrypt.
			TableMgr.LoadForDecrypt(true);
			TableMgr.SaveForEncrypt(true);
		}
		else
		{
			// On error the state becomes None, which skips the completion popup below.
			WaitPopup.state = WaitPopup.STATE.None;
		}
		www.Dispose();

		// Destroys the wait popup on top of the MainUIMgr stack whether or not the download
		// succeeded.
		DestroyObject((GameObject)TagMgr.MainUIMgr.waitPopup.Pop());

		switch(WaitPopup.state)
		{
		// Popup 15 appears only when the state is still GoogleCloudDownload, meaning the download
		// succeeded.
		case WaitPopup.STATE.GoogleCloudDownload:
			{
				TagMgr.MainUIMgr.CreatePopup(15);
			}break;
		}
		
		WaitPopup.state = WaitPopup.STATE.None;
	}
	
	public void Cancel()
	{
		uiInput.hideInput = true;
		uiInput.enabled = false;

		InputNickName.SetActive(false);
	}

	/// <summary>
	/// Clears the stored value and both labels so that earlier text never shows when the panel
	/// opens again.
	/// </summary>
	public void ChangeNickName()
	{
		InputNickName.SetActive(true);
		
		uiInput.enabled = true;
		uiInput.hideInput = false;
		uiInput.isSelected = true;
		
		uiInput.value = string.Empty;
		
		uiInput.label.text = string.Empty;
		textInput.text = string.Empty;
	}

	public void BackupDataToServer()
	{
		// Does nothing unless the social user is authenticated. Here it only opens the wait popup
		// and sets its state.
		if(Social.localUser.authenticated)
		{
			TagMgr.MainUIMgr.CreateWaitPopup();
			WaitPopup.state = WaitPopup.STATE.GoogleCloudUpload;
		}
	}

	public void ImportBackupData()
	{
		if(Social.localUser.authenticated)
		{
			TagMgr.MainUIMgr.CreateWaitPopup();
			WaitPopup.state = WaitPopup.STATE.GoogleCloudDownload;

			GoogleCloudDownloadTime = 15f;
		}
	}

	/// <summary>
	/// Fills in only the references that are still null, so components cached in Start are kept.
	/// </summary>
	public void Change(GameObject o)
	{	
		if(uiInput == null)
		{
			uiInput = o.GetComponent<UIInput>();
		}
		
		if(textInput == null)
		{
			textInput = o.GetComponent<UILabel>();
		}
	}
	
	public void Submit(GameObject o)
	{}

	public void UpdateNicknameToServer()
	{
		// Whitespace-only input trims to empty and is ignored. The name is stored and saved only
		// while the panel is open.
		textInput.text = textInput.text.Trim();
		
		if(textInput.text != string.Empty)
		{
			if(InputNickName.activeSelf)
			{
				uiInput.hideInput = true;
				uiInput.enabled = false;
				
				Constant.Instance.userNick = textInput.text;
				
				TableMgr.SaveForEncrypt(true);
				
				InputNickName.SetActive(false);
			}
		}
	}

	public void ServerSavedGame(string filename)
	{}

	public void OnSavedGame()
	{}

	public void OnSavedGameWritten()
	{}

	public void ServerLoadGame(string filename)
	{}

	void LoadGameData()
	{}

	public void OnSavedGameDataRead()
	{}
}
