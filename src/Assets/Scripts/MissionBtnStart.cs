/*
 * Each frame, enables the start button's collider only when the save byte for the selected
 * episode, difficulty and mission is nonzero; group 1 reads saveData1, other groups read
 * saveData2.
 */
using UnityEngine;

public class MissionBtnStart : MonoBehaviour {
	public BoxCollider col;
	
	void Update() {
		int group = EpisodeCtl.GetGroup ();
		byte mVal = 255;
		
		int offset = 0;
		if (EpisodeCtl.selectIdx > 0)
			offset = 9 * 4 * (EpisodeCtl.selectIdx);
		offset += 12 * DifficultyBtn.DifficultyLevel;
		offset += 20 + MissionInfoCtl.mSelectIdx;

		if( group == 1 )
		{
			mVal = Constant.Instance.saveData1[offset];
		}
		else
		{
			mVal = Constant.Instance.saveData2[offset];
		}

		if (mVal == 0)
		{
			col.enabled = false;
		}
		else 
		{
			col.enabled = true;
		}
	}
}
