/*
 * Camp selection screen. In Start, userGroup 0 opens it as a first choice with no back button.
 * Picking a side focuses it and shows the select control. SelectCampChoice stores group 1 or 2
 * from whichever focus is active. SetCampChoice then starts the tutorial on a first choice, or
 * otherwise resets the main screen and store. It then hides the screen, saves, and closes the wait
 * popup. Labels are refreshed from the text table every late frame.
 */
using UnityEngine;

public class CampChoice : MonoBehaviour 
{
    private bool isFirstSelect = false;

	public GameObject	selectObj;
	public GameObject	TheAllies_focus;
	public GameObject	TheCentralPowers_focus;
	public GameObject	backButton;

	public UILabel		campChoiceLabel;
	public UILabel		theAlliesLabel;
	public UILabel		theCentralPowersLabel;
	public UILabel		selectLabel;

	public GameObject _PackageEffect;

	void Awake () 
	{
		// Registered in Awake too, so other scripts can reach it before Start runs.
		TagMgr.CampChoice = this;
	}

	void Start()
	{
		TagMgr.CampChoice = this;

		if( Constant.Instance.userGroup == 0)
		{
			TagMgr.CampChoice.SetCmapChoice(true);
		}
		else
		{
			TagMgr.CampChoice.SetCmapChoice(false);
		}
	}

	public void SetCmapChoice( bool isfirst )
	{
		isFirstSelect = isfirst;

		if( isFirstSelect )
		{
			selectObj.SetActive(false);
			TheAllies_focus.SetActive(true);
			TheCentralPowers_focus.SetActive(true);
			backButton.SetActive(false);
		}
		else
		{
			selectObj.SetActive(false);
			TheAllies_focus.SetActive(true);
			TheCentralPowers_focus.SetActive(true);
			backButton.SetActive(true);
		}
	}

	private void SetCampChoice()
	{
		if(isFirstSelect)
		{
			TagMgr.MainUIMgr.Statr_GameScene_Tutorial();
		}
		else
		{
			TagMgr.MainPivot.InitCursor();
			TagMgr.MainPivot.ReSet();
			
			if( TagMgr.StoreCtl != null )
			{
				TagMgr.StoreCtl.Reset();
			}
		}

		TagMgr.MainUIMgr.CampChoice_SetActive(false);

		
		TableMgr.SaveForEncrypt(true);
		
		// Pops and destroys the wait popup created in SelectCampChoice, then clears its state.
		Object.DestroyObject((GameObject)TagMgr.MainUIMgr.waitPopup.Pop());
		
		WaitPopup.state = WaitPopup.STATE.None;
	}

	private void OnEnable()
	{
		// The package effect is hidden while this screen is enabled and shown again when it is
		// disabled.
		_PackageEffect.SetActive(false);
	}

	private void OnDisable()
	{
		_PackageEffect.SetActive(true);
	}

	void LateUpdate()
	{
		campChoiceLabel.text  = TableMgr.Text_UIGetText(campChoiceLabel,1);	//CAMP CHOICE
		theAlliesLabel.text = TableMgr.Text_UIGetText(theAlliesLabel,24); //THE ALLIES

		theCentralPowersLabel.text = TableMgr.Text_UIGetText(theCentralPowersLabel,25); //THE CENTRAL POWERS
		selectLabel.text = TableMgr.Text_UIGetText(selectLabel,(int)TableMgr.eTEXT_UI.OK); //Select Camp and return to game.
	}


	public void SelectTheAllies()
	{
		TheAllies_focus.SetActive(true);
		TheCentralPowers_focus.SetActive(false);
		selectObj.SetActive(true);
	}

	public	void TheCentralPowers()
	{
		TheAllies_focus.SetActive(false);
		TheCentralPowers_focus.SetActive(true);
		selectObj.SetActive(true);
	}

	public void Back()
	{
		TagMgr.MainUIMgr.CampChoice_SetActive(false);
	}

	public void SelectCampChoice()
	{
        TagMgr.MainUIMgr.CreateWaitPopup();
        WaitPopup.state = WaitPopup.STATE.CampChoice;

		// If both focuses are still active, the second check wins and the group becomes 2.
		if(TheAllies_focus.activeSelf)
		{
			Constant.Instance.userGroup = 1;
		}
		if(TheCentralPowers_focus.activeSelf)
		{
			Constant.Instance.userGroup = 2;
		}
		SetCampChoice();

		// Restores both focuses and hides the select control, so the screen reopens in its initial
		// state.
		TheAllies_focus.SetActive(true);
		TheCentralPowers_focus.SetActive(true);
		selectObj.SetActive(false);
	}
}
