/*
 * Difficulty button. Select plays its sound, stores its modeIdx in the shared static
 * DifficultyLevel and refreshes MissionInfoCtl, while LateUpdate moves the shared selector marker
 * under whichever button matches.
 */
using UnityEngine;

public class DifficultyBtn : MonoBehaviour
{
    public int modeIdx;
    private UISprite sprite;
    private Color color;
    private TweenColor tweenColor;
    private Color from;
    private Color to;

    /// <summary>
    /// EpisodeCtl.CurrentMissionIdx adds this to the base mission index.
    /// </summary>
    public static int DifficultyLevel;
    public AudioClip clip;

    void Awake()
    {       
    }

    void LateUpdate()
    {
        if (DifficultyLevel == modeIdx)
        {
            TagMgr.MissionInfoCtl._DiffiSelector.parent = transform;
            TagMgr.MissionInfoCtl._DiffiSelector.localPosition = Vector3.zero;
        }
    }

    public void Select()
    {
        NGUITools.PlaySound(clip);
        DifficultyLevel = modeIdx;
        TagMgr.MissionInfoCtl.UpdateMission();
    }
}
