using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

//! 게임 테이블. Resources/Tables 의 CSV (첫 줄은 필드 이름) 를 읽고, 텍스트와 규칙을 제공.
public static class TableMgr
{
	#region Enum
	public enum eTEXT_UI
	{
		STORE = 5,
		PROFILE = 6,
		RANKING = 37,
		OK = 82,
		POPUP_BTN_CANCEL = 110,
		QUEST = 163,
		PURCHASE_GOLD = 300,
		PURCHASE_MONTHGOLD,
		PURCHASE_STARTERPACK,
		TECHLAB,
		MISSION,
		AIRCRAFT_LAB_MACHINE,
		AIRCRAFT_LAB_LOAD,
		AIRCRAFT_LAB_BOMB,
		AIRCRAFT_LAB_BOMB_LOAD,
		AIRCRAFT_LAB_RADIUS,
		AIRCRAFT_LAB_ROCKET,
		AIRCRAFT_LAB_ROCKET_LOAD,
		AIRCRAFT_LAB_FLAME,
		AIRCRAFT_LAB_AMOUNT,
		AIRCRAFT_LAB_UNLOCK,
		INFO_PRTYC,
		INFO_ROW,
		UPGRADE_INFO_4,
		PUT_UPGRADE,
		UPGRADE,
		MSG_UPGRADE_INFO_COMPLETE,
		UNLOCK,
		INITIALIZATION,
		MSG_INITIALIZATION_INFO,
		MSG_INITIALIZATION_INFO_COMPLETE,
		MSG_INITIALIZATION_RESULT,
		MSG_INIT_GOLD_INFO,
		MSG_INIT_MMONEY_INFO,
		MSG_REPAIR,
		MSG_REPAIR_COMPLETE,
		MSG_REPAIR_FAIL,
	}

	public enum eRESEARCH_TYPE
	{
		HP = 0,
		SPEED,
		BULLET_LOAD,
		BULLET_POWER,
		BOMB_LOAD,
		BOMB_POWER,
		BOMB_RADIUS,
		ROCKET_LOAD,
		ROCKET_POWER,
		ROCKET_RADIUS,
		FIRE_LOAD,
		FIRE_POWER,
		FIRE_RATE,
		FIRE_RELOAD,
		COUNT,
	}

	public enum eDAILY_QUEST_KIND { ACHIEVEMENT = 2 }

	public enum eQUEST_TYPE_DAILY { BULLET = 19, BOMBLOAD = 20, ROCKETRESEARCH = 21, FIRE = 22, INIT = 24, REPAIR = 25 }

	public enum eEFFECTTABLE_IDX
	{
		EFFECT_COLLISION_AIRPLANE = 0,
		EFFECT_HP40 = 1,
		EFFECT_HP20 = 2,
		EFFECT_BURNING_PLANE_FALL = 3,
		EFFECT_TARGET_INDICATOR = 4,	// BulletMgr 의 폭탄
		EFFECT_INVISIBLE = 5,
	}

	public enum eETCOBJTABLE_IDX { BOMB_TARGET_EFFIB = 0 }

	//! SupersonicManager.ShowRewardedVideo 의 보상 종류
	public static class RewardType
	{
		public const int ChooseReward = 1;
	}
	#endregion

	#region Row
	//! 언어별 열 (예: Japanese, MissTitle_Japanese) 을 가진 행
	public class TextRow
	{
		public Dictionary<string, string> texts = new Dictionary<string, string>();
	}

