/*
 * Builds and shows the mission result screen. SetLanding is the entry point. It records the
 * outcome and advances quests. It computes the displayed values from the current mission's table
 * row and from the drop item, NPC and airplane managers, then fills the labels. It stops the gun
 * and booster sounds and writes the new user totals, clamped at zero. Last, it calls SetRank,
 * which saves the result, requests a ranking update and shows the three navigation buttons. Each
 * frame, LateUpdate relocalizes the fixed labels and sends Escape to the pause main menu once the
 * lobby button is showing. The static isComplete is shared state: MissionTimer writes it before
 * calling InGame_GoLanding, and SetLanding reads it.
 */
using System;



using UnityEngine;

public class Landing : MonoBehaviour
{

    public UILabel mission; // M
    public UILabel destory; // M
    public UILabel item; // M
    public UILabel weapon; // M
    public UILabel missionName;
    public UILabel star; // S
    public UILabel M; // M
    public UILabel G; // G
    public UISprite missionFont1;
    public UISprite missionFont2;
    public GameObject lobby;
    public GameObject restart;
    public GameObject selectMission;
    public UILabel missionLable;
    public UILabel destoryLable;
    public UILabel itemLable;
    public UILabel weaponLable;
    public UILabel lobbyLable;
    public UILabel restartLable;
    public UILabel selectMissionLabel;
    /// <summary>
    /// Static, so it holds across instances and scene loads. It starts true, and MissionTimer sets
    /// it before going to landing.
    /// </summary>
    [NonSerialized]
    public static bool isComplete = true;

    /// <summary>
    /// Holds the combined total M + D + I + W from SetLanding. That total is both displayed and
    /// added to the user's userM.
    /// </summary>
    private int MM;
    private void Start()
    {
        TagMgr.Landing = this;       
    }

    void LateUpdate()
    {
        missionLable.text = TableMgr.Text_UIGetText(missionLable, (int)TEXT_IDX_UI.UI053_LANDINGMISSION);
        destoryLable.text = TableMgr.Text_UIGetText(destoryLable, (int)TEXT_IDX_UI.UI054_LANDINGDESTROY);
        itemLable.text = TableMgr.Text_UIGetText(itemLable, (int)TEXT_IDX_UI.UI055_LANDINGITEM);
        weaponLable.text = TableMgr.Text_UIGetText(weaponLable, (int)TEXT_IDX_UI.UI056_LANDINGWEAPON);
        lobbyLable.text = TableMgr.Text_UIGetText(lobbyLable, (int)TEXT_IDX_UI.UI057_LANDINGHOME);
        restartLable.text = TableMgr.Text_UIGetText(restartLable, (int)TEXT_IDX_UI.UI058_LANDINGRETRY);
        selectMissionLabel.text = TableMgr.Text_UIGetText(selectMissionLabel, (int)TEXT_IDX_UI.UI059_LANDINGEPISODE);

        // The lobby button only becomes active in SetRank, so Escape does nothing until the result
        // has been shown.
        if (Input.GetKeyUp(KeyCode.Escape) && lobby.activeSelf)
        {
            TagMgr.GameUIMgr.Pause_MainMenu();
        }
    }

    /// <summary>
    /// Runs at the end of SetLanding, after UpdateUser. In tutorial the result save is skipped, but
    /// the ranking update and the button reveal still happen.
    /// </summary>
    private void SetRank()
    {
		if (!MainUIMgr.isTutorial)
		{
             TableMgr.SaveCheckResult( isComplete );         
		}

		TagMgr.NetworkMgr.UpdateUserRanking(null, null);

        lobby.SetActive(true);
        restart.SetActive(true);
        selectMission.SetActive(true);
    }


