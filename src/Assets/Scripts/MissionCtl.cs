/*
 * Each frame, shows each mission button whose EpisodeCtl.missionIdx entry is not -1 and hides the
 * rest.
 */
using UnityEngine;

public class MissionCtl : MonoBehaviour {
	public GameObject[] missions;

	void LateUpdate () {
		for (int i=0; i<missions.Length; i++) {
			if(EpisodeCtl.missionIdx[i] != -1)
				missions[i].SetActive (true);
			else
				missions[i].SetActive(false);
		}
	}
}
