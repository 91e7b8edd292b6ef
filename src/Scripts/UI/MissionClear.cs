/*
 * Shows up to three mission condition lines with progress and completion state. Start copies the
 * four condition flags from NPCMgr and runs MissionUpdate once; MissionUpdate can be called again
 * whenever progress changes. MissionUpdate fills slots in a fixed order: Move, Kill 1-3, Score,
 * Protect 1-3. Each slot holds a target, a current value and a done flag. Only the first three
 * slots are paired with clear1-3 by position. Each line's template from TableMgr is formatted with
 * the current value as {0} and the target as {1}. When a slot's current value changes and the slot
 * is not done, EnableMission starts its TweenScale pulse. LateUpdate stops each pulse after its
 * duration and resets the line's scale.
 */
using System;



using UnityEngine;

public class MissionClear : MonoBehaviour
{

    public UILabel clear1; // 미션 1번
    public UILabel clear2; // 미션 2번
    public UILabel clear3; // 미션 3번
    public UISprite check1; // 미션 1번
    public UISprite check2; // 미션 2번
    public UISprite check3; // 미션 3번

    /// <summary>
    /// These four flags are copied once in Start; MissionUpdate reads the copies, not the live
    /// NPCMgr flags.
    /// </summary>
    [NonSerialized]
    public bool Move_OnOff; // NPC와이프 행동 성공 조건
    [NonSerialized]
    public bool Kill_OnOff; // NPC와이프 행동 성공 조건
    [NonSerialized]
    public bool Score_OnOff; // NPC와이프 행동 성공 조건
    [NonSerialized]
    public bool Protect_OnOff; // NPC와이프 행동 성공 조건

    /// <summary>
    /// Holds clear1's starting color. All three lines use it when not complete.
    /// </summary>
    private Color color;
    private Color color1 = new Color32(0xED, 0x5D, 0x40, 0xFF); // 완료시

    public TweenScale scale1;
    public TweenScale scale2;
    public TweenScale scale3;

    /// <summary>
    /// Seconds accumulated by each running pulse, reset to 0 when the pulse ends.
    /// </summary>
    private float duration1;
    private float duration2;
    private float duration3;

    /// <summary>
    /// Current values from the previous MissionUpdate, per slot. They start at zero, so a slot
    /// first shown with a nonzero current value pulses on the first call, while one starting at 0
    /// does not.
    /// </summary>
    private int[] cur2 = new int[10];

    private void Awake()
    {
        // Check marks stay hidden until a slot completes, and no pulse runs until EnableMission
        // starts one.
        check1.enabled = check2.enabled = check3.enabled = scale1.enabled = scale2.enabled = scale3.enabled = false;        
    }

    private void Start()
    {
        TagMgr.MissionClear = this;
        // Captured before MissionUpdate, which may recolor clear1 to color1.
        color = clear1.color;

        Move_OnOff = TagMgr.NPCMgr.Move_OnOff;
        Kill_OnOff = TagMgr.NPCMgr.Kill_OnOff;
        Score_OnOff = TagMgr.NPCMgr.Score_OnOff;
        Protect_OnOff = TagMgr.NPCMgr.Protect_OnOff;
        MissionUpdate();
    }

    /// <summary>
    /// Only starts a pulse for an incomplete slot. num 0-2 selects a line and any other value does
    /// nothing. A pulse already running is not restarted, and its timer keeps counting.
    /// </summary>
    public void EnableMission(bool isOK, int num)
    {
        if (!isOK) // 미션을 만족하지 못 했을때
        {
            if (num == 0)
            {
                if (!scale1.enabled)
                {
                    scale1.enabled = true;
                }
            }
            else if (num == 1)
            {
                if (!scale2.enabled)
                {
                    scale2.enabled = true;
                }
            }
            else if (num == 2)
            {
                if (!scale3.enabled)
                {
                    scale3.enabled = true;
                }
            }
        }
    }

