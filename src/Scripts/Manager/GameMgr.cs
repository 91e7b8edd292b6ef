using UnityEngine;
using System.Collections;

//! 게임 씬의 시작: 미션의 지형, 하늘, 스폰 지점, 드롭 아이템, 출발 지점의 전투기, 미션 조건, 맵, 음악.
/// 화면을 터치해 출격할 때까지 (GameUIMgr.TouchScreen_GameStar) isPause.
public class GameMgr : MonoBehaviour
{
	public bool isPause = true;

	void Awake()
	{
		TagMgr.GameMgr = this;
		isPause = true;

		if (TagMgr.LoadingMgr != null)
		{
			DestroyObject(TagMgr.LoadingMgr.transform.parent.gameObject);
			TagMgr.LoadingMgr = null;
		}

		int missionIdx = EpisodeCtl.CurrentMissionIdx();
		TableMgr.MissionRow mission = TableMgr.mission[missionIdx];

		TagMgr.TerrainCtl = TagMgr.TerrainMgr.Create(mission.Terrain, Vector3.zero, Quaternion.identity).GetComponent<TerrainCtl>();
		TagMgr.SkyBoxMgr.Create(mission.SkyBox);
		TagMgr.SpotCtl = TagMgr.SpotMgr.Create(mission.Spot, Vector3.zero, Quaternion.identity).GetComponent<SpotCtl>();

		TagMgr.DropItemMgr.Init();

		Transform startPoint = null;
		foreach (Spot spot in TagMgr.SpotCtl.GetSpots())
		{
			if (spot.type == (int)Global.SPOT_TYPE.StartPoint)
			{
				startPoint = spot.transform;
			}
			else if (spot.type == (int)Global.SPOT_TYPE.DropItem)
			{
				TagMgr.DropItemMgr.Create(spot.index, spot.transform.position, spot.transform.rotation);
			}
		}

		int fighterIdx = SelectFighter();
		AirplaneCtl airplane = TagMgr.AirplaneMgr.Create(fighterIdx, Vector3.zero, Quaternion.identity).GetComponent<AirplaneCtl>();
		airplane.tableIndex = fighterIdx;
		TagMgr.AirplaneCtl = airplane;
		airplane.SetPosRot(startPoint);
		TagMgr.CameraCtl.SetPosRot(startPoint);

		TagMgr.NPCMgr.Init();
		TagMgr.NPCMgr.SetCheckResult(missionIdx);
	}

	IEnumerator Start()
	{
		TagMgr.Map.Init();
		TagMgr.SoundMgr.PlaySoundBGMIngame();

		// 처음부터 필드에 있는 NPC 가 목록에 오르면 (NPCCtl.Start) 미션의 드롭 아이템을 준다
		yield return null;
		TagMgr.NPCMgr.SetDropItem();
	}

	//! 로비에서 고른 기체. 진영의 기체가 아니면 (진영을 처음 고른 튜토리얼) 그 진영의 첫 기체.
	int SelectFighter()
	{
		int group = Constant.Instance.userGroup;
		if (TableMgr.fighter[MainPivot.selectIdx].Group == group)
		{
			return MainPivot.selectIdx;
		}

		for (int i = 0; i < Constant.Instance.userAirplaneIdx.Length; i++)
		{
			if (Constant.Instance.userAirplaneIdx[i] != 'X' && TableMgr.fighter[i].Group == group)
			{
				return i;
			}
		}
		return MainPivot.selectIdx;
	}
}