	public class FighterRow
	{
		public string Model, GunModel, BomModel, RocketModel, FireModel;
		public int Group, Grade, HP, MaxHp, TopSpeedUI;
		public float TopSpeed, MaxTopSpeed, TurnRate, RateOfFire, BulletReloadTime, RocketCoolTime, BombCoolTime, FlechCoolTime, FireReloadTime, MaxFireReloadTime, RocketRange;
		public int BulletLoad, MaxBulletLoad, BulletDPower, MaxBulletDPower;
		public int RocketLoad, MaxRocketLoad, RocketDPower, MaxRocketDPower, RocketDRadius, MaxRocketDRadius;
		public int BombLoad, MaxBombLoad, BombDPower, MaxBombDPower, BombDRadius, MaxBombDRadius;
		public int FireLoad, MaxFireLoad, FireDPower, MaxFireDPower, FireRateOfFire, MaxFireRateOfFire;
		public int FlechetteLoad, GunBulletEffect, FireBulletEffect, RoketBulletEffect, RoketHitEffect, FireFireEffect, GunFireSound, FireFireSound;
		public int Avoidability, BulletCost, FireCost, RocketCost, BombCost;
		public int BulletAccuracy, BombAccuracy, RocketAccuracy, FireAccuracy;
		public int UnlockPriceType, UnlockPriceValue, MaxResearch;
	}

	public class NpcRow
	{
		public int HP, Group, DScore, Weapon1, Weapon2, W1DPower, W1DRadius, W2DPower, W2DRadius;
		public short Class, Location;
		public float MoveSpeed, W1Range, W2Range, W1CoolTime, W2CoolTime, SplashRadius, SplashTime;
		public int DieEffect, DieSound, AfterEffect, SplashDamage;
	}

	public class MissionRow
	{
		public short Move_OnOff, Kill_OnOff, Score_OnOff, Protect_OnOff;
		public int Move_TotalPoint, Move_SucCondition, Score_SucCondition;
		public string Kill_TgGroup1, Kill_TgGroup1HP, Kill_TgGroup2, Kill_TgGroup2HP, Kill_TgGroup3, Kill_TgGroup3HP;
		public int Kill_SucCondition1, Kill_SucCondition2, Kill_SucCondition3;
		public string Protect_TgGroup1, Protect_TgGroup1HP, Protect_TgGroup2, Protect_TgGroup2HP, Protect_TgGroup3, Protect_TgGroup3HP;
		public int Protect_SucCondition1, Protect_SucCondition2, Protect_SucCondition3;
		public int Protect_TotalTarget1, Protect_TotalTarget2, Protect_TotalTarget3;
		public string DropItem_ItemIndex, DropItem_Count, DropItem_NPC;
		public float LimitedTime;
		public int Mission_Text, ClearRewardStar1, ClearRewardM1, ClearRewardG1, FailPenaltyStar1, AccessFee_M, EpisodeNo, DifficultyLevel;
		public short Reward_Gacha;
		public string Mission_MiniTerrain;
		public int[] Items;
		public int Terrain, SkyBox, Spot;	// 미션의 지형, 하늘, 스폰 지점
	}

	public class MissionTextRow : TextRow
	{
		public string MissOrder_Korean;
	}

	public class ItemConsumableRow : TextRow
	{
		public int PriceGold, PriceM, ItemType, EffectIndex, RecoveryRate, Gold, Mmoney, BP;
		public float ServiceTime;
	}

	public class DailyQuestInfoRow
	{
		public int Kind, QuestType, QuestText, QuestValue, RewardType0, RewardValue0, RewardType1, RewardValue1;
	}

	public class QuestInfoRow
	{
		public int QuestText, QuestLV;
		public int[] QuestMax, RewardType, RewardValue;	// 레벨별 목표, 보상
	}

	public class PackageInfoRow
	{
		public int packageText, packageInfo, probability;
		public string fixedPrice, discountedPrice;
		public int[] itemType, itemProduct, itemValue;
	}

	public class ShopFighterRow
	{
		public int FighterIndex, Group, Price_Gold, Price_M;
	}

	public class ItemInfoRow : TextRow
	{
		public int ItemType;
		public string imageName;
	}

	public class ResearchInstituteInfoRow
	{
		public int PriceType1, PriceType2, UPType, UPValue;
		public int Price1, Price2;	// 연구 1회당 가격
	}

	public class ResearchType
	{
		public int Index, TabType;
	}

