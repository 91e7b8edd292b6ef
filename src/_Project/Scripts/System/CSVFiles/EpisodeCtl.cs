/*
 * Static helpers that map the selected episode and the fighter's group to table indices.
 * SetMissionUpdate fills missionIdx with the difficulty-0 mission rows of the selected episode,
 * marking unused slots -1, and then refreshes MissionInfoCtl. CurrentMissionIdx adds the chosen
 * difficulty to the selected base row, clamps the result to the table, and returns fixed rows
 * instead in tutorial mode.
 */
using UnityEngine;

public class EpisodeCtl : MonoBehaviour
{
    public static int[] missionIdx = new int[100];

    public GameObject[] episodes;
    public static int selectIdx;

    /// <summary>
    /// Group 2 gives 4; every other group gives 0.
    /// </summary>
    public static int GetGroupToEniIdx()
    {
        int group = GetGroup();
        int eniIdx = 0;
        if (group == 2)
        {
            eniIdx = 4;
        }
        return eniIdx;
    }

    public static int GetEpisodeIndex()
    {
        return GetEpisodeIndex(selectIdx);
    }

    /// <summary>
    /// Indices 0 to 3 give index + 4*(group-1), e.g. index 2 gives 2 in group 1 and 6 in group 2;
    /// higher ones give index*2 + 1 + group, e.g. index 4 gives 10 in group 1 and 11 in group 2.
    /// </summary>
    public static int GetEpisodeIndex(int index)
    {
        int group = GetGroup();
        switch (index)
        {
            case 0:
            case 1:
            case 2:
            case 3:
                return index + 4*(group - 1);

            default:
                return (index * 2) + 1 + group;
        }
    }

    public static int GetGroup()
    {
        return TableMgr.fighter[TagMgr.MainPivot.GetTableIdx()].Group;
    }

    public static int CurrentMissionIdx()
    {
        // E.g. base 20 with DifficultyLevel 2 gives 22, cut back to the last mission row if the
        // table is shorter.
        int missionIdx = EpisodeCtl.missionIdx[MissionInfoCtl.mSelectIdx] + DifficultyBtn.DifficultyLevel;
        if (missionIdx > TableMgr.mission.Count - 1)
        {
            missionIdx = TableMgr.mission.Count - 1;
        }
        // Tutorial mode overrides the result with a fixed row chosen by the user's group.
        if (MainUIMgr.isTutorial)
        {
            int group = Constant.Instance.userGroup;
            if (group == 1) missionIdx = 60;
            else missionIdx = 61;
        }
        return missionIdx;
    }

    public static void SetMissionUpdate()
    {
        MissionInfoCtl.mSelectIdx = 0;
        int i = 0;
        // Every slot is reset so entries from a previous episode do not remain.
        for (i = 0; i < missionIdx.Length; i++)
        {
            missionIdx[i] = -1;
        }

        i = 0;
        for (int m = 0; m < TableMgr.mission.Count; m++)
        {
            if (TableMgr.episode[GetEpisodeIndex()].EpiSodeNo == TableMgr.mission[m].EpisodeNo)
            {
                if (Debug.isDebugBuild)
                {
                    Debug.Log(" EpiSodeNo : " + TableMgr.episode[selectIdx + GetGroupToEniIdx()].EpiSodeNo);
                    Debug.Log(" EpiSodeNo1: " + TableMgr.mission[m].EpisodeNo);
                }
                // Only difficulty-0 rows are kept; CurrentMissionIdx reaches harder rows by adding
                // the level to these, so it relies on the table's row order.
                if (TableMgr.mission[m].DifficultyLevel == 0)
                {
                    missionIdx[i++] = m;

                    if (missionIdx[i-1] != -1)
                    {
                        if (missionIdx[i - 1] < TableMgr.mission_text.Count)
                        {
                            Debug.Log(missionIdx[i - 1] + "  " + TableMgr.mission_text[missionIdx[i - 1]].MissOrder_Korean);
                            Debug.Log("TEX IDX : " + missionIdx[i - 1]);
                        }
                        else
                        {
                            Debug.Log(missionIdx[i - 1] + "  Error MissOrder_Korean");
                        }
                    }
                }
            }
        }

        if (Debug.isDebugBuild)
        {
            Debug.Log("TagMgr.MissionInfoCtl : " + TagMgr.MissionInfoCtl);
            Debug.Log("mNum : " + i);
        }

        // MissionInfoCtl may not exist yet when this runs.
        if (TagMgr.MissionInfoCtl != null)
        {
            TagMgr.MissionInfoCtl.UpdateMission();
        }
    }
}
