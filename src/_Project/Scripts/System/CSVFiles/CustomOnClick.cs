/*
 * One custom-mission row. SetCustom fills in the title, difficulty stars, a single reward and the
 * access fee, and LateUpdate reapplies it every third frame. MissionStart checks the fee against
 * the player's M balance and deducts it through Constant.UpdateUser. It then opens a wait popup,
 * and MissionStartResult saves, removes that popup, logs the event and loads the loading scene.
 * The static isCustomMission flag is set when a start goes through and is cleared by LateUpdate
 * whenever WaitPopup.state is anything other than CustomMissionStart.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CustomOnClick : MonoBehaviour
{
    /// <summary>
    /// Static, so the flag is shared by every row.
    /// </summary>
    public static bool isCustomMission = false;

    public int missionIdx;
    public UILabel title;
    public UISprite[] stars;
    public UISprite img_icon;
    public UILabel AccessFee_M;
    public UILabel Mission_Start;
    public UILabel ClearRewardM1;
    public UILabel ClearRewardG1;
    public UISprite iconM;
    public UISprite iconG;
    public string starSpriteName = "CM_img_diff_star";
    private int accessFee_M;

    /// <summary>
    /// Colors the first cnt stars yellow; stars at or past cnt keep their current color, and cnt
    /// must not exceed stars.Length.
    /// </summary>
    public void SetStar(int cnt)
    {
        for (int i = 0; i < cnt; i++)
        {
            stars[i].color = Color.yellow;
        }
    }

    public void SetCustom(int midx)
    {
        title.text = TableMgr.MissionText_MissTitle(title, TableMgr.mission[midx].Mission_Text);
        SetStar(TableMgr.mission[midx].DifficultyLevel);


        // The M reward is shown only when it is positive; otherwise the G reward is shown, even
        // when it is zero.
        if (TableMgr.mission[midx].ClearRewardM1 > 0)
        {
            ClearRewardM1.enabled = true;
            ClearRewardM1.text = TableMgr.mission[midx].ClearRewardM1.ToString("n0");

            iconM.enabled = true;
            iconG.enabled = false;
            ClearRewardG1.enabled = false;
        }
        else
        {
            ClearRewardG1.enabled = true;
            ClearRewardG1.text = TableMgr.mission[midx].ClearRewardG1.ToString("n0");

            iconM.enabled = false;
            iconG.enabled = true;
            ClearRewardM1.enabled = false;
        }

        accessFee_M = TableMgr.mission[midx].AccessFee_M;
        // Negated to read as a cost, e.g. a fee of 500 shows as "-500" with the "n0" group
        // separators.
        AccessFee_M.text = (-accessFee_M).ToString("n0");
        Mission_Start.text = TableMgr.Text_UIGetText(Mission_Start, 21);
    }

    void OnClick()
    {
    }


    //NGUI에서 실행
    public void MissionStart()
    {
        // Puts this mission in slot 0 of EpisodeCtl.missionIdx; CurrentMissionIdx later adds
        // DifficultyBtn.DifficultyLevel to it.
        TableMgr.LastSelMission = -1;
        MissionInfoCtl.mSelectIdx = 0;
        EpisodeCtl.missionIdx[MissionInfoCtl.mSelectIdx] = missionIdx;

        if (EpisodeCtl.missionIdx[MissionInfoCtl.mSelectIdx] > -1)
        {
            // The fee may equal the balance, e.g. 500 against 500 leaves 0.
            if (accessFee_M <= Constant.Instance.userM.Self)
            {
                TagMgr.MainUIMgr.CreateWaitPopup();
                WaitPopup.state = WaitPopup.STATE.CustomMissionStart;
                // Only M is lowered; BP and Gold are passed back unchanged.
                Constant.Instance.UpdateUser(Constant.Instance.userBP.Self, Constant.Instance.userM.Self - accessFee_M, Constant.Instance.userGold.Self);
                MissionStartResult();
            }
            else
            {
                TagMgr.MainUIMgr.CreatePopup(1);
            }
        }
    }

    void MissionStartResult()
    {
        isCustomMission = true;
        TableMgr.SaveForEncrypt(true);
        // Removes the popup that MissionStart just created.
        Destroy((GameObject)TagMgr.MainUIMgr.waitPopup.Pop());
        switch (WaitPopup.state)
        {
            case WaitPopup.STATE.CustomMissionStart:
                GoogleAnalyticsManager.Instance.googleAnalytics.LogEvent("CustomMission", "CustomMission", "CustomMission", MissionInfoCtl.mSelectIdx);
                // The loading scene is loaded next, with the game scene named as its target.
                LoadingMgr.sceneName = LoadingMgr.SCENE_GAME;
                SceneManager.LoadScene("LoadingUIScene");
                WaitPopup.state = WaitPopup.STATE.None;
                break;

            case WaitPopup.STATE.None:
                break;
        }
    }

    void LateUpdate()
    {
        if (WaitPopup.state != WaitPopup.STATE.CustomMissionStart)
        {
            isCustomMission = false;
        }

        // Refreshes on frames 3, 6, 9 and so on, so table or language changes show within three
        // frames.
        if (Time.frameCount % 3 == 0)
        {
            SetCustom(missionIdx);
        }
    }
}