	public class ResearchTabRow
	{
		public string IconName;
	}

	public class MissionRewardInfoRow
	{
		public int retry_consume_type, retry_consume_value;
		public int[] reward_types;
		public string[] reward_vaules;
	}

	public class MissionRewardGroupRow
	{
		public int[] Rewards;
	}

	public class ShopExchangeRow
	{
		public int ItemIndex, Price_Gold;
	}

	public class ShopBattleZoneRow
	{
		public int ItemIndex;
	}

	public class NpcWeaponRow
	{
		public int Index, AttackDirection, BulletEffect, FireSound, FireEffectLink;
	}

	public class TextMessageRow : TextRow
	{
		public int RType;
	}

	public class ItemDropBoxRow
	{
		public int[] ItemDropRate_Index = new int[10];
		public string _ItemDropRate_Index;
	}

	public class ItemDropRateRow
	{
		public int Item, Rate;
	}

	public class InitializationInfoRow
	{
		public int InitPriceType, Price, PricePerResearch, DownMin, DownMax;
		public float Probability, ProbabilityPerResearch;
	}

	public class RepairInfoRow
	{
		public int RepairPriceType, Price, PricePerResearch, UpMin, UpMax;
		public float Probability;
	}

	public class EpisodeRow
	{
		public int EpiSodeNo;
	}
	#endregion

	#region Table
	public static List<FighterRow> fighter;
	public static List<NpcRow> npc;
	public static List<MissionRow> mission;
	public static List<MissionTextRow> mission_text;
	public static List<ItemConsumableRow> item_consumable;
	public static List<List<DailyQuestInfoRow>> dailyQuest_InfoList;
	public static List<QuestInfoRow> quest_Info;
	public static List<PackageInfoRow> package_Info;
	public static List<ShopFighterRow> shop_fighter;
	public static List<ShopFighterRow> shop_fighter_a;
	public static List<ShopFighterRow> shop_fighter_c;
	public static List<ItemInfoRow> item_info;
	public static List<ResearchInstituteInfoRow> researchInstitute_Info;
	public static List<ResearchType> researchType;
	public static List<ResearchTabRow> researchTab;
	public static List<MissionRewardInfoRow> missionReward_Info;
	public static List<List<int>> missionRewardGroup;
	public static List<ShopExchangeRow> shop_exchange;
	public static List<ShopBattleZoneRow> shop_battleZone;
	public static List<NpcWeaponRow> npcWeapon;
	public static List<TextMessageRow> text_message;
	public static List<TextRow> text_ui;
	public static List<TextRow> text_quest;
	public static List<ItemDropBoxRow> itemDropBox;
	public static List<ItemDropRateRow> itemDropRate;
	public static List<InitializationInfoRow> initialization_info;
	public static List<RepairInfoRow> repair_Info;
	public static List<EpisodeRow> episode;

	public static bool LastMissionSuccess;
	public static int LastSelMission = -1;
	public static int PackageMonth;
	public static int PackageDay;
	public static byte[] saveData;		//! 불러올 암호화된 저장 데이터 (null 이면 기기의 파일)
	#endregion

	#region Load
	//! CSV 한 파일을 행 목록으로. 배열 열은 '|' 로 구분.
	static List<T> Load<T>(string name) where T : new()
	{
		TextAsset asset = Resources.Load("Tables/" + name) as TextAsset;
		List<T> rows = new List<T>();
		string[] lines = asset.text.Split('\n');
		string[] header = SplitCsv(lines[0].TrimEnd('\r'));
		FieldInfo[] fields = new FieldInfo[header.Length];
		for (int c = 0; c < header.Length; c++)
		{
			fields[c] = typeof(T).GetField(header[c]);
		}

		for (int i = 1; i < lines.Length; i++)
		{
			string line = lines[i].TrimEnd('\r');
			if (line.Length == 0) continue;

			string[] cells = SplitCsv(line);
			T row = new T();
			TextRow textRow = row as TextRow;
			for (int c = 0; c < header.Length && c < cells.Length; c++)
			{
				if (fields[c] != null) fields[c].SetValue(row, Parse(cells[c], fields[c].FieldType));
				if (textRow != null) textRow.texts[header[c]] = cells[c].Replace("\\n", "\n");
			}
			rows.Add(row);
		}
		return rows;
	}

