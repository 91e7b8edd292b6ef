using UnityEngine;
using System;
using System.Collections;
using SimpleJSON;

//! 유저 재화 값
public class UserValue
{
	public int Self { get; set; }
}

//! 유저 데이터 (닉네임, 진영, 재화, 기체, 아이템, 퀘스트, 연구, 미션 진행)
public class Constant : Singleton<Constant>
{
	public const int FIGHTER_COUNT = 32;			//! userAirplaneIdx 의 글자 수
	public const int ITEM_COUNT = 10;				//! item_info 의 행 수
	public const int QUEST_COUNT = 16;
	public const int DAILY_QUEST_KIND_COUNT = 5;
	public const int SAVE_DATA_SIZE = 20 + 36 * 4;	//! 20 + 36 x 에피소드 + 12 x 난이도 + 미션
	public const int MAX_RESEARCH_TYPE_COUNT = 15;	//! 종류별 최대 연구 수

	public int Version = 1;
	public bool isNewVersion;

	public string userNick;
	public int userGroup;									//! 0 = 아직 선택 안함, 1 = 연합국, 2 = 동맹국
	public UserValue userBP = new UserValue();
	public UserValue userM = new UserValue();
	public UserValue userGold = new UserValue();

	public string userAirplaneIdx;							//! 기체 하나에 한 글자: 'X' 없음, 'O' 있음, 'U' 방공포 해제
	public string userUp;
	public string userLan;
	public int userFreeAD;
	public int userGlodCS;
	public string userItemCSNum;
	public string userItemCS;
	public string userFighterCS;
	public string userMaxUp;								//! 기체별 최대 연구 수 ('|' 구분, 빈 칸은 테이블 값)

	public int[] userItems;
	public int[] questLV;
	public int[] questNow;
	public int[] dailyQuestNum;
	public int[] dailyQuestNow;
	public bool[] dailyQuestClear;
	public string dailyQuestDate;

	public byte[] data;										//! 기체별 연구 횟수 [기체 x 연구 종류]
	public byte[] saveData1;								//! 연합국 미션 진행 (0 잠김, 1 열림, 2 클리어)
	public byte[] saveData2;								//! 동맹국 미션 진행

	public Constant()
	{
		SetNewUser();
	}

	//! 새 유저의 값
	public void SetNewUser()
	{
		userNick = "Pilot" + UnityEngine.Random.Range(1000, 10000);
		userGroup = 0;
		userBP.Self = 0;
		userM.Self = 3000;
		userGold.Self = 30;

		char[] air = new string('X', FIGHTER_COUNT).ToCharArray();
		air[0] = 'O';
		air[8] = 'O';
		userAirplaneIdx = new string(air);
		userUp = string.Empty;
		userLan = "JP";
		userFreeAD = 0;
		userGlodCS = 0;
		userItemCSNum = string.Empty;
		userItemCS = string.Empty;
		userFighterCS = string.Empty;
		userMaxUp = string.Empty;

		userItems = new int[ITEM_COUNT];
		questLV = new int[QUEST_COUNT];
		questNow = new int[QUEST_COUNT];
		dailyQuestNum = new int[DAILY_QUEST_KIND_COUNT];
		dailyQuestNow = new int[DAILY_QUEST_KIND_COUNT];
		dailyQuestClear = new bool[DAILY_QUEST_KIND_COUNT];
		dailyQuestDate = string.Empty;

		data = new byte[FIGHTER_COUNT * (int)TableMgr.eRESEARCH_TYPE.COUNT];
		saveData1 = NewSaveData();
		saveData2 = NewSaveData();
	}

	//! 에피소드마다 첫 미션이 열려 있음
	static byte[] NewSaveData()
	{
		byte[] save = new byte[SAVE_DATA_SIZE];
		for (int episode = 0; episode < 4; episode++)
		{
			save[episode] = 1;
			save[20 + 36 * episode] = 1;
		}
		return save;
	}

	#region 재화, 아이템, 기체
	public void UpdateUser(int bp, int m, int gold)
	{
		userBP.Self = bp;
		userM.Self = m;
		userGold.Self = gold;
	}

