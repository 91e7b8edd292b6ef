/*
 * Counts down the mission time limit stored in TagMgr.SpotCtl.LimitedTime. Start loads the limit
 * from the mission row and hides the timer when it is zero or less, so LateUpdate never runs.
 * While unpaused, LateUpdate subtracts deltaTime and shows minutes : seconds, pulsing and
 * recoloring below 60 seconds. When the time runs out, it calls NPCMgr.CheckResult and takes one
 * of three paths: a success landing, an end popup with time stopped, or a failure landing.
 */
using UnityEngine;

public class MissionTimer : MonoBehaviour
{
    public UILabel label; // 남은 제한시간
    public Color color; // 남은 제한시간 60초 미만 색
    
    private TweenScale tween;
    private Color colorBackup;

    private void Start()
    {
        TagMgr.MissionTimer = this;

        // Needs a TweenScale on the same GameObject.
        tween = gameObject.GetComponent<TweenScale>();        
        tween.enabled = false;

        TagMgr.SpotCtl.LimitedTime = TableMgr.mission[EpisodeCtl.CurrentMissionIdx()].LimitedTime;
        if (TagMgr.SpotCtl.LimitedTime > 0)
        {
            Init();
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }

        // Saved so the label can be restored if the time rises back to 60 or more.
        colorBackup = label.color;
        transform.localScale = Vector3.one;
    }

    public void Init()
    {
        // 3725 seconds gives 125 after % 3600, shown as 02 : 05. LateUpdate divides without %
        // 3600, so the same value there shows 62 : 05.
        label.text = ((int)(TagMgr.SpotCtl.LimitedTime % 3600 / 60)).ToString("00")
                + " : " + ((int)(TagMgr.SpotCtl.LimitedTime % 3600 % 60)).ToString("00");
    }

    void LateUpdate()
    {
        if (TagMgr.GameMgr.isPause)
        {
            return;
        }

        // Below 60 the pulse is forced on every frame. The restore branch runs only when the tween
        // was on.
        if (TagMgr.SpotCtl.LimitedTime < 60)
        {
            tween.enabled = true;
            label.color = color;
        }
        else if (tween.enabled)
        {
            label.color = colorBackup;
            transform.localScale = Vector3.one;
            tween.enabled = false;
        }

        if (TagMgr.SpotCtl.LimitedTime > 0)
        {
            TagMgr.SpotCtl.LimitedTime -= Time.deltaTime;
            label.text = ((int)(TagMgr.SpotCtl.LimitedTime / 60)).ToString("00")
                + " : " + ((int)(TagMgr.SpotCtl.LimitedTime % 60)).ToString("00");
            // The > 0 guard stops further counting once this fires, so the end handling runs once.
            // For example, 0.01 minus 0.016 gives -0.006.
            if (TagMgr.SpotCtl.LimitedTime <= 0)
            {
                TagMgr.NPCMgr.CheckResult();

                // Protect-only missions, or a visible inGame_touchMe, count as a success.
                // Otherwise the game pauses for the popup when _ContinueAD is false, or lands as a
                // failure.
                if ((TagMgr.NPCMgr.Protect_OnOff && !TagMgr.NPCMgr.Move_OnOff && !TagMgr.NPCMgr.Kill_OnOff && !TagMgr.NPCMgr.Score_OnOff) || TagMgr.GameUIMgr.inGame_touchMe.activeSelf)
                {
                    Landing.isComplete = true;
                    TagMgr.GameUIMgr.isResult = true;
                    TagMgr.GameUIMgr.InGame_GoLanding();
                }
                else if (!TagMgr.GameUIMgr._ContinueAD)
                {
                    Time.timeScale = 0;
                    TagMgr.GameUIMgr.CreatePopup((int)POP_IDX_UI.POP32_MISSION_END);
                }
                else
                {
                    Landing.isComplete = false;
                    TagMgr.GameUIMgr.isResult = true;
                    TagMgr.GameUIMgr.InGame_GoLanding();
                }
            }
        }
    }
}
