/*
 * Rewrites four labels from the text table every LateUpdate, so they follow language changes
 * without a separate refresh call.
 */
using UnityEngine;

public class Episode : MonoBehaviour
{
    public UILabel episodeLable;
    public UILabel episodeSelectLable;
    public UILabel customMissionsLable;
    public UILabel getFreeGoldLable;

	void LateUpdate () 
    {
        episodeLable.text = TableMgr.Text_UIGetText(episodeLable, 10);
        episodeSelectLable.text = TableMgr.Text_UIGetText(episodeSelectLable, 11);
        customMissionsLable.text = TableMgr.Text_UIGetText(customMissionsLable, 22);
        getFreeGoldLable.text = TableMgr.Text_UIGetText(getFreeGoldLable, 17);
	}
}
