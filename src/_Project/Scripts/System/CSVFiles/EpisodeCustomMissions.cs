/*
 * Rewrites one label from text entry 15 every LateUpdate.
 */
using UnityEngine;




public class EpisodeCustomMissions : MonoBehaviour
{

    public UILabel labelCustonMission;

	void LateUpdate () 
    {
        labelCustonMission.text = TableMgr.Text_UIGetText(labelCustonMission, 15);
	}
}
