/*
 * Rewrites five header labels from the text table every LateUpdate so they follow language
 * changes; typeLable may be left unassigned, but the other labels must be set.
 */
using UnityEngine;

public class CustomMission : MonoBehaviour
{
    public UILabel customMissionLable;
    public UILabel typeLable;
    public UILabel titleLable;
    public UILabel difficultyLable;
    public UILabel missionRewardLable;

	void LateUpdate () 
    {
        customMissionLable.text = TableMgr.Text_UIGetText(customMissionLable, 22);
        if (typeLable != null)
        {
            typeLable.text = TableMgr.Text_UIGetText(typeLable, 107);
        }
        titleLable.text = TableMgr.Text_UIGetText(titleLable, 95);
        difficultyLable.text = TableMgr.Text_UIGetText(difficultyLable, 96);
        missionRewardLable.text = TableMgr.Text_UIGetText(missionRewardLable, 20);
	}
}