    public void MissionUpdate()
    {
        // The mission row's Mission_Text selects all three templates. They are reloaded on every
        // call, so the formatting below never runs on already formatted text.
        var missIdx = TableMgr.mission[EpisodeCtl.CurrentMissionIdx()].Mission_Text;
        clear1.text = TableMgr.MissionText_MissClear1(missIdx);
        clear2.text = TableMgr.MissionText_MissClear2(missIdx);
        clear3.text = TableMgr.MissionText_MissClear3(missIdx);

        if (Debug.isDebugBuild) Debug.Log("missIdx : " + missIdx);
        if (Debug.isDebugBuild) Debug.Log("clear1.text : " + clear1.text);
        if (Debug.isDebugBuild) Debug.Log("clear2.text : " + clear2.text);
        if (Debug.isDebugBuild) Debug.Log("clear3.text : " + clear3.text);

        // Ten slots; at most eight are filled (1 + 3 + 1 + 3), and k is the next free slot.
        var all = new int[10];
        var cur = new int[10];
        var bol = new bool[10];
        int k = 0;

        if (Move_OnOff)
        {
            // Once reached, the current value is clamped to the target and written back into
            // NPCMgr. A target of 5 with 7 done shows 5 and marks the slot done.
            if (TagMgr.NPCMgr.Move_SucCondition <= TagMgr.NPCMgr.Move_SucConditionCur)
            {
                TagMgr.NPCMgr.Move_SucConditionCur = TagMgr.NPCMgr.Move_SucCondition;
                bol[k] = true;
            }
            all[k] = TagMgr.NPCMgr.Move_SucCondition;
            cur[k] = TagMgr.NPCMgr.Move_SucConditionCur;
            k++;
        }
        if (Kill_OnOff)
        {
            // Kill and Protect targets of 0 or less take no slot, so later conditions shift up.
            // Kill1 3, Kill2 0, Kill3 2 fill only two slots.
            if (TagMgr.NPCMgr.Kill_SucCondition1 > 0)
            {
                if (TagMgr.NPCMgr.Kill_SucCondition1 <= TagMgr.NPCMgr.Kill_SucCondition1Cur)
                {
                    TagMgr.NPCMgr.Kill_SucCondition1Cur = TagMgr.NPCMgr.Kill_SucCondition1;
                    bol[k] = true;
                }
               
                all[k] = TagMgr.NPCMgr.Kill_SucCondition1;
                cur[k] = TagMgr.NPCMgr.Kill_SucCondition1Cur;
                k++;
            }
            if (TagMgr.NPCMgr.Kill_SucCondition2 > 0)
            {
                if (TagMgr.NPCMgr.Kill_SucCondition2 <= TagMgr.NPCMgr.Kill_SucCondition2Cur)
                {
                    TagMgr.NPCMgr.Kill_SucCondition2Cur = TagMgr.NPCMgr.Kill_SucCondition2;
                    bol[k] = true;
                }
               
                all[k] = TagMgr.NPCMgr.Kill_SucCondition2;
                cur[k] = TagMgr.NPCMgr.Kill_SucCondition2Cur;
                k++;
            }
            if (TagMgr.NPCMgr.Kill_SucCondition3 > 0)
            {
                if (TagMgr.NPCMgr.Kill_SucCondition3 <= TagMgr.NPCMgr.Kill_SucCondition3Cur)
                {
                    TagMgr.NPCMgr.Kill_SucCondition3Cur = TagMgr.NPCMgr.Kill_SucCondition3;
                    bol[k] = true;
                }
                all[k] = TagMgr.NPCMgr.Kill_SucCondition3;
                cur[k] = TagMgr.NPCMgr.Kill_SucCondition3Cur;
                k++;
            }
        }
        if (Score_OnOff)
        {
            if (TagMgr.NPCMgr.Score_SucCondition <= TagMgr.NPCMgr.Score_SucConditionCur)
            {
                TagMgr.NPCMgr.Score_SucConditionCur = TagMgr.NPCMgr.Score_SucCondition;
                bol[k] = true;
            }
            all[k] = TagMgr.NPCMgr.Score_SucCondition;
            cur[k] = TagMgr.NPCMgr.Score_SucConditionCur;
            k++;
        }
        if (Protect_OnOff)
        {
            if (TagMgr.NPCMgr.Protect_SucCondition1 > 0)
            {
                if (TagMgr.NPCMgr.Protect_SucCondition1 <= TagMgr.NPCMgr.Protect_SucCondition1Cur)
                {
                    TagMgr.NPCMgr.Protect_SucCondition1Cur = TagMgr.NPCMgr.Protect_SucCondition1;
                    bol[k] = true;
                }
              
                all[k] = TagMgr.NPCMgr.Protect_SucCondition1;
                cur[k] = TagMgr.NPCMgr.Protect_SucCondition1Cur;
                k++;
            }
            if (TagMgr.NPCMgr.Protect_SucCondition2 > 0)
            {
                if (TagMgr.NPCMgr.Protect_SucCondition2 <= TagMgr.NPCMgr.Protect_SucCondition2Cur)
                {
                    TagMgr.NPCMgr.Protect_SucCondition2Cur = TagMgr.NPCMgr.Protect_SucCondition2;
                    bol[k] = true;
                }              
                all[k] = TagMgr.NPCMgr.Protect_SucCondition2;
                cur[k] = TagMgr.NPCMgr.Protect_SucCondition2Cur;
                k++;
            }
            if (TagMgr.NPCMgr.Protect_SucCondition3 > 0)
            {
                if (TagMgr.NPCMgr.Protect_SucCondition3 <= TagMgr.NPCMgr.Protect_SucCondition3Cur)
                {
                    TagMgr.NPCMgr.Protect_SucCondition3Cur = TagMgr.NPCMgr.Protect_SucCondition3;
                    bol[k] = true;
                }               
                all[k] = TagMgr.NPCMgr.Protect_SucCondition3;
                cur[k] = TagMgr.NPCMgr.Protect_SucCondition3Cur;
                k++;
            }
        }

        //값을 세팅한다.
        if (clear1.text == string.Empty)
        {
            // An empty template hides the line, and that slot's values are ignored.
            clear1.gameObject.SetActive(false);
        }
        else
        {
            if (bol[0])
            {
                // The check mark is only ever enabled here, never turned off again.
                check1.enabled = true;
                clear1.color = color1; // 완료됐으면 미션UI 텍스트 주황색으로 변경
            }
            else
            {
                clear1.color = color;
            }
            // Example: a template with {0}/{1}, current 2 and target 5 gives 2/5.
            clear1.text = string.Format(clear1.text, cur[0], all[0]);
        }

        if (clear2.text == string.Empty)
        {
            clear2.gameObject.SetActive(false);
        }
        else
        {
            if (bol[1])
            {
                check2.enabled = true;
                clear2.color = color1; // 완료됐으면 미션UI 텍스트 주황색으로 변경
            }
            else
            {
                clear2.color = color;
            }
            clear2.text = string.Format(clear2.text, cur[1], all[1]);
        }

        if (clear3.text == string.Empty)
        {
            clear3.gameObject.SetActive(false);
        }
        else
        {
            if (bol[2])
            {
                check3.enabled = true;
                clear3.color = color1; // 완료됐으면 미션UI 텍스트 주황색으로 변경
            }
            else
            {
                clear3.color = color;
            }
            clear3.text = string.Format(clear3.text, cur[2], all[2]);
        }

        // update cur
        if (cur2[0] != cur[0])
        {
            // Kills going from 2 to 3 of 5 pulse line one. Going from 4 to 5 does not, because the
            // slot is then done.
            EnableMission(bol[0], 0);
            cur2[0] = cur[0];
        }
        if (cur2[1] != cur[1])
        {
            EnableMission(bol[1], 1);
            cur2[1] = cur[1];
        }
        if (cur2[2] != cur[2])
        {
            EnableMission(bol[2], 2);
            cur2[2] = cur[2];
        }
    }

    /// <summary>
    /// Time.deltaTime is scaled, so with timeScale 0 the pulse timers freeze.
    /// </summary>
    void LateUpdate()
    {
        if (scale1.enabled)
        {
            duration1 += Time.deltaTime;
            if (duration1 > scale1.duration)
            {
                // The scale is reset because the tween may stop mid-animation with the line still
                // enlarged or shrunk.
                clear1.gameObject.transform.localScale = Vector3.one;
                duration1 = 0;
                scale1.enabled = false;
            }
        }
        if (scale2.enabled)
        {
            duration2 += Time.deltaTime;
            if (duration2 > scale2.duration)
            {
                clear2.gameObject.transform.localScale = Vector3.one;
                duration2 = 0;
                scale2.enabled = false;
            }
        }
        if (scale3.enabled)
        {
            duration3 += Time.deltaTime;
            if (duration3 > scale3.duration)
            {
                clear3.gameObject.transform.localScale = Vector3.one;
                duration3 = 0;
                scale3.enabled = false;
            }
        }
    }
}
