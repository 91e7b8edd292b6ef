/*
 * Tracks the NPCs of a mission, loads that mission's objectives from TableMgr.mission, hands out
 * item drops to NPCs and decides when the mission ends. Load creates the per-object counters and
 * the three NPC lists. Init clears every objective and array. SetCheckResult then reads one
 * mission row, parses its bracketed target strings into the fixed arrays, assigns drops and
 * refreshes NPC icons. During play, CheckKill, CheckProtect and AddDScore advance the "Cur"
 * counters, and CheckResult compares them with the targets to send the game to landing. The
 * counters and arrays are shared fields on this one manager, so Init has to run before
 * SetCheckResult.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;


public class NPCMgr : ResourceManager<NPCMgr>
{
	#region BasicSystem
	/// <summary>
	/// One counter per entry of Objects, raised by AddCnt. It is created in Load, so it is null
	/// until Load has passed base.Load.
	/// </summary>
	[System.NonSerialized]
	public int[] cnt;
	
	/// <summary>
	/// NPC pools used by SetDropItem and SetMark. SetDropItem takes npc0 or npc1 depending on
	/// AirplaneCtl.isGroup(1), and always adds npc2.
	/// </summary>
	public List<NPCCtl> npc0;
	public List<NPCCtl> npc1;
	public List<NPCCtl> npc2;


	/// <summary>
	/// The kill and protect target arrays each hold up to 10 NPC table indexes and are paired by
	/// position with an HP array of percent thresholds. A threshold of 100 means the NPC must be
	/// dead. Unused slots hold -1 after Init.
	/// </summary>
	[System.NonSerialized]
	public int[] Kill_TgGroup1 = new int[10];
	[System.NonSerialized]
	public int[] Kill_TgGroup1HP = new int[10];
	[System.NonSerialized]
	public int[] Kill_TgGroup2 = new int[10];
	[System.NonSerialized]
	public int[] Kill_TgGroup2HP = new int[10];
	[System.NonSerialized]
	public int[] Kill_TgGroup3 = new int[10];
	[System.NonSerialized]
	public int[] Kill_TgGroup3HP = new int[10];

	[System.NonSerialized]
	public int[] Protect_TgGroup1 = new int[10];
	[System.NonSerialized]
	public int[] Protect_TgGroup1HP = new int[10];
	[System.NonSerialized]
	public int[] Protect_TgGroup2 = new int[10];
	[System.NonSerialized]
	public int[] Protect_TgGroup2HP = new int[10];
	[System.NonSerialized]
	public int[] Protect_TgGroup3 = new int[10];
	[System.NonSerialized]
	public int[] Protect_TgGroup3HP = new int[10];

	/// <summary>
	/// Three parallel arrays, one drop rule per slot: which ItemDropBox entry, how many NPCs
	/// receive it, and which NPC table index qualifies. Slots with -1 are skipped.
	/// </summary>
	[System.NonSerialized]
	public int[] DropItem_ItemIndex = new int[10];
	[System.NonSerialized]
	public int[] DropItem_Count = new int[10];
	[System.NonSerialized]
	public int[] DropItem_NPC = new int[10];

	/// <summary>
	/// Score gained since the last SetDropItem call, which sets it back to 0. AddDScore raises it
	/// together with the score objective's counter.
	/// </summary>
	[System.NonSerialized]
	public int DScore;

//==========================


	[System.NonSerialized]
	public bool Move_OnOff;
	[System.NonSerialized]
	public int Move_TotalPoint;
	[System.NonSerialized]
	public int Move_SucCondition;
	[System.NonSerialized]
	public int Move_SucConditionCur;

	[System.NonSerialized]
	public bool Kill_OnOff;		
	[System.NonSerialized]
	public int Kill_TotalTarget1;
	[System.NonSerialized]
	public int Kill_SucCondition1;	
	[System.NonSerialized]
	public int Kill_SucCondition1Cur;
	[System.NonSerialized]
	public int Kill_TotalTarget2;
	[System.NonSerialized]
	public int Kill_SucCondition2;
	[System.NonSerialized]
	public int Kill_SucCondition2Cur;
	[System.NonSerialized]
	public int Kill_TotalTarget3;
	[System.NonSerialized]
	public int Kill_SucCondition3;
	[System.NonSerialized]
	public int Kill_SucCondition3Cur;

	[System.NonSerialized]
	public bool Score_OnOff;
	[System.NonSerialized]
	public int Score_SucCondition;
	[System.NonSerialized]
	public int Score_SucConditionCur;

	[System.NonSerialized]
	public bool Protect_OnOff;
	[System.NonSerialized]
	public int Protect_TotalTarget1;
	[System.NonSerialized]
	public int Protect_SucCondition1;
	[System.NonSerialized]
	public int Protect_SucCondition1Cur;
	[System.NonSerialized]
	public int Protect_TotalTarget2;
	[System.NonSerialized]
	public int Protect_SucCondition2;
	[System.NonSerialized]
	public int Protect_SucCondition2Cur;
	[System.NonSerialized]
	public int Protect_TotalTarget3;
	[System.NonSerialized]
	public int Protect_SucCondition3;
	[System.NonSerialized]
	public int Protect_SucCondition3Cur;

	/// <summary>
	/// These static totals belong to the class, not to an instance, and Init does not reset them.
	/// </summary>
	[System.NonSerialized]
	public static long InfantryKilled;
	[System.NonSerialized]
	public static long AircraftsDestroyed;
	[System.NonSerialized]
	public static long VehiclesDestroyed;
	[System.NonSerialized]
	public static long BuildingsDestroyed;


	/// <summary>
	/// Digit buffer for ConvertString. It is a field, so its contents last between calls; each
	/// separator empties it.
	/// </summary>
	private string str;
	
//==========================
	
	protected override IEnumerator Load(bool loadAll = true)
	{
		// The base load must finish first, because cnt is sized from Objects.Length.
		yield return StartCoroutine( base.Load() );
		
		//initialize scripts data
		this.cnt = new int[Objects.Length];
	
		npc0 = new List<NPCCtl>();
		npc1 = new List<NPCCtl>();
		npc2 = new List<NPCCtl>();
		InitItemDropBox();
		
	}
	
	/// <summary>
	/// Turns each ItemDropBox row's bracketed string into its int array. The array is filled with
	/// -1 first, so slots the string does not reach stay -1.
	/// </summary>
	public void InitItemDropBox()
	{
		for (int i = 0; i < TableMgr.itemDropBox.Count; ++i)
		{
			InitIntArry(ref TableMgr.itemDropBox[i].ItemDropRate_Index);
			ConvertString(ref TableMgr.itemDropBox[i].ItemDropRate_Index ,  ref TableMgr.itemDropBox[i]._ItemDropRate_Index);
		}
	}

	/// <summary>
	/// Gives each drop rule's item to randomly chosen, distinct NPCs of the rule's table index. For
	/// example, NPC 12, count 2, item 5 with four NPCs of index 12 in the pool gives item 5 to two
	/// different ones.
	/// </summary>
	public void SetDropItem()
	{
		List<NPCCtl> _npc = npc0;
		List<NPCCtl> _npcidx = new List<NPCCtl>();
		DScore = 0;
		if ( TagMgr.AirplaneCtl.isGroup(1) )
		{
			// The list is copied, so adding npc2 below does not change npc0 or npc1.
			_npc = new List<NPCCtl>(npc0);
			if(Debug.isDebugBuild)Debug.Log("_npg " + _npc.Count);
		}
		else
		{
			_npc = new List<NPCCtl>(npc1);
			if(Debug.isDebugBuild)Debug.Log("_npg " + _npc.Count);
		}

		for (int i = 0; i < npc2.Count; ++i)
		{
			_npc.Add(npc2[i]);
		}
		if(Debug.isDebugBuild)Debug.Log("DropItem_NPC.Length: " + DropItem_NPC.Length);
		for (int i = 0; i < DropItem_NPC.Length; ++i)
		{
			if(Debug.isDebugBuild)Debug.Log("DropItem_NPC[j]: " + DropItem_NPC[i]);
			// A negative NPC index marks an unused drop slot.
			if ( 0 > DropItem_NPC[i])
				continue;


			// Collects every pooled NPC whose table index matches this rule.
			for (int j = 0; j < _npc.Count; ++j)
			{
				if (_npc[j].tableIndex == DropItem_NPC[i])
				{
					_npcidx.Add(_npc[j]);
					if(Debug.isDebugBuild)Debug.Log("+++++++++_npc[i]: " + _npc[j]);
				}
			}
			if(Debug.isDebugBuild)Debug.Log("DropItem_Count[j]: " + DropItem_Count[i]);
			for (int j = 0; j < DropItem_Count[i]; ++j)
			{
				if(Debug.isDebugBuild)Debug.Log("npcidx.Count: " + _npcidx.Count);
				if (_npcidx.Count <= 0)
					break;
				// Random.Range with ints excludes the upper bound, so idx is always a valid
				// position.
				int idx = UnityEngine.Random.Range(0, _npcidx.Count);
				if(Debug.isDebugBuild)
				{
					Debug.Log(_npcidx.Count-1);
					Debug.Log(idx);
					Debug.Log(" ItemDropBox 테이블 : " + DropItem_ItemIndex[i]);
					Debug.Log(" 아이템 넣어줄 NPC: " + _npcidx[idx].tableIndex);
					Debug.Log(" 아이템 넣어줄 NPC IDX: " + idx);
				}
				// With a negative item index this pass is skipped without removing the NPC. The
				// loop still uses up its count.
				if (0 > DropItem_ItemIndex[i])
					continue;
				_npcidx[idx].SetItemDropRate(DropItem_ItemIndex[i]);
				// Removing the chosen NPC keeps the same NPC from being picked twice for this
				// rule.
				_npcidx.RemoveAt(idx);
				if (_npcidx.Count <= 0)
					break;
			}
			_npcidx.Clear();

		}
	}

	/// <summary>
	/// Adds the score to the score objective's progress and to the DScore running total.
	/// </summary>
	public void AddDScore(int score)
	{
		Score_SucConditionCur +=score;
		DScore+=score;
	}

	/// <summary>
	/// Parses text such as "[3:5:7]" into iarr[0]=3, iarr[1]=5, iarr[2]=7. Only as many slots as
	/// there are values are written, so the rest keep whatever they held before, usually -1 from
	/// InitIntArry. The exact text "[]" leaves the array unchanged.
	/// </summary>
	private void ConvertString(ref int[] iarr , ref string s)
	{
		// The literal "[]" means an empty list.
		if("[]" != s)
		{
			char[] carry = s.ToCharArray();
			
			int cnt = 0;
			
			for(int i = 0; i < carry.Length; i++)
			{
				if(carry[i] == '[')
				{

				}
				else if(carry[i] == ':')
				{
					// Both ':' and ']' end a number. int.Parse throws if the buffered text is not
					// an integer.
					iarr[cnt] = int.Parse(str);
					cnt++;
					str = string.Empty;
				}
				else if(carry[i] == ']')
				{
					iarr[cnt] = int.Parse(str);
					cnt++;
					str = string.Empty;
				}
				else
				{
					str += carry[i];
				}
			}
		}
	}

	/// <summary>
	/// A threshold of 100 requires hp at or below 0. Any other value accepts hp at or below the
	/// amount Global.GetPercentToValue derives from the NPC's table HP and that threshold.
	/// </summary>
	bool CheckKillCnt(int ghp, NPCCtl npcCtl)
	{
		bool _isok = false;
		if (ghp == 100)
		{
			if (npcCtl.hp <= 0)
				_isok = true;
		}
		else if (npcCtl.hp <= Global.GetPercentToValue(TableMgr.npc[npcCtl.tableIndex].HP, ghp))
			_isok = true;
		return _isok;
	}

	/// <summary>
	/// Checks whether a damaged NPC counts toward a kill group. It returns true and raises that
	/// group's counter when it does. Each slot index is checked against group 1, then group 2, then
	/// group 3. Once a group's table index matches, the later groups at that same index are not
	/// tried, even if the HP test fails. The first success breaks the loop, so one call counts an
	/// NPC at most once.
	/// </summary>
	public bool CheckKill(NPCCtl npcCtl)
	{
		bool IsNPC = false;

		if(Debug.isDebugBuild)Debug.Log("+++++++++CheckKill: " + npcCtl.name);
		//첫번째 조건
		for (int i = 0; i < Kill_TgGroup1.Length; ++i)
		{
			// An HP failure in this branch stops the group 2 and group 3 checks at this index.
			if (Kill_TgGroup1[i] == npcCtl.tableIndex)
			{
				if (CheckKillCnt(Kill_TgGroup1HP[i], npcCtl))
				{
					IsNPC = true;
					++Kill_SucCondition1Cur;
					npcCtl.isCheckKill = true;
					if(Debug.isDebugBuild)Debug.Log("Kill_SucCondition1Cur: " + Kill_SucCondition1Cur);
					if(Debug.isDebugBuild)Debug.Log("Kill_SucCondition1: " + Kill_SucCondition1);
					break;
				}
				
			}	
			//두번째 조건
			else if (Kill_TgGroup2[i] == npcCtl.tableIndex)
			{
				if (CheckKillCnt(Kill_TgGroup2HP[i], npcCtl))
				{
					IsNPC = true;
					++Kill_SucCondition2Cur;
					npcCtl.isCheckKill = true;
					if(Debug.isDebugBuild)Debug.Log("Kill_SucCondition2Cur: " + Kill_SucCondition2Cur);
					if(Debug.isDebugBuild)Debug.Log("Kill_SucCondition2: " + Kill_SucCondition2);
					break;
				}
				
			}	
			//세번째 조건
			else if (Kill_TgGroup3[i] == npcCtl.tableIndex)
			{
				if (CheckKillCnt(Kill_TgGroup3HP[i], npcCtl))
				{
					IsNPC = true;
					++Kill_SucCondition3Cur;
					npcCtl.isCheckKill = true;
					if(Debug.isDebugBuild)Debug.Log("Kill_SucCondition3Cur: " + Kill_SucCondition3Cur);
					if(Debug.isDebugBuild)Debug.Log("Kill_SucCondition3: " + Kill_SucCondition3);
					break;
				}
			}	
			
		}
		return IsNPC;
	}

	/// <summary>
	/// The ghp argument is not used; only the NPC being in the MOVE_OK state counts.
	/// </summary>
	bool CheckProtectCnt(int ghp, NPCCtl npcCtl)
	{
		bool _isok = false;
		if (npcCtl.IsState(NPCCtl.STATE.MOVE_OK))
			_isok = true;
		return _isok;
	}

	/// <summary>
	/// Uses the same HP test as CheckKillCnt: 100 means dead, otherwise at or below the percentage
	/// value.
	/// </summary>
	bool CheckProtectDie(int ghp, NPCCtl npcCtl)
	{
		bool _isok = false;
		if (ghp == 100)
		{
			if (npcCtl.hp <= 0)
				_isok = true;
		}
		else if (npcCtl.hp <= Global.GetPercentToValue(TableMgr.npc[npcCtl.tableIndex].HP, ghp ))
			_isok = true;
		return _isok;
	}

	/// <summary>
	/// Has the same slot and group order as CheckKill. An NPC in MOVE_OK, or one that has dropped
	/// to its HP threshold, raises the same group counter and is flagged isCheckProtect. The caller
	/// cannot tell the two cases apart from the counter.
	/// </summary>
	public bool CheckProtect(NPCCtl npcCtl)
	{


		bool IsNPC = false;
		if(Debug.isDebugBuild)Debug.Log("-------------------CheckProtect: " + npcCtl.name);
		//첫번째 조건
		for (int i = 0; i < Protect_TgGroup1.Length; ++i)
		{
			if (Protect_TgGroup1[i] == npcCtl.tableIndex)
			{
				// The state check runs before the HP check. An NPC that meets both is counted
				// once.
				if (CheckProtectCnt(Protect_TgGroup1HP[i], npcCtl))
				{
					++Protect_SucCondition1Cur;
					npcCtl.isCheckProtect = true;
					IsNPC = true;
					if(Debug.isDebugBuild)Debug.Log("Protect_SucCondition1Cur: " + Protect_SucCondition1Cur);
					if(Debug.isDebugBuild)Debug.Log("Protect_SucCondition1: " + Protect_SucCondition1);
					break;
				}
				else if (CheckProtectDie(Protect_TgGroup1HP[i], npcCtl))
				{
					++Protect_SucCondition1Cur;
					npcCtl.isCheckProtect = true;
					IsNPC = true;
					if(Debug.isDebugBuild)Debug.Log("Protect_SucCondition1Cur: " + Protect_SucCondition1Cur);
					break;
				}
				
				
			}	
				//두번째 조건
			else if (Protect_TgGroup2[i] == npcCtl.tableIndex)
			{
				if (CheckProtectCnt(Protect_TgGroup2HP[i], npcCtl))
				{
					++Protect_SucCondition2Cur;
					npcCtl.isCheckProtect = true;
					IsNPC = true;
					if(Debug.isDebugBuild)Debug.Log("Protect_SucCondition2Cur: " + Protect_SucCondition2Cur);
					if(Debug.isDebugBuild)Debug.Log("Protect_SucCondition2: " + Protect_SucCondition2);
					break;
				}
				else if (CheckProtectDie(Protect_TgGroup2HP[i], npcCtl))
				{
					++Protect_SucCondition2Cur;
					npcCtl.isCheckProtect = true;
					IsNPC = true;
					if(Debug.isDebugBuild)Debug.Log("Protect_SucCondition2Cur: " + Protect_SucCondition2Cur);
					break;
				}
				
			}	
				//세번째 조건
			else if (Protect_TgGroup3[i] == npcCtl.tableIndex)
			{
				if (CheckProtectCnt(Protect_TgGroup3HP[i], npcCtl))
				{
					++Protect_SucCondition3Cur;
					npcCtl.isCheckProtect = true;
					IsNPC = true;
					if(Debug.isDebugBuild)Debug.Log("Protect_SucCondition3Cur: " + Protect_SucCondition3Cur);
					if(Debug.isDebugBuild)Debug.Log("Protect_SucCondition3: " + Protect_SucCondition3);
					break;
				}
				else if (CheckProtectDie(Protect_TgGroup3HP[i], npcCtl))
				{
					++Protect_SucCondition3Cur;
					npcCtl.isCheckProtect = true;
					IsNPC = true;
					if(Debug.isDebugBuild)Debug.Log("Protect_SucCondition3Cur: " + Protect_SucCondition3Cur);
					break;
				}
				
			}	
			
		}	
		return IsNPC;
	}

	/// <summary>
	/// Loads mission row idx into the objective fields, then assigns drops and icons. Init must run
	/// first, because parsing only overwrites the slots the strings contain, and the kill and
	/// protect "Cur" counters are not reset here.
	/// </summary>
	public void SetCheckResult(int idx)
	{	
		if(Debug.isDebugBuild)Debug.Log("MISSION IDX : " + idx);

		// This starts as true. CheckResult sets it to false only when a protect objective is
		// reached.
		Landing.isComplete = true;

		if (TableMgr.mission[idx].Move_OnOff.Equals((short)MissionState.ON))
		{
			Move_OnOff = true;
			Move_TotalPoint = TableMgr.mission[idx].Move_TotalPoint;
			Move_SucCondition = TableMgr.mission[idx].Move_SucCondition;
			Move_SucConditionCur = 0;
			if(Debug.isDebugBuild)Debug.Log("이동 미션 있다.");
		}
		if (TableMgr.mission[idx].Kill_OnOff.Equals((short)MissionState.ON))
		{		
			ConvertString(ref Kill_TgGroup1 , ref TableMgr.mission[idx].Kill_TgGroup1);
			ConvertString(ref Kill_TgGroup1HP , ref TableMgr.mission[idx].Kill_TgGroup1HP);
			// A group turns the kill objective on only if its first slot holds a target. A "[]"
			// string leaves -1 there after Init.
			if (Kill_TgGroup1[0] != -1)
				Kill_OnOff = true;
			Kill_SucCondition1 = TableMgr.mission[idx].Kill_SucCondition1;

			ConvertString(ref Kill_TgGroup2 , ref TableMgr.mission[idx].Kill_TgGroup2);
			ConvertString(ref Kill_TgGroup2HP , ref TableMgr.mission[idx].Kill_TgGroup2HP);
			if (Kill_TgGroup2[0] != -1)
				Kill_OnOff = true;
			Kill_SucCondition2 = TableMgr.mission[idx].Kill_SucCondition2;

			ConvertString(ref Kill_TgGroup3 , ref TableMgr.mission[idx].Kill_TgGroup3);
			ConvertString(ref Kill_TgGroup3HP , ref TableMgr.mission[idx].Kill_TgGroup3HP);
			if (Kill_TgGroup3[0] != -1)
				Kill_OnOff = true;
			Kill_SucCondition3 = TableMgr.mission[idx].Kill_SucCondition3;

			if(Debug.isDebugBuild)Debug.Log("킬 미션 있다.");
		}
		if (TableMgr.mission[idx].Score_OnOff.Equals((short)MissionState.ON))
		{
			Score_OnOff = true;
			Score_SucCondition = TableMgr.mission[idx].Score_SucCondition;
			// Score progress restarts only when the mission has a score objective.
			Score_SucConditionCur = 0;
			if(Debug.isDebugBuild)Debug.Log("점수 미션 있다.");
		}
		if (TableMgr.mission[idx].Protect_OnOff.Equals((short)MissionState.ON))
		{
			ConvertString(ref Protect_TgGroup1 , ref TableMgr.mission[idx].Protect_TgGroup1);
			ConvertString(ref Protect_TgGroup1HP , ref TableMgr.mission[idx].Protect_TgGroup1HP);
			if (Protect_TgGroup1[0] != -1)
				Protect_OnOff = true;
			Protect_SucCondition1 = TableMgr.mission[idx].Protect_SucCondition1;
			Protect_TotalTarget1 = TableMgr.mission[idx].Protect_TotalTarget1;

			ConvertString(ref Protect_TgGroup2 , ref TableMgr.mission[idx].Protect_TgGroup2);
			ConvertString(ref Protect_TgGroup2HP , ref TableMgr.mission[idx].Protect_TgGroup2HP);
			if (Protect_TgGroup2[0] != -1)
				Protect_OnOff = true;
			Protect_SucCondition2 = TableMgr.mission[idx].Protect_SucCondition2;
			Protect_TotalTarget2 = TableMgr.mission[idx].Protect_TotalTarget2;

			ConvertString(ref Protect_TgGroup3 , ref TableMgr.mission[idx].Protect_TgGroup3);
			ConvertString(ref Protect_TgGroup3HP , ref TableMgr.mission[idx].Protect_TgGroup3HP);
			if (Protect_TgGroup3[0] != -1)
				Protect_OnOff = true;
			Protect_SucCondition3 = TableMgr.mission[idx].Protect_SucCondition3;
			Protect_TotalTarget3 = TableMgr.mission[idx].Protect_TotalTarget3;

			if(Debug.isDebugBuild)
			{
				Debug.Log("보호 미션 있다.");

				for (int i = 0; i < Protect_TgGroup1.Length; ++i)
				{
					Debug.Log("Protect_TgGroup1: " + Protect_TgGroup1[i]);
					Debug.Log("Protect_TgGroup1HP: " + Protect_TgGroup1HP[i]);
				}
				for (int i = 0; i < Protect_TgGroup1.Length; ++i)
				{
					Debug.Log("Protect_TgGroup2: " + Protect_TgGroup2[i]);
					Debug.Log("Protect_TgGroup2HP: " + Protect_TgGroup2HP[i]);
				}

				for (int i = 0; i < Protect_TgGroup1.Length; ++i)
				{
					Debug.Log("Protect_TgGroup3: " + Protect_TgGroup3[i]);
					Debug.Log("Protect_TgGroup3HP: " + Protect_TgGroup3HP[i]);
				}
			}
		}

		// The drop rules are parsed whatever the objective flags are, because SetDropItem below
		// depends on them.
		ConvertString(ref DropItem_ItemIndex , ref TableMgr.mission[idx].DropItem_ItemIndex);
		ConvertString(ref DropItem_Count , ref TableMgr.mission[idx].DropItem_Count);
		ConvertString(ref DropItem_NPC , ref TableMgr.mission[idx].DropItem_NPC);

		if(Debug.isDebugBuild)
		for (int i = 0; i < DropItem_ItemIndex.Length; ++i)
		{
			Debug.Log("DropItem_ItemIndex: " + DropItem_ItemIndex[i]);
			Debug.Log("DropItem_Count: " + DropItem_Count[i]);
			Debug.Log("DropItem_NPC: " + DropItem_NPC[i]);
		}

		// Drops are assigned before SetMark, so each NPC's CheckIcon runs after its drop rate has
		// been set.
		SetDropItem();
		SetMark();
	}

	/// <summary>
	/// Calls CheckIcon on every NPC in all three pools.
	/// </summary>
	public void SetMark()
	{
		for (int i = 0; i < npc0.Count; ++i)
		{
			npc0[i].CheckIcon();
		}

		for (int i = 0; i < npc1.Count; ++i)
		{
			npc1[i].CheckIcon();
		}

		for (int i = 0; i < npc2.Count; ++i)
		{
			npc2[i].CheckIcon();
		}
	}
	
	/// <summary>
	/// Decides whether the mission ends. It does nothing while a result is already showing or the
	/// game is paused. An objective that is off counts as met. An active one that reaches its
	/// target is switched off, so it stays met on later calls.
	/// </summary>
	public void CheckResult()
	{
		if (TagMgr.GameUIMgr.isResult)
			return;
		else if (TagMgr.GameMgr.isPause)
			return;
		
		bool _ResultMove		= false;
		bool _ResultKill		= false;
		bool _ResultScore		= false;
		bool _ResultProtect		= false;
	
		//이동조건 체크
		if (Move_OnOff)
		{
			if (Move_SucCondition <= Move_SucConditionCur)
			{
				_ResultMove = true;
				Move_OnOff = false;
			}
		}
		else
			_ResultMove = true;

		//킬 조건 체크
		if (Kill_OnOff)
		{
			// All three kill groups must be met. Unused groups have a target of 0 after Init, so 0
			// <= Cur passes for them.
			if (Kill_SucCondition1 <= Kill_SucCondition1Cur && Kill_SucCondition2 <= Kill_SucCondition2Cur &&
				Kill_SucCondition3 <= Kill_SucCondition3Cur)
			{
				_ResultKill = true;
				Kill_OnOff = false;
			}
		}
		else
			_ResultKill = true;
		
		//점수 조건 체크
		if (Score_OnOff)
		{
			if (Score_SucCondition <= Score_SucConditionCur)
			{
				_ResultScore = true;
				Score_OnOff = false;
			}
		}
		else
			_ResultScore = true;
		
		//보호 조건 체크
		if (Protect_OnOff)
		{
			// A protect group counts only if its target is positive. Reaching any one such group
			// ends the mission right away with isComplete false, and the return skips
			// MissionUpdate.
			if ((0 < Protect_SucCondition1 && Protect_SucCondition1 <=Protect_SucCondition1Cur) ||
				(0 < Protect_SucCondition2 && Protect_SucCondition2 <=Protect_SucCondition2Cur) ||
				(0 < Protect_SucCondition3 && Protect_SucCondition3 <=Protect_SucCondition3Cur))
			{
				_ResultProtect = true;
				Landing.isComplete = false;
				TagMgr.GameUIMgr.isResult = true;
				TagMgr.GameUIMgr.InGame_GoLanding();
				return;
			}
		}
		else
			_ResultProtect = true;

		// MissionUpdate runs on every check that gets this far, before the end test.
		TagMgr.MissionClear.MissionUpdate();
		// The mission also ends when the player's aircraft hp reaches 0. Setting isResult makes
		// later calls return early.
		if ((_ResultMove && _ResultKill && _ResultScore && _ResultProtect)
		    || TagMgr.AirplaneCtl.hp <= 0)
		{
			TagMgr.GameUIMgr.isResult = true;
			TagMgr.GameUIMgr.InGame_GoLanding();
		}
	}

	/// <summary>
	/// Sets every element to -1, the value the other methods treat as "no entry".
	/// </summary>
	void InitIntArry(ref int[] arr)
	{

		for (int i = 0; i < arr.Length; i++)
		{
			arr[i] = -1;
		}
	}

	/// <summary>
	/// Puts the objective state back to empty before SetCheckResult: flags off, counts zero, arrays
	/// -1, and fresh NPC lists. Score_SucConditionCur and DScore are not reset here.
	/// </summary>
	public void Init()
	{
		for (int i = 0; i < Objects.Length; ++i)
			cnt[i] = 0;

		Move_OnOff	= false;
		Move_TotalPoint = 0;
		Move_SucCondition = 0;
		Move_SucConditionCur = 0;

		Kill_OnOff	= false;

		// Each target array and its HP array are reset together, because they are read by matching
		// position.
		InitIntArry(ref Kill_TgGroup1);
		InitIntArry(ref Kill_TgGroup1HP);
		Kill_TotalTarget1	= 0;
		Kill_SucCondition1	= 0;
		Kill_SucCondition1Cur = 0;

		InitIntArry(ref Kill_TgGroup2);
		InitIntArry(ref Kill_TgGroup2HP);
		Kill_TotalTarget2	= 0;
		Kill_SucCondition2	= 0;
		Kill_SucCondition2Cur = 0;

		InitIntArry(ref Kill_TgGroup3);
		InitIntArry(ref Kill_TgGroup3HP);
		Kill_TotalTarget3	= 0;
		Kill_SucCondition3	= 0;
		Kill_SucCondition3Cur = 0;

		Score_OnOff	= false;
		Score_SucCondition = 0;

		Protect_OnOff	= false;
	
		InitIntArry(ref Protect_TgGroup1);
		InitIntArry(ref Protect_TgGroup1HP);
		Protect_TotalTarget1 = 0;
		Protect_SucCondition1 = 0;
		Protect_SucCondition1Cur = 0;

		InitIntArry(ref Protect_TgGroup2);
		InitIntArry(ref Protect_TgGroup2HP);
		Protect_TotalTarget2 = 0;
		Protect_SucCondition2 = 0;
		Protect_SucCondition2Cur = 0;

		InitIntArry(ref Protect_TgGroup3);
		InitIntArry(ref Protect_TgGroup3HP);
		Protect_TotalTarget3 = 0;
		Protect_SucCondition3 = 0;
		Protect_SucCondition3Cur = 0;

		InitIntArry(ref DropItem_ItemIndex);
		InitIntArry(ref DropItem_Count);
		InitIntArry(ref DropItem_NPC);

		for (int i = 0; i < npc0.Count; ++i)
		{
			npc0.RemoveAt(i);
		}
		npc0 = null;


		for (int i = 0; i < npc1.Count; ++i)
		{
			npc1.RemoveAt(i);
		}
		npc1 = null;

		for (int i = 0; i < npc2.Count; ++i)
		{
			npc2.RemoveAt(i);
		}
		npc2 = null;

		// New empty lists replace the old ones, so later SetDropItem and SetMark calls see only
		// NPCs added after this point.
		npc0 = new List<NPCCtl>();
		npc1 = new List<NPCCtl>();
		npc2 = new List<NPCCtl>();
	}

	/// <summary>
	/// idx must be below Objects.Length, and Load must have created cnt.
	/// </summary>
	public void AddCnt(int idx)
	{
		cnt[idx]++;
	}
	
#endregion
}
