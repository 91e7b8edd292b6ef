/*
 * Builds the custom-mission list for the current fighter's group. Init rebuilds only when the
 * group has changed since the last build, choosing episode 1 for group 2 and episode 0 otherwise.
 * It collects the rows of the mission table with that EpisodeNo, and it reuses or creates list
 * rows stacked top to bottom. It hands each row its mission through CustomOnClick and hides any
 * extra rows. The component registers itself in TagMgr in both Awake and Start.
 */
using UnityEngine;
using System.Collections.Generic;

public class CustomCtl : MonoBehaviour
{
    public UILabel title;
    public UILabel level;
    public UILabel missionRe;

    public GameObject mission_01;
    public GameObject mission_02;

    /// <summary>
    /// A pool that only grows; rows past the current list length are hidden rather than destroyed.
    /// </summary>
    public List<GameObject> objs = new List<GameObject>();
    public List<int> idxs;
    /// <summary>
    /// Row i sits at y = posY - i*Height, e.g. 173, 81, -11 for the first three rows with these
    /// defaults.
    /// </summary>
    public float posY = 173;
    public float Height = 92;

    /// <summary>
    /// Starts at -1 so the first Init always builds the list.
    /// </summary>
    int selectGroup = -1;

    void Awake()
    {
        TagMgr.CustomCtl = this;
    }

    // Use this for initialization
    void Start()
    {
        TagMgr.CustomCtl = this;
        Init();
    }

    public void Init()
    {
        int group = TableMgr.fighter[TagMgr.MainPivot.GetTableIdx()].Group;
        // An unchanged group skips all work, including the header text below.
        if (selectGroup != group)
        {
            selectGroup = group;

            int epiodeIdx;
            int episode = 0;

            if (selectGroup == 2)
            {
                episode = 1;
            }

            for (epiodeIdx = 0; epiodeIdx < idxs.Count; epiodeIdx++)
            {
                idxs.RemoveAt(epiodeIdx);
            }

            // Replaced with a fresh list before it is refilled.
            idxs = new List<int>();

            for (epiodeIdx = 0; epiodeIdx < TableMgr.mission.Count; epiodeIdx++)
            {
                if (TableMgr.mission[epiodeIdx].EpisodeNo == episode)
                {
                    idxs.Add(epiodeIdx);
                }
            }

            for (epiodeIdx = 0; epiodeIdx < idxs.Count; epiodeIdx++)
            {
                if (epiodeIdx >= objs.Count)
                {
                    // Even positions use mission_01 and odd ones mission_02; a pooled row keeps
                    // its position, so it keeps the right template when reused.
                    if (epiodeIdx % 2 == 0)
                    {
                        objs.Add(Instantiate(mission_01, Vector3.zero, Quaternion.identity) as GameObject);
                        // The parent is set first so the scale and position below are relative to
                        // this list.
                        objs[epiodeIdx].transform.parent = transform;
                        objs[epiodeIdx].transform.localScale = Vector3.one;
                        objs[epiodeIdx].transform.localPosition = new Vector3(0, posY - epiodeIdx * Height, 0f);
                    }
                    else
                    {
                        objs.Add(Instantiate(mission_02, Vector3.zero, Quaternion.identity) as GameObject);
                        objs[epiodeIdx].transform.parent = transform;
                        objs[epiodeIdx].transform.localScale = Vector3.one;
                        objs[epiodeIdx].transform.localPosition = new Vector3(0, posY - epiodeIdx * Height, 0f);
                    }
                }

                objs[epiodeIdx].SetActive(true);

                // Both templates must carry a CustomOnClick component.
                CustomOnClick _ctm = objs[epiodeIdx].GetComponent<CustomOnClick>();
                _ctm.missionIdx = idxs[epiodeIdx];
                _ctm.SetCustom(_ctm.missionIdx);
                if(Debug.isDebugBuild)
                {
                    Debug.Log("CUSTOM IDX : " + idxs[epiodeIdx]);
                }
            }
            // Continues from the last filled index, hiding rows left over from a longer earlier
            // list.
            for (; epiodeIdx < objs.Count; epiodeIdx++)
            {
                objs[epiodeIdx].SetActive(false);
            }
            title.text = TableMgr.Text_UIGetText(title, 95);
            level.text = TableMgr.Text_UIGetText(level, 96);
            missionRe.text = TableMgr.Text_UIGetText(missionRe, 20);
        }
    }
}