    public void SetLanding()
    {
        // The success flag is recorded before any branching, so it holds for tutorial runs as
        // well.
        TableMgr.LastMissionSuccess = isComplete;
        if (isComplete)
        {
            Constant.Instance.UpdateQuestNow(5, 1);
            // Daily quest slot 1 only advances when the quest currently picked for that slot,
            // dailyQuestNum[1], has QuestType 5.
            if (TableMgr.dailyQuest_InfoList[1][Constant.Instance.dailyQuestNum[1]].QuestType == 5)
            {
                Constant.Instance.UpdateDailyQuestNow(1, 1);
            }
        }
        var id = EpisodeCtl.CurrentMissionIdx();

        // S adds the mission's ClearRewardStar1 to DropItemMgr.BP, and G adds ClearRewardG1 to
        // DropItemMgr.gold. W is the negated airplane cost, so a cost of 300 gives W = -300.
        var S = TableMgr.mission[id].ClearRewardStar1 + TagMgr.DropItemMgr.BP;
        var M = TableMgr.mission[id].ClearRewardM1;
        var G = TableMgr.mission[id].ClearRewardG1 + TagMgr.DropItemMgr.gold;
        var W = -TagMgr.AirplaneCtl.GetCost();
        int D = TagMgr.NPCMgr.DScore;
        int I = TagMgr.DropItemMgr.Mmoney;

        if (!isComplete)
        {//실패
            missionFont1.enabled = false;
            missionFont2.enabled = true;
            S = -TableMgr.mission[id].FailPenaltyStar1;
            M = 0;
            G = 0;
        }

        // Tutorial overrides everything: S = 1, M = 1000, and all the others are zero, giving MM =
        // 1000.
        if (MainUIMgr.isTutorial)
        {
            I = D = W = G = M = S = 0;
            S = 1;
            M = 1000;
        }

        if (M != 0)
        {
            // "n0" formats with group separators and no decimals for the current culture, for
            // example 12345 becomes "12,345" in en-US.
            mission.text = M.ToString("n0");
        }
        else
        {
            mission.text = M.ToString();
        }
        if (D != 0)
        {
            destory.text = D.ToString("n0");
        }
        else
        {
            destory.text = D.ToString();
        }
        if (I != 0)
        {
            item.text = I.ToString("n0");
        }
        else
        {
            item.text = I.ToString();
        }
        if (W != 0)
        {
            weapon.text = W.ToString("n0");
        }
        else
        {
            weapon.text = W.ToString();
        }

        if (S != 0)
        {
            star.text = S.ToString("n0");
        }
        else
        {
            star.text = S.ToString();
        }

        // Example: M 1000, D 500, I 200, W -300 gives MM 1400. The label is written through this.M
        // because the local M shadows the field.
        MM = (M + D + I + W);
        if (MM != 0)
        {
            this.M.text = MM.ToString("n0");
        }
        else
        {
            this.M.text = MM.ToString();
        }

        if (G != 0)
        {
            this.G.text = G.ToString("n0");
        }
        else
        {
            this.G.text = G.ToString();
        }
		

        if(Debug.isDebugBuild) Debug.Log("S: " + S);
        if (Debug.isDebugBuild) Debug.Log("M: " + M);
        if (Debug.isDebugBuild) Debug.Log("G: " + G);
        if (Debug.isDebugBuild) Debug.Log("W: " + W);

        // 전투기 사운드 정지
        TagMgr.AirplaneCtl.isGun = false;
        TagMgr.AirplaneCtl.isBoosterUp = false;
        TagMgr.SoundMgr.StopSoundBoosterUp();
        TagMgr.SoundMgr.StopSoundGun();

        // Each new total is floored at zero. For example, userBP.Self 3 with S -5 stores 0, not
        // -2.
        int resultS = (Constant.Instance.userBP.Self + S < 0) ? 0 : Constant.Instance.userBP.Self + S;
        int resultM = (Constant.Instance.userM.Self + MM < 0) ? 0 : Constant.Instance.userM.Self + MM;
        int resultG = (Constant.Instance.userGold.Self + G < 0) ? 0 : Constant.Instance.userGold.Self + G;
        Constant.Instance.UpdateUser(resultS, resultM, resultG);

		// Runs last, so the result save and ranking request see the totals already passed to
		// UpdateUser.
		SetRank();
	}
}