	static string[] SplitCsv(string line)
	{
		List<string> cells = new List<string>();
		StringBuilder cell = new StringBuilder();
		bool quoted = false;
		for (int i = 0; i < line.Length; i++)
		{
			char ch = line[i];
			if (quoted)
			{
				if (ch == '"' && i + 1 < line.Length && line[i + 1] == '"') { cell.Append('"'); i++; }
				else if (ch == '"') quoted = false;
				else cell.Append(ch);
			}
			else if (ch == '"') quoted = true;
			else if (ch == ',') { cells.Add(cell.ToString()); cell.Length = 0; }
			else cell.Append(ch);
		}
		cells.Add(cell.ToString());
		return cells.ToArray();
	}

	static object Parse(string s, Type type)
	{
		if (type == typeof(string)) return s;
		if (type.IsArray)
		{
			string[] parts = s.Length == 0 ? new string[0] : s.Split('|');
			Type element = type.GetElementType();
			Array array = Array.CreateInstance(element, parts.Length);
			for (int i = 0; i < parts.Length; i++) array.SetValue(Parse(parts[i], element), i);
			return array;
		}
		return Convert.ChangeType(s, type, System.Globalization.CultureInfo.InvariantCulture);
	}

	//! 메시지 텍스트 (팝업)
	public static void LoadTexMessage(bool b)
	{
		text_message = Load<TextMessageRow>("text_message");
	}

	//! 텍스트 테이블을 읽고, 새 유저의 데이터로
	public static void SetDefault()
	{
		LoadTexMessage(true);
		text_ui = Load<TextRow>("text_ui");
		text_quest = Load<TextRow>("text_quest");
		mission_text = Load<MissionTextRow>("mission_text");
		Constant.Instance.SetNewUser();
	}

	//! 테이블은 한 번 읽는다 (NPCMgr 가 itemDropBox 를 변환해 둔다). 날이 바뀌었으면 일일 퀘스트를 새로.
	public static void LoadAll()
	{
		if (fighter == null)
		{
			LoadTables();
		}
		Constant.Instance.CheckDailyQuest();
	}

	static void LoadTables()
	{
		fighter = Load<FighterRow>("fighter");
		npc = Load<NpcRow>("npc");
		mission = Load<MissionRow>("mission");
		item_consumable = Load<ItemConsumableRow>("item_consumable");
		quest_Info = Load<QuestInfoRow>("quest_Info");
		package_Info = Load<PackageInfoRow>("package_Info");
		shop_fighter = Load<ShopFighterRow>("shop_fighter");
		item_info = Load<ItemInfoRow>("item_info");
		researchInstitute_Info = Load<ResearchInstituteInfoRow>("researchInstitute_Info");
		researchType = Load<ResearchType>("researchType");
		researchTab = Load<ResearchTabRow>("researchTab");
		missionReward_Info = Load<MissionRewardInfoRow>("missionReward_Info");
		shop_exchange = Load<ShopExchangeRow>("shop_exchange");
		shop_battleZone = Load<ShopBattleZoneRow>("shop_battleZone");
		npcWeapon = Load<NpcWeaponRow>("npcWeapon");
		itemDropBox = Load<ItemDropBoxRow>("itemDropBox");
		itemDropRate = Load<ItemDropRateRow>("itemDropRate");
		initialization_info = Load<InitializationInfoRow>("initialization_info");
		repair_Info = Load<RepairInfoRow>("repair_Info");
		episode = Load<EpisodeRow>("episode");

		shop_fighter_a = shop_fighter.FindAll(row => row.Group == 1);
		shop_fighter_c = shop_fighter.FindAll(row => row.Group == 2);

		missionRewardGroup = new List<List<int>>();
		foreach (MissionRewardGroupRow row in Load<MissionRewardGroupRow>("missionRewardGroup"))
		{
			missionRewardGroup.Add(new List<int>(row.Rewards));
		}

		dailyQuest_InfoList = new List<List<DailyQuestInfoRow>>();
		foreach (DailyQuestInfoRow row in Load<DailyQuestInfoRow>("dailyQuest_Info"))
		{
			while (dailyQuest_InfoList.Count <= row.Kind) dailyQuest_InfoList.Add(new List<DailyQuestInfoRow>());
			dailyQuest_InfoList[row.Kind].Add(row);
		}
	}
	#endregion