	public void UpdateItem(int itemIdx, int cnt)
	{
		userItems[itemIdx] = cnt;
	}

	public void UserSetItem(int itemIdx, int cnt)
	{
		UpdateItem(itemIdx, cnt);
	}

	//! 재화 (M, 골드) 또는 아이템의 보유량
	public int GetUserItemCnt(int itemIdx)
	{
		if (itemIdx < 0) return 0;

		switch (TableMgr.item_info[itemIdx].ItemType)
		{
			case 1: return userM.Self;
			case 2: return userGold.Self;
			default: return userItems[itemIdx];
		}
	}

	public void UdateUserAir(int fighterIdx, bool b)
	{
		char[] air = userAirplaneIdx.ToCharArray();
		if (!b) air[fighterIdx] = 'X';
		else if (air[fighterIdx] == 'X') air[fighterIdx] = 'O';
		userAirplaneIdx = new string(air);
	}

	//! 방공포 해제
	public void UpdateUserAirUnlock(int fighterIdx)
	{
		char[] air = userAirplaneIdx.ToCharArray();
		air[fighterIdx] = 'U';
		userAirplaneIdx = new string(air);
	}

	public bool IsUnlocked(int fighterIdx)
	{
		return userAirplaneIdx[fighterIdx] == 'U';
	}
	#endregion

	#region 퀘스트
	public void UpdateQuestNow(int questIdx, int add)
	{
		questNow[questIdx] += add;
	}

	public void UpdateQuestLV(int questIdx)
	{
		if (questLV[questIdx] < TableMgr.quest_Info[questIdx].QuestLV)
		{
			questLV[questIdx]++;
		}
	}

	public void UpdateDailyQuestNow(int kind, int add)
	{
		dailyQuestNow[kind] += add;
	}

	//! 날이 바뀌면 종류마다 오늘의 퀘스트를 새로 뽑아 기기에 저장한다
	public void CheckDailyQuest()
	{
		string today = DateTime.Now.ToString("yyyyMMdd");
		if (dailyQuestDate == today)
		{
			return;
		}

		dailyQuestDate = today;
		for (int kind = 0; kind < DAILY_QUEST_KIND_COUNT; kind++)
		{
			dailyQuestNum[kind] = UnityEngine.Random.Range(0, TableMgr.dailyQuest_InfoList[kind].Count);
			dailyQuestNow[kind] = 0;
			dailyQuestClear[kind] = false;
		}
		TableMgr.SaveForEncrypt(true);
	}
	#endregion

	#region 연구
	static int UpIndex(int fighterIdx, int upType)
	{
		return fighterIdx * (int)TableMgr.eRESEARCH_TYPE.COUNT + upType;
	}

	//! 연구 1회. 최대 연구 수에 이르렀으면 false
	public bool UpdateUpInfo(int fighterIdx, int priceType, int upType)
	{
		if (isMaxResearch(fighterIdx) || data[UpIndex(fighterIdx, upType)] >= MAX_RESEARCH_TYPE_COUNT)
		{
			return false;
		}
		data[UpIndex(fighterIdx, upType)]++;
		return true;
	}

	//! 초기화: 기체의 연구를 모두 되돌린다
	public void ResetUpInfo(int fighterIdx)
	{
		for (int i = 0; i < (int)TableMgr.eRESEARCH_TYPE.COUNT; i++)
		{
			data[UpIndex(fighterIdx, i)] = 0;
		}
	}

	public bool isMaxResearch(int fighterIdx)
	{
		return GetResearchCnt(fighterIdx) >= GetMaxResearchCnt(fighterIdx);
	}

	public int GetResearchCnt(int fighterIdx)
	{
		int cnt = 0;
		for (int i = 0; i < (int)TableMgr.eRESEARCH_TYPE.COUNT; i++)
		{
			cnt += data[UpIndex(fighterIdx, i)];
		}
		return cnt;
	}

	public int GetMaxResearchCnt(int fighterIdx)
	{
		string[] max = userMaxUp.Split('|');
		if (fighterIdx < max.Length && max[fighterIdx].Length > 0)
		{
			return int.Parse(max[fighterIdx]);
		}
		return TableMgr.fighter[fighterIdx].MaxResearch;
	}

