using UnityEngine;

//! 에피소드 버튼. idx 는 진영의 에피소드 번호 (EpisodeCtl.selectIdx). 누르면 그 에피소드의 미션 정보로.
public class EpisodeOnClick : MonoBehaviour
{
	public int idx;

	void OnClick()
	{
		EpisodeCtl.selectIdx = idx;
		EpisodeCtl.SetMissionUpdate();
		TagMgr.MainUIMgr.MissionEp_GoMissionInfo();
	}
}