	#region Text
	//! 현재 언어의 텍스트. column 은 열 이름의 앞부분 (예: "MissTitle_")
	static string GetText<T>(List<T> table, int idx, string column) where T : TextRow
	{
		string text;
		if (table == null || idx < 0 || idx >= table.Count) return string.Empty;
		return table[idx].texts.TryGetValue(column + PrefsMgr._Language, out text) ? text : string.Empty;
	}

	public static string Text_UIGetText(UILabel label, int idx) { return GetText(text_ui, idx, string.Empty); }
	public static string Text_MessageGetText(int idx) { return GetText(text_message, idx, string.Empty); }
	public static string Text_QuestTitleGetText(UILabel label, int idx) { return GetText(text_quest, idx, "Title_"); }
	public static string Text_QuestOrderGetText(UILabel label, int idx) { return GetText(text_quest, idx, "Order_"); }
	public static string MissionText_MissTitle(UILabel label, int idx) { return GetText(mission_text, idx, "MissTitle_"); }
	public static string MissionText_MissOrder(UILabel label, int idx) { return GetText(mission_text, idx, "MissOrder_"); }
	public static string MissionText_MissStory(UILabel label, int idx) { return GetText(mission_text, idx, "MissStory_"); }
	public static string MissionText_MissClear1(int idx) { return GetText(mission_text, idx, "MissClear1_"); }
	public static string MissionText_MissClear2(int idx) { return GetText(mission_text, idx, "MissClear2_"); }
	public static string MissionText_MissClear3(int idx) { return GetText(mission_text, idx, "MissClear3_"); }
	public static string Item_Consumable_Name(int idx) { return GetText(item_consumable, idx, "Name_"); }
	public static string Item_Consumable_Desc(int idx) { return GetText(item_consumable, idx, "Desc_"); }
	public static string Item_Info_Name(UILabel label, int idx) { return GetText(item_info, idx, "Name_"); }
	#endregion

	#region Research
	//! 연구로 올라간 수치 (연구 횟수 x 1회 증가량)
	public static int GetResearchInstituteData(int fighterIdx, eRESEARCH_TYPE type)
	{
		return GetResearchInstituteCount(fighterIdx, type) * researchInstitute_Info[(int)type].UPValue;
	}

	public static int GetResearchInstituteCount(int fighterIdx, eRESEARCH_TYPE type)
	{
		return Constant.Instance.data[fighterIdx * (int)eRESEARCH_TYPE.COUNT + (int)type];
	}

	//! 다음 연구의 가격 [PriceType1 의 양, PriceType2 의 양]
	public static int[] GetResearchInstitutePrice(int fighterIdx, eRESEARCH_TYPE type, int idx)
	{
		int next = GetResearchInstituteCount(fighterIdx, type) + 1;
		return new int[] { researchInstitute_Info[idx].Price1 * next, researchInstitute_Info[idx].Price2 * next };
	}