	public void SetMaxResearchCnt(int fighterIdx, byte value)
	{
		string[] max = userMaxUp.Split('|');
		if (max.Length < FIGHTER_COUNT)
		{
			Array.Resize(ref max, FIGHTER_COUNT);
		}
		max[fighterIdx] = value.ToString();
		userMaxUp = string.Join("|", max);
	}
	#endregion

	#region 저장
	//! 기기에 저장할 텍스트
	public string ToSaveText()
	{
		Hashtable save = new Hashtable();
		save["NICK"] = userNick;
		save["GROUP"] = userGroup;
		save["BP"] = userBP.Self;
		save["M"] = userM.Self;
		save["GOLD"] = userGold.Self;
		save["AIR"] = userAirplaneIdx;
		save["UP"] = userUp;
		save["LAN"] = userLan;
		save["AD"] = userFreeAD;
		save["GOLDCS"] = userGlodCS;
		save["ITEMCSNUM"] = userItemCSNum;
		save["ITEMCS"] = userItemCS;
		save["FIGHTERCS"] = userFighterCS;
		save["MAXUP"] = userMaxUp;
		save["UPINFO"] = TableMgr.ByteArrayToString(data);
		save["ITEM"] = userItems;
		save["QUESTLV"] = questLV;
		save["QUESTNOW"] = questNow;
		save["DAILYNUM"] = dailyQuestNum;
		save["DAILYNOW"] = dailyQuestNow;
		save["DAILYCLEAR"] = dailyQuestClear;
		save["DAILYDATE"] = dailyQuestDate;
		save["SAVE1"] = TableMgr.ByteArrayToString(saveData1);
		save["SAVE2"] = TableMgr.ByteArrayToString(saveData2);
		save["INFANTRY"] = NPCMgr.InfantryKilled;
		save["AIRCRAFTS"] = NPCMgr.AircraftsDestroyed;
		save["VEHICLES"] = NPCMgr.VehiclesDestroyed;
		save["BUILDINGS"] = NPCMgr.BuildingsDestroyed;
		return MiniJSON.jsonEncode(save);
	}

	public void FromSaveText(string text)
	{
		JSONNode save = JSON.Parse(text);

		userNick = save["NICK"];
		userGroup = int.Parse(save["GROUP"]);
		userBP.Self = int.Parse(save["BP"]);
		userM.Self = int.Parse(save["M"]);
		userGold.Self = int.Parse(save["GOLD"]);
		userAirplaneIdx = save["AIR"];
		userUp = save["UP"];
		userLan = save["LAN"];
		userFreeAD = int.Parse(save["AD"]);
		userGlodCS = int.Parse(save["GOLDCS"]);
		userItemCSNum = save["ITEMCSNUM"];
		userItemCS = save["ITEMCS"];
		userFighterCS = save["FIGHTERCS"];
		userMaxUp = save["MAXUP"];
		data = TableMgr.StringToByteArray(save["UPINFO"]);
		ReadInts(save["ITEM"], userItems);
		ReadInts(save["QUESTLV"], questLV);
		ReadInts(save["QUESTNOW"], questNow);
		ReadInts(save["DAILYNUM"], dailyQuestNum);
		ReadInts(save["DAILYNOW"], dailyQuestNow);
		for (int i = 0; i < save["DAILYCLEAR"].Count; i++) dailyQuestClear[i] = bool.Parse(save["DAILYCLEAR"][i]);
		dailyQuestDate = save["DAILYDATE"];
		saveData1 = TableMgr.StringToByteArray(save["SAVE1"]);
		saveData2 = TableMgr.StringToByteArray(save["SAVE2"]);
		NPCMgr.InfantryKilled = long.Parse(save["INFANTRY"]);
		NPCMgr.AircraftsDestroyed = long.Parse(save["AIRCRAFTS"]);
		NPCMgr.VehiclesDestroyed = long.Parse(save["VEHICLES"]);
		NPCMgr.BuildingsDestroyed = long.Parse(save["BUILDINGS"]);
	}
	static void ReadInts(JSONNode list, int[] into)
	{
		for (int i = 0; i < list.Count; i++) into[i] = int.Parse(list[i]);
	}
	#endregion
}
