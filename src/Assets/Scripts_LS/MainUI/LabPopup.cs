/*
 * Drives a lab popup that confirms, runs and reports four operations on the fighter selected by
 * Lab.index: research upgrades, unlocking, initialization and repair. A Show or Set method fills
 * the dialog or switches to the processing view and sets isProgressing. The next Update then runs
 * the matching Process method once, guarded by doReqeust. A Process method that gets past its
 * checks spends currency and changes stored user data, then calls SaveData. SaveData updates quest
 * counters, calls Complete to reset the flags and show the result, and saves. That chain runs
 * within a single frame, so the progress bar only animates when a Process method returns early,
 * after which Update closes the popup.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System;
using Jayrock.Json;
using P31RestKit;

public class LabPopup : MonoBehaviour
{
    public UILabel message;
    public UILabel msgProcessing;
    public UILabel data;
    public UILabel ok;
    public UILabel cancel;
    /// <summary>
    /// Second confirm button caption; Start gives it the same OK text as ok.
    /// </summary>
    public UILabel confim;

    public UISprite icon;

    public UISlider progress;

    /// <summary>
    /// dialog holds the message and data lines, and processing holds the progress bar. buttons is
    /// the two-button row for a pending confirmation, and oneButton is the single button shown with
    /// a result.
    /// </summary>
    public GameObject dialog;
    public GameObject processing;
    public GameObject buttons;
    public GameObject oneButton;

    /// <summary>
    /// Row in TableMgr.researchInstitute_Info chosen by SetResearchValue. ProcessResearch,
    /// CanResearching, HasResources and SaveData all read it.
    /// </summary>
    int index;
    /// <summary>
    /// True while the processing view is active; Update does nothing while it is false.
    /// </summary>
    bool isProgressing;
    /// <summary>
    /// Set by Update just before calling a Process method, so that method runs once per processing
    /// session. The Complete methods and Update's timeout branch clear it.
    /// </summary>
    bool doReqeust;

    public enum eTYPE
    {
        Research,
        Unlock,
        Initialization,
        Repair,
    }

    /// <summary>
    /// Operation the popup is currently handling. StartProcess, Update, SaveData and Complete all
    /// switch on it, so it must be set before processing starts.
    /// </summary>
    eTYPE type;

    /// <summary>
    /// Fills the button captions with localized text when the object first starts.
    /// </summary>
    void Start()
    {
        ok.text = TableMgr.Text_UIGetText(ok, (int)TableMgr.eTEXT_UI.OK);
        cancel.text = TableMgr.Text_UIGetText(cancel, (int)TableMgr.eTEXT_UI.POPUP_BTN_CANCEL);
        confim.text = TableMgr.Text_UIGetText(confim, (int)TableMgr.eTEXT_UI.OK);
    }

    /// <summary>
    /// Deactivating the object also stops Update from running, but it leaves isProgressing and
    /// doReqeust as they are.
    /// </summary>
    public void HidePopup()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Prepares the research confirmation for row idx. It reads the fighter's current stat,
    /// computes the value after the upgrade, builds a caption for the stat and shows the two-button
    /// dialog.
    /// </summary>
    public void SetResearchValue(int idx)
    {
        index = idx;
        type = eTYPE.Research;
        TableMgr.ResearchType researchType = TableMgr.researchType[TableMgr.researchInstitute_Info[index].UPType];
        float currVal = TableMgr.GetAirplaneData(Lab.index, (TableMgr.eRESEARCH_TYPE)researchType.Index);
        float upVal;

        // Stat index 13 goes down by a tenth of UPValue, so current 2.0 with UPValue 5 gives 1.5.
        // Every other stat goes up by the whole UPValue, so current 100 with UPValue 10 gives 110.
        switch(researchType.Index){
            case 13:
            upVal = currVal - (float)TableMgr.researchInstitute_Info[index].UPValue / 10;
            break;
            default :
            upVal = currVal + (float)TableMgr.researchInstitute_Info[index].UPValue;
            break;
        }
        string temp = string.Empty;
        // The caption is chosen by UPType, the row in researchType, not by researchType.Index. An
        // UPType outside 0 to 13 leaves temp empty.
        switch (TableMgr.researchInstitute_Info[index].UPType)
        {
            case 0:
                temp = TableMgr.Text_UIGetText(null, (int)TableMgr.eTEXT_UI.PURCHASE_GOLD);
                break;
            case 1:
                temp = TableMgr.Text_UIGetText(null, (int)TableMgr.eTEXT_UI.PURCHASE_MONTHGOLD);
                break;
            case 2:
                temp = TableMgr.Text_UIGetText(null, (int)TableMgr.eTEXT_UI.AIRCRAFT_LAB_MACHINE) + " / " + TableMgr.Text_UIGetText(null, (int)TableMgr.eTEXT_UI.AIRCRAFT_LAB_LOAD);
                break;
            case 3:
                temp = TableMgr.Text_UIGetText(null, (int)TableMgr.eTEXT_UI.AIRCRAFT_LAB_MACHINE) + " / " + TableMgr.Text_UIGetText(null, (int)TableMgr.eTEXT_UI.INFO_PRTYC);
                break;
            case 4:
                temp = TableMgr.Text_UIGetText(null, (int)TableMgr.eTEXT_UI.AIRCRAFT_LAB_BOMB_LOAD);
                break;
            case 5:
                temp = TableMgr.Text_UIGetText(null, (int)TableMgr.eTEXT_UI.AIRCRAFT_LAB_BOMB) + " / " + TableMgr.Text_UIGetText(null, (int)TableMgr.eTEXT_UI.INFO_PRTYC);
                break;
            case 6:
                temp = TableMgr.Text_UIGetText(null, (int)TableMgr.eTEXT_UI.AIRCRAFT_LAB_BOMB) + " / " + TableMgr.Text_UIGetText(null, (int)TableMgr.eTEXT_UI.AIRCRAFT_LAB_RADIUS);
                break;
            case 7:
                temp = TableMgr.Text_UIGetText(null, (int)TableMgr.eTEXT_UI.AIRCRAFT_LAB_ROCKET_LOAD);
                break;
            case 8:
                temp = TableMgr.Text_UIGetText(null, (int)TableMgr.eTEXT_UI.AIRCRAFT_LAB_ROCKET) + " / " + TableMgr.Text_UIGetText(null, (int)TableMgr.eTEXT_UI.INFO_PRTYC);
                break;
            case 9:
                temp = TableMgr.Text_UIGetText(null, (int)TableMgr.eTEXT_UI.AIRCRAFT_LAB_ROCKET) + " / " + TableMgr.Text_UIGetText(null, (int)TableMgr.eTEXT_UI.AIRCRAFT_LAB_RADIUS);
                break;
            case 10:
                temp = TableMgr.Text_UIGetText(null, (int)TableMgr.eTEXT_UI.AIRCRAFT_LAB_FLAME) + " / " + TableMgr.Text_UIGetText(null, (int)TableMgr.eTEXT_UI.AIRCRAFT_LAB_LOAD);
                break;
            case 11:
                temp = TableMgr.Text_UIGetText(null, (int)TableMgr.eTEXT_UI.AIRCRAFT_LAB_FLAME) + " / " + TableMgr.Text_UIGetText(null, (int)TableMgr.eTEXT_UI.INFO_PRTYC);
                break;
            case 12:
                temp = TableMgr.Text_UIGetText(null, (int)TableMgr.eTEXT_UI.AIRCRAFT_LAB_FLAME) + " / " + TableMgr.Text_UIGetText(null, (int)TableMgr.eTEXT_UI.INFO_ROW);
                break;
            case 13:
                temp = TableMgr.Text_UIGetText(null, (int)TableMgr.eTEXT_UI.AIRCRAFT_LAB_FLAME) + " / " + TableMgr.Text_UIGetText(null, (int)TableMgr.eTEXT_UI.UPGRADE_INFO_4);
                break;
        }
        // Shows the old and new values side by side; the bracketed hex tag colors the upgraded
        // half.
        data.text = string.Format("{0} {1}  →  [AFFF77FF]{2} {3}", temp, currVal, temp, upVal);
        icon.spriteName = TableMgr.researchTab[researchType.TabType].IconName;
        ShowResearchingDialog(true);
    }

    /// <summary>
    /// Switches straight to the processing view without rechecking resources; ProcessResearch does
    /// that check on the next frame.
    /// </summary>
    public void StartResearch()
    {
        ShowResearchProcessing();
    }

    /// <summary>
    /// isReady true shows the confirmation with the stat line and two buttons. isReady false shows
    /// the completion message with the stat line hidden and a single button. Clearing isProgressing
    /// stops Update in both cases.
    /// </summary>
    void ShowResearchingDialog(bool isReady)
    {
        isProgressing = false;

        message.text = TableMgr.Text_UIGetText(message, isReady ? (int)TableMgr.eTEXT_UI.PUT_UPGRADE : (int)TableMgr.eTEXT_UI.MSG_UPGRADE_INFO_COMPLETE);
        data.gameObject.SetActive(isReady);
        buttons.SetActive(isReady);
        oneButton.SetActive(!isReady);
        dialog.SetActive(true);
        processing.SetActive(false);
    }

    /// <summary>
    /// Switches to the progress view and arms Update; the actual work runs on the next frame.
    /// </summary>
    void ShowResearchProcessing()
    {
        msgProcessing.text = TableMgr.Text_UIGetText(msgProcessing, (int)TableMgr.eTEXT_UI.UPGRADE);

        dialog.SetActive(false);
        processing.SetActive(true);

        progress.value = 0;

        isProgressing = true;
    }

    /// <summary>
    /// Stops before spending anything if CanResearching fails or Constant.Instance.UpdateUpInfo
    /// refuses. In both cases doReqeust stays set, so Update animates the bar and then hides the
    /// popup.
    /// </summary>
    void ProcessResearch()
    {
        if (!CanResearching())
        {
            return;
        }
        int priceType1 = TableMgr.researchInstitute_Info[index].PriceType1;
        int priceType2 = TableMgr.researchInstitute_Info[index].PriceType2;
        int upType = TableMgr.researchInstitute_Info[index].UPType;
        // researchData[0] is the amount for priceType1 and researchData[1] the amount for
        // priceType2, the same layout HasResources reads.
        int[] researchData = TableMgr.GetResearchInstitutePrice(Lab.index, (TableMgr.eRESEARCH_TYPE)upType, index);

        // The upgrade record is written first, and the costs are taken only after it succeeds.
        if(!Constant.Instance.UpdateUpInfo(Lab.index , priceType1 , upType))
        {
            return;
        }
        // UseItem ignores a negative price type, so such a slot costs nothing.
        UseItem(priceType1, researchData[0]);
        UseItem(priceType2, researchData[1]);
        SaveData();
    }

    /// <summary>
    /// Research is allowed only when three things hold: the fighter is below its overall research
    /// cap, this stat has fewer than 15 upgrades, and both costs can be paid. A stat that already
    /// has 15 upgrades blocks research even when the money is there.
    /// </summary>
    bool CanResearching()
    {
        int type = TableMgr.researchInstitute_Info[index].UPType;
        bool canResearch = !Constant.Instance.isMaxResearch(Lab.index);
        canResearch &= TableMgr.GetResearchInstituteCount(Lab.index, (TableMgr.eRESEARCH_TYPE)type) < 15;
        canResearch &= HasResources();
        return canResearch;
    }

    /// <summary>
    /// Each of the two holdings must be at least its price for this row and fighter.
    /// </summary>
    bool HasResources()
    {
        int priceType1 = TableMgr.researchInstitute_Info[index].PriceType1;
        int priceType2 = TableMgr.researchInstitute_Info[index].PriceType2;
        int[] researchData = TableMgr.GetResearchInstitutePrice(Lab.index, (TableMgr.eRESEARCH_TYPE)TableMgr.researchInstitute_Info[index].UPType, index);
        int priceType1Value = Constant.Instance.GetUserItemCnt(priceType1);
        int priceType2Value = Constant.Instance.GetUserItemCnt(priceType2);
        return priceType1Value >= researchData[0] && priceType2Value >= researchData[1];
    }

    /// <summary>
    /// Marks the bar full, clears both flags, shows the completion dialog and asks the lab screen
    /// to refresh.
    /// </summary>
    void CompleteResearch()
    {
        progress.value = 1;
        isProgressing = false;
        doReqeust = false;

        ShowResearchingDialog(false);
        TagMgr.lab.UpdateData();
    }

    /// <summary>
    /// Goes straight to the processing view with no confirmation step. The icon comes from the tab
    /// of researchType row 10.
    /// </summary>
    public void ShowUnlockProcessing()
    {
        type = eTYPE.Unlock;
        msgProcessing.text = TableMgr.Text_UIGetText(msgProcessing, (int)TableMgr.eTEXT_UI.UNLOCK);
        icon.spriteName = TableMgr.researchTab[TableMgr.researchType[10].TabType].IconName;

        dialog.SetActive(false);
        processing.SetActive(true);

        progress.value = 0;

        isProgressing = true;
    }

    /// <summary>
    /// Charges the fighter's unlock price in the currency given by the price item's ItemType: 1
    /// takes it from userM, 2 from gold, 3 from the stored item count. Any other type returns
    /// without unlocking, which leaves Update to run the bar and hide the popup.
    /// </summary>
    void ProcessUnlock()
    {
        int currency = TableMgr.fighter[Lab.index].UnlockPriceValue;
        int itemType = TableMgr.fighter[Lab.index].UnlockPriceType;
        int cType = TableMgr.item_info[itemType].ItemType;
        switch (cType)
        {
            case 1:
                Constant.Instance.UpdateUser(Constant.Instance.userBP.Self, Constant.Instance.userM.Self - currency, Constant.Instance.userGold.Self);
                break;
            case 2:
                Constant.Instance.UpdateUser(Constant.Instance.userBP.Self, Constant.Instance.userM.Self, Constant.Instance.userGold.Self - currency);
                break;
            case 3:
                Constant.Instance.UserSetItem(itemType, Constant.Instance.userItems[itemType] - currency);
                break;
            default:
                return;
        }

        // The unlock is recorded only after payment, and SaveData then completes and saves.
        Constant.Instance.UpdateUserAirUnlock(Lab.index);
        SaveData();
    }

    /// <summary>
    /// Unlock has no result dialog: the popup closes, and popup 26 opens with the fighter's
    /// FireModel.
    /// </summary>
    void CompleteUnlock()
    {
        progress.value = 1;
        isProgressing = false;
        doReqeust = false;

        HidePopup();
        TagMgr.MainUIMgr.CreatePopup(26, new object[] { TableMgr.fighter[Lab.index].FireModel });
        TagMgr.lab.UpdateData();
    }

    /// <summary>
    /// With isReady true, the icon and description come from the initialization row's price type.
    /// Type 0 shows the success probability for the current research count, type 1 shows a fixed
    /// gold message, and any other type returns before the dialog is shown. With isReady false,
    /// data.text keeps the result that ProcessInitialization wrote.
    /// </summary>
    public void ShowInitializationDialog(bool isReady)
    {
        type = eTYPE.Initialization;
        if (isReady)
        {
            int priceType = TableMgr.initialization_info[LabChoicePopup.Index].InitPriceType;
            int researchCnt;
            float prob;
            string icon, des;
            switch (priceType)
            {
                case 0:
                    researchCnt = Constant.Instance.GetResearchCnt(Lab.index);
                    prob = TableMgr.GetInitializationProbability(LabChoicePopup.Index, researchCnt);
                    icon = "Icon_initialization_Mmoney";
                    des = string.Format(TableMgr.Text_UIGetText(null, (int)TableMgr.eTEXT_UI.MSG_INIT_MMONEY_INFO), prob);
                    break;
                case 1:
                    icon = "Icon_initialization_Gold";
                    des = TableMgr.Text_UIGetText(null, (int)TableMgr.eTEXT_UI.MSG_INIT_GOLD_INFO);
                    break;
                default:
                    return;
            }
            this.icon.spriteName = icon;
            this.data.text = des;
        }

        isProgressing = false;

        message.text = TableMgr.Text_UIGetText(message, isReady ? (int)TableMgr.eTEXT_UI.MSG_INITIALIZATION_INFO : (int)TableMgr.eTEXT_UI.MSG_INITIALIZATION_INFO_COMPLETE);
        // The data line stays visible in both states, unlike in the research dialog.
        data.gameObject.SetActive(true);
        buttons.SetActive(isReady);
        oneButton.SetActive(!isReady);
        dialog.SetActive(true);
        processing.SetActive(false);
    }

    /// <summary>
    /// Closes the choice popup and arms Update to run ProcessInitialization on the next frame.
    /// </summary>
    public void ShowInitializationProcessing()
    {
        TagMgr.lab.HideLabChoicePopup();
        msgProcessing.text = TableMgr.Text_UIGetText(msgProcessing, (int)TableMgr.eTEXT_UI.INITIALIZATION);

        dialog.SetActive(false);
        processing.SetActive(true);

        progress.value = 0;

        isProgressing = true;
    }

    /// <summary>
    /// Pays the initialization price, then rolls against the probability, which may lower the
    /// fighter's research cap. It then resets the upgrade data.
    /// </summary>
    void ProcessInitialization()
    {
        int researchCnt = Constant.Instance.GetResearchCnt(Lab.index);
        int currency = TableMgr.GetInitializationPrice(LabChoicePopup.Index, researchCnt);
        int type = TableMgr.initialization_info[LabChoicePopup.Index].InitPriceType;
        switch (type)
        {
            case 0:
                Constant.Instance.UpdateUser(Constant.Instance.userBP.Self, Constant.Instance.userM.Self - currency, Constant.Instance.userGold.Self);
                break;
            case 1:
                Constant.Instance.UpdateUser(Constant.Instance.userBP.Self, Constant.Instance.userM.Self, Constant.Instance.userGold.Self - currency);
                break;
            default:
                Debug.LogError("Error ProcessInitialization() 1");
                return;
        }

        int maxResearch = 0;
        int downValue = 0;

        // Unity's float Range includes both ends, so the roll falls between 0 and 100. A roll
        // above the probability lowers the cap: with probability 70, a roll of 85 lowers it and a
        // roll of 40 does not. At probability 100 the cap never falls.
        float Rand = UnityEngine.Random.Range(0.0f, 100.0f);
        float probability = TableMgr.GetInitializationProbability(LabChoicePopup.Index, researchCnt);
        if (Rand > probability)
        {
            int[] limitDown;
            TableMgr.GetInitializationDownValue(LabChoicePopup.Index, researchCnt, out limitDown);
            if(limitDown == null)
            {
                Debug.LogError("Error ProcessInitialization() 2");
                return;
            }
            // The two table values go to Shuffle.ShuffleData, and one element of the returned
            // array is picked. The int Range overload excludes its upper end, so the pick is
            // always a valid index.
            limitDown = Shuffle.ShuffleData(limitDown[0], limitDown[1]);
            downValue = limitDown[UnityEngine.Random.Range(0, limitDown.Length)];
            // Clamped at zero before the byte cast; for example, a cap of 3 minus 5 stores 0.
            maxResearch = Constant.Instance.GetMaxResearchCnt(Lab.index) - downValue;
            maxResearch = maxResearch < 0 ? 0 : maxResearch;
            Constant.Instance.SetMaxResearchCnt(Lab.index, (byte)maxResearch);
        }
        // downValue stays 0 when the roll succeeds, so the result text then reports a loss of
        // zero.
        data.text = string.Format(TableMgr.Text_UIGetText(data, (int)TableMgr.eTEXT_UI.MSG_INITIALIZATION_RESULT), downValue);
        // Upgrade data is reset in both outcomes of the roll.
        Constant.Instance.ResetUpInfo(Lab.index);
        SaveData();
    }

    /// <summary>
    /// ShowInitializationDialog(false) keeps the result text that was set just before.
    /// </summary>
    void CompleteInitialization()
    {
        progress.value = 1;
        isProgressing = false;
        doReqeust = false;

        ShowInitializationDialog(false);
        TagMgr.lab.UpdateData();
    }

    /// <summary>
    /// Shows the result that ProcessRepair wrote; message and data are not changed here.
    /// </summary>
    public void ShowRepairDialog()
	{
        isProgressing = false;
        data.gameObject.SetActive(true);
        buttons.SetActive(false);
        oneButton.SetActive(true);
        dialog.SetActive(true);
        processing.SetActive(false);
    }

    /// <summary>
    /// Picks the icon from the repair row's price type and arms Update. An unknown price type
    /// returns after the choice popup is hidden and type is set, but before processing begins.
    /// </summary>
    public void ShowRepairProcessing()
    {
        TagMgr.lab.HideLabChoicePopup();

        type = eTYPE.Repair;
        msgProcessing.text = TableMgr.Text_UIGetText(msgProcessing, (int)TableMgr.eTEXT_UI.MSG_REPAIR);
        string icon;
        int priceType = TableMgr.repair_Info[LabChoicePopup.Index].RepairPriceType;
        switch(priceType)
        {
            case 0:
                icon = "Icon_Repair_Mmoney";
                break;
            case 1:
                icon = "Icon_Repair_Gold";
                break;
            default:
                return;
        }
        this.icon.spriteName = icon;
        dialog.SetActive(false);
        processing.SetActive(true);

        progress.value = 0;

        isProgressing = true;
    }

    /// <summary>
    /// Pays the repair price. A roll at or below the probability then raises the research cap by a
    /// random amount, limited to the fighter's MaxResearch.
    /// </summary>
    void ProcessRepair()
   {
        int researchCnt = Constant.Instance.GetResearchCnt(Lab.index);
        int currency = TableMgr.GetRepiarPrice(LabChoicePopup.Index, researchCnt);
        int type = TableMgr.repair_Info[LabChoicePopup.Index].RepairPriceType;
        switch (type)
        {
            case 0:
                Constant.Instance.UpdateUser(Constant.Instance.userBP.Self, Constant.Instance.userM.Self - currency, Constant.Instance.userGold.Self);
                break;
            case 1:
                Constant.Instance.UpdateUser(Constant.Instance.userBP.Self, Constant.Instance.userM.Self, Constant.Instance.userGold.Self - currency);
                break;
            default:
                Debug.LogError("Error ProcessRepair() 1");
                return;
        }

        int maxResearch = 0;
        int repairValue = 0;
        
        float Rand = UnityEngine.Random.Range(0.0f, 100.0f);
        float probability = TableMgr.GetRepiarProbability(LabChoicePopup.Index);
        // Success here is the reverse test from initialization: the roll must be at most the
        // probability.
        if (Rand <= probability)
        {
            int[] repairData;
            TableMgr.GetRepiarUpValue(LabChoicePopup.Index, out repairData);
            if (repairData == null)
            {
                Debug.LogError("Error ProcessInitialization() 2");
                return;
            }
            repairData = Shuffle.ShuffleData(repairData[0], repairData[1]);
            repairValue = repairData[UnityEngine.Random.Range(0, repairData.Length)];
            // Example: a cap of 10, repairValue 3 and MaxResearch 12 give a stored cap of 12.
            maxResearch = Constant.Instance.GetMaxResearchCnt(Lab.index) + repairValue;
            int limitRepaire = TableMgr.fighter[Lab.index].MaxResearch;
            maxResearch = maxResearch > limitRepaire ? limitRepaire : maxResearch;
            this.message.text = TableMgr.Text_UIGetText(message, (int)TableMgr.eTEXT_UI.MSG_REPAIR_COMPLETE);
            // The old cap is read before SetMaxResearchCnt below runs, so the text shows the old
            // cap and then the new one.
            this.data.text = string.Format("Max Resourch {0:n0}  →  [AFFF77FF]Max Resourch {1:n0}", Constant.Instance.GetMaxResearchCnt(Lab.index), maxResearch );
            Constant.Instance.SetMaxResearchCnt(Lab.index, (byte)maxResearch);
        }
        else
        {
            this.message.text = TableMgr.Text_UIGetText(message, (int)TableMgr.eTEXT_UI.MSG_REPAIR_FAIL);
            // On failure, both sides show the unchanged cap.
            this.data.text = string.Format("Max Resourch {0:n0}  →  [AFFF77FF]Max Resourch {1:n0}", Constant.Instance.GetMaxResearchCnt(Lab.index), Constant.Instance.GetMaxResearchCnt(Lab.index));
        }
        SaveData();
   }

    /// <summary>
    /// Resets the flags and shows the repair result dialog, then refreshes the lab screen.
    /// </summary>
    void CompleteRepair()
    {
        progress.value = 1;
        isProgressing = false;
        doReqeust = false;

        ShowRepairDialog();
        TagMgr.lab.UpdateData();
    }


    /// <summary>
    /// Restarts processing for the current type. Research and Initialization switch to their
    /// processing views; Unlock and Repair do nothing here.
    /// </summary>
    public void StartProcess()
    {
        switch (type)
        {
            case eTYPE.Research:
                ShowResearchProcessing();
                break;
            case eTYPE.Unlock:
                break;
            case eTYPE.Initialization:
                ShowInitializationProcessing();
                break;
            case eTYPE.Repair:
                break;
        }
    }

    /// <summary>
    /// Runs only while processing. The first frame calls the Process method for type, and on
    /// success that finishes through SaveData and Complete, which clear isProgressing. If the
    /// Process method returned early, later frames grow the bar until the timeout branch closes the
    /// popup.
    /// </summary>
    void Update()
    {
        if (true == isProgressing)
        {
            if (false == doReqeust)
            {
                // Set before the call, so a Process method that returns early is not retried.
                doReqeust = true;
                switch (type)
                {
                    case eTYPE.Research:
                        ProcessResearch();
                        break;
                    case eTYPE.Unlock:
                        ProcessUnlock();
                        break;
                    case eTYPE.Initialization:
                        ProcessInitialization();
                        break;
                    case eTYPE.Repair:
                        ProcessRepair();
                        break;
                }
            }
            else if (progress.value < 0.95f)
            {
                // Adds the elapsed seconds, so the bar reaches 0.95 after roughly 0.95 seconds at
                // any frame rate.
                progress.value += Time.deltaTime;
            }
            else
            {
                // 끝나지 않은 처리 (자원 부족 등으로 돌아옴): 다시 하지 않고 창을 닫는다
                isProgressing = false;
                doReqeust = false;
                HidePopup();
            }
        }
    }

    /// <summary>
    /// Deducts itemCnt of item idx according to its ItemType: 1 from userM, 2 from gold, 3 from the
    /// item stock. A negative idx or any other type deducts nothing.
    /// </summary>
    void UseItem(int idx, int itemCnt)
    {
        if (0 > idx)
        {
            return;
        }

        switch (TableMgr.item_info[idx].ItemType)
        {
            case 1:
                Constant.Instance.UpdateUser(Constant.Instance.userBP.Self, Constant.Instance.userM.Self - itemCnt, Constant.Instance.userGold.Self);
                break;
            case 2:
                Constant.Instance.UpdateUser(Constant.Instance.userBP.Self, Constant.Instance.userM.Self, Constant.Instance.userGold.Self - itemCnt);
                break;
            case 3:
                Constant.Instance.UserSetItem(idx, Constant.Instance.userItems[idx] - itemCnt);
                break;
            default:
                return;
        }
    }

    /// <summary>
    /// Records quest progress for the finished operation. It then runs Complete before
    /// TableMgr.SaveForEncrypt, so the result UI and the lab refresh happen before saving.
    /// </summary>
    void SaveData()
    {
        switch (type)
        {
            case eTYPE.Research:

                // Beyond the general quest call, a daily count is added only when the active
                // achievement daily quest matches the stat's weapon group: bomb stats match
                // BOMBLOAD, rocket stats ROCKETRESEARCH, fire stats FIRE and bullet stats BULLET.
                Constant.Instance.UpdateQuestNow(12, 1);
                TableMgr.ResearchType researcType = TableMgr.researchType[TableMgr.researchInstitute_Info[index].UPType];
                switch((TableMgr.eRESEARCH_TYPE)researcType.Index)
                {
                    case TableMgr.eRESEARCH_TYPE.BOMB_LOAD:
                    case TableMgr.eRESEARCH_TYPE.BOMB_POWER:
                    case TableMgr.eRESEARCH_TYPE.BOMB_RADIUS:
                        // The active achievement daily quest is the row at dailyQuestNum for that
                        // kind.
                        if(TableMgr.dailyQuest_InfoList[(int)TableMgr.eDAILY_QUEST_KIND.ACHIEVEMENT][Constant.Instance.dailyQuestNum[(int)TableMgr.eDAILY_QUEST_KIND.ACHIEVEMENT]].QuestType ==
                            (int)TableMgr.eQUEST_TYPE_DAILY.BOMBLOAD )
                        {
                            Constant.Instance.UpdateDailyQuestNow((int)TableMgr.eDAILY_QUEST_KIND.ACHIEVEMENT, 1);
                        }
                        break;
                    case TableMgr.eRESEARCH_TYPE.ROCKET_LOAD:
                    case TableMgr.eRESEARCH_TYPE.ROCKET_POWER:
                    case TableMgr.eRESEARCH_TYPE.ROCKET_RADIUS:
                        if(TableMgr.dailyQuest_InfoList[(int)TableMgr.eDAILY_QUEST_KIND.ACHIEVEMENT][Constant.Instance.dailyQuestNum[(int)TableMgr.eDAILY_QUEST_KIND.ACHIEVEMENT]].QuestType ==
                            (int)TableMgr.eQUEST_TYPE_DAILY.ROCKETRESEARCH)
                        {
                            Constant.Instance.UpdateDailyQuestNow((int)TableMgr.eDAILY_QUEST_KIND.ACHIEVEMENT, 1);
                        }
                        break;
                    case TableMgr.eRESEARCH_TYPE.FIRE_LOAD:
                    case TableMgr.eRESEARCH_TYPE.FIRE_POWER:
                    case TableMgr.eRESEARCH_TYPE.FIRE_RATE:
                    case TableMgr.eRESEARCH_TYPE.FIRE_RELOAD:
                        if(TableMgr.dailyQuest_InfoList[(int)TableMgr.eDAILY_QUEST_KIND.ACHIEVEMENT][Constant.Instance.dailyQuestNum[(int)TableMgr.eDAILY_QUEST_KIND.ACHIEVEMENT]].QuestType ==
                            (int)TableMgr.eQUEST_TYPE_DAILY.FIRE)
                        {
                            Constant.Instance.UpdateDailyQuestNow((int)TableMgr.eDAILY_QUEST_KIND.ACHIEVEMENT, 1);
                        }
                        break;
                    case TableMgr.eRESEARCH_TYPE.BULLET_LOAD:
                    case TableMgr.eRESEARCH_TYPE.BULLET_POWER:
                        if (TableMgr.dailyQuest_InfoList[(int)TableMgr.eDAILY_QUEST_KIND.ACHIEVEMENT][Constant.Instance.dailyQuestNum[(int)TableMgr.eDAILY_QUEST_KIND.ACHIEVEMENT]].QuestType ==
                            (int)TableMgr.eQUEST_TYPE_DAILY.BULLET)
                        {
                            Constant.Instance.UpdateDailyQuestNow((int)TableMgr.eDAILY_QUEST_KIND.ACHIEVEMENT, 1);
                        }
                        break;
                }
                break;

            // Unlock updates no quest.
            case eTYPE.Unlock:
                break;

            case eTYPE.Initialization:
                Constant.Instance.UpdateQuestNow(13, 1);
                if (TableMgr.dailyQuest_InfoList[(int)TableMgr.eDAILY_QUEST_KIND.ACHIEVEMENT][Constant.Instance.dailyQuestNum[(int)TableMgr.eDAILY_QUEST_KIND.ACHIEVEMENT]].QuestType
                   == (int)TableMgr.eQUEST_TYPE_DAILY.INIT)
               {
                   Constant.Instance.UpdateDailyQuestNow((int)TableMgr.eDAILY_QUEST_KIND.ACHIEVEMENT, 1);
               }
                break;

            case eTYPE.Repair:
                // Repair only advances the daily count, and only when the active achievement daily
                // quest is REPAIR.
                if (TableMgr.dailyQuest_InfoList[(int)TableMgr.eDAILY_QUEST_KIND.ACHIEVEMENT][Constant.Instance.dailyQuestNum[(int)TableMgr.eDAILY_QUEST_KIND.ACHIEVEMENT]].QuestType
                   == (int)TableMgr.eQUEST_TYPE_DAILY.REPAIR)
               {
                   Constant.Instance.UpdateDailyQuestNow((int)TableMgr.eDAILY_QUEST_KIND.ACHIEVEMENT, 1);
               }
                break;
        }
        Complete();
        TableMgr.SaveForEncrypt(true);
    }

    /// <summary>
    /// Dispatches to the Complete method for type; each one resets the flags and then shows a
    /// result or closes the popup.
    /// </summary>
    void Complete(){
        switch (type)
        {
            case eTYPE.Research:
                CompleteResearch();
                break;
            case eTYPE.Unlock:
                CompleteUnlock();
                break;
            case eTYPE.Initialization:
                CompleteInitialization();
                break;
            case eTYPE.Repair:
                CompleteRepair();
                break;
        }
    }
}