	//! 연구가 반영된 기체 수치
	public static float GetAirplaneData(int fighterIdx, eRESEARCH_TYPE type)
	{
		FighterRow f = fighter[fighterIdx];
		int up = GetResearchInstituteData(fighterIdx, type);
		switch (type)
		{
			case eRESEARCH_TYPE.HP: return f.HP + up;
			case eRESEARCH_TYPE.SPEED: return f.TopSpeed + up;
			case eRESEARCH_TYPE.BULLET_LOAD: return f.BulletLoad + up;
			case eRESEARCH_TYPE.BULLET_POWER: return f.BulletDPower + up;
			case eRESEARCH_TYPE.BOMB_LOAD: return f.BombLoad + up;
			case eRESEARCH_TYPE.BOMB_POWER: return f.BombDPower + up;
			case eRESEARCH_TYPE.BOMB_RADIUS: return f.BombDRadius + up;
			case eRESEARCH_TYPE.ROCKET_LOAD: return f.RocketLoad + up;
			case eRESEARCH_TYPE.ROCKET_POWER: return f.RocketDPower + up;
			case eRESEARCH_TYPE.ROCKET_RADIUS: return f.RocketDRadius + up;
			case eRESEARCH_TYPE.FIRE_LOAD: return f.FireLoad + up;
			case eRESEARCH_TYPE.FIRE_POWER: return f.FireDPower + up;
			case eRESEARCH_TYPE.FIRE_RATE: return f.FireRateOfFire + up;
			default: return f.FireReloadTime - up / 10f;
		}
	}

	//! 초기화 성공 (최대 연구 수가 줄지 않을) 확률 %
	public static float GetInitializationProbability(int idx, int researchCnt)
	{
		return Mathf.Clamp(initialization_info[idx].Probability - initialization_info[idx].ProbabilityPerResearch * researchCnt, 0f, 100f);
	}

	public static int GetInitializationPrice(int idx, int researchCnt)
	{
		return initialization_info[idx].Price + initialization_info[idx].PricePerResearch * researchCnt;
	}

	//! 초기화 실패시 줄어드는 최대 연구 수의 범위 [min, max]
	public static void GetInitializationDownValue(int idx, int researchCnt, out int[] values)
	{
		values = new int[] { initialization_info[idx].DownMin, initialization_info[idx].DownMax };
	}

	public static int GetRepiarPrice(int idx, int researchCnt)
	{
		return repair_Info[idx].Price + repair_Info[idx].PricePerResearch * researchCnt;
	}

	public static float GetRepiarProbability(int idx)
	{
		return repair_Info[idx].Probability;
	}

	//! 수리 성공시 늘어나는 최대 연구 수의 범위 [min, max]
	public static void GetRepiarUpValue(int idx, out int[] values)
	{
		values = new int[] { repair_Info[idx].UpMin, repair_Info[idx].UpMax };
	}
	#endregion

	#region Quest
	static int QuestLevel(int questIdx)
	{
		return Math.Min(Constant.Instance.questLV[questIdx], quest_Info[questIdx].QuestMax.Length - 1);
	}

	//! 표시할 퀘스트 레벨 (1부터)
	public static int GetQuestLV(int questIdx) { return QuestLevel(questIdx) + 1; }
	public static int GetQuestMax(int questIdx) { return quest_Info[questIdx].QuestMax[QuestLevel(questIdx)]; }
	public static int GetRewardType(int questIdx) { return quest_Info[questIdx].RewardType[QuestLevel(questIdx)]; }
	public static int GetRewardValue(int questIdx) { return quest_Info[questIdx].RewardValue[QuestLevel(questIdx)]; }

	//! 가진 기체 수
	public static int GetAirplaneCnt()
	{
		int cnt = 0;
		foreach (char c in Constant.Instance.userAirplaneIdx)
		{
			if (c != 'X') cnt++;
		}
		return cnt;
	}
	#endregion

	#region Mission
	//! 결과를 저장: 클리어한 미션은 2, 다음 미션과 다음 난이도의 같은 미션은 열림 (1)
	/// saveData 배치: 20 + 36 x 에피소드 + 12 x 난이도 + 미션
	public static void SaveCheckResult(bool isComplete)
	{
		if (isComplete && LastSelMission >= 0)
		{
			byte[] save = Constant.Instance.userGroup == 1 ? Constant.Instance.saveData1 : Constant.Instance.saveData2;
			int cur = 20 + 36 * LastSelMission + 12 * DifficultyBtn.DifficultyLevel + MissionInfoCtl.mSelectIdx;
			save[cur] = 2;

			if (MissionInfoCtl.mSelectIdx + 1 < 12 && EpisodeCtl.missionIdx[MissionInfoCtl.mSelectIdx + 1] > -1 && save[cur + 1] == 0)
			{
				save[cur + 1] = 1;
			}
			if (DifficultyBtn.DifficultyLevel < 2 && save[cur + 12] == 0)
			{
				save[cur + 12] = 1;
			}
		}
		SaveForEncrypt(true);
	}

	//! "[a:b:c]" 를 숫자 배열로 (NPCMgr 과 같은 형식)
	public static void ConvertString(ref int[] iarr, ref string s)
	{
		if ("[]" == s)
		{
			return;
		}

		string[] parts = s.Trim('[', ']').Split(':');
		for (int i = 0; i < parts.Length; i++)
		{
			iarr[i] = int.Parse(parts[i]);
		}
	}
	#endregion

	#region Time
	//! 지금의 유닉스 시간 (초)
	public static uint GetTimestamp()
	{
		return (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
	}

	//! 남은 시간 mm:ss
	public static string GetTime(float seconds)
	{
		int s = (int)seconds;
		return string.Format("{0:00}:{1:00}", s / 60, s % 60);
	}
	#endregion

	#region Save
	static readonly byte[] SaveKey = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes("AceOfSky.SaveData"));

	static string SavePath { get { return Path.Combine(Application.persistentDataPath, "save.dat"); } }

	//! 서버는 바이트 배열을 16진수 텍스트로 보관
	public static string ByteArrayToString(byte[] ba)
	{
		StringBuilder hex = new StringBuilder(ba.Length * 2);
		foreach (byte b in ba) hex.AppendFormat("{0:x2}", b);
		return hex.ToString();
	}

	public static byte[] StringToByteArray(string hex)
	{
		byte[] bytes = new byte[hex.Length / 2];
		for (int i = 0; i < bytes.Length; i++) bytes[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
		return bytes;
	}

	//! 유저 데이터를 암호화해 기기에 저장하고, 서버와 맞춘다
	public static void SaveForEncrypt(bool b)
	{
		using (Aes aes = Aes.Create())
		{
			aes.Key = SaveKey;
			aes.GenerateIV();
			byte[] plain = Encoding.UTF8.GetBytes(Constant.Instance.ToSaveText());
			byte[] cipher = aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length);
			byte[] file = new byte[aes.IV.Length + cipher.Length];
			aes.IV.CopyTo(file, 0);
			cipher.CopyTo(file, aes.IV.Length);
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllBytes(SavePath, file);
		}

		if (TagMgr.NetworkMgr != null)
		{
			TagMgr.NetworkMgr.UpdateUser(null, null);
		}
	}

	//! saveData (없으면 기기의 파일) 를 복호화해 유저 데이터로
	public static void LoadForDecrypt(bool b)
	{
		byte[] file = saveData;
		saveData = null;
		if (file == null)
		{
			if (!File.Exists(SavePath)) return;
			file = File.ReadAllBytes(SavePath);
		}

		using (Aes aes = Aes.Create())
		{
			aes.Key = SaveKey;
			byte[] iv = new byte[aes.BlockSize / 8];
			Array.Copy(file, iv, iv.Length);
			aes.IV = iv;
			byte[] plain = aes.CreateDecryptor().TransformFinalBlock(file, iv.Length, file.Length - iv.Length);
			Constant.Instance.FromSaveText(Encoding.UTF8.GetString(plain));
		}
	}

	public static void DeleteLocalSave()
	{
		File.Delete(SavePath);
	}
	#endregion
}
