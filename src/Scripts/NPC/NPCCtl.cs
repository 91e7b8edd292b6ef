/*
    NPC_CLASS_0 보병(일반)
    NPC_CLASS_1 보병(수류탄)
    NPC_CLASS_2 보병(미사일)
    NPC_CLASS_3 전차(일반)
    NPC_CLASS_4 전차(중)
    NPC_CLASS_5 전차(대)
    NPC_CLASS_6 차량(일반)
    NPC_CLASS_7 차량(APC)
    NPC_CLASS_8 차량(MLRS)
    NPC_CLASS_9 전차병(기관총)
    NPC_CLASS_10 비행기(전투기)
    NPC_CLASS_11 비행기(폭격)
    NPC_CLASS_12 비행기(공격헬기)
    NPC_CLASS_13 비행기(수송헬기)
    NPC_CLASS_14 구조물(기관총, 벙커, 방공포)
    NPC_CLASS_15 구조물(이동벙커, 자주포)
    NPC_CLASS_16 구조물(고정벙커, 대공포, 대전차포)
*/

using UnityEngine;

/// <summary>
/// Drives one table-driven NPC unit. Its row in TableMgr.npc supplies HP, group, class, weapons,
/// ranges and effects. Start checks that row, sets up physics, layer and icon, and registers the
/// unit with NPCMgr and the map. Each LateUpdate, unless the game is paused or the unit is dead, it
/// counts down pending splash damage, places the HP bar, looks for targets through WRange, and runs
/// one step of the STATE machine. That step moves the unit along MovePosition waypoints and fires
/// through Attack and CreateBullet, with a cooldown per weapon. Hits arrive through the trigger and
/// collision callbacks and go to CheckHP, which either shows a hit effect or runs the death
/// sequence. The static trainHead is shared by all instances.
/// </summary>
public class NPCCtl : MonoBehaviour {

	/// <summary>
	/// Muzzle transforms passed by ref into Attack and CreateBullet. The bullet spawns at this
	/// position and the fire effect is parented to it. Any weapon whose table row has a bullet
	/// effect needs its transform assigned, because CreateBullet reads t.position first.
	/// </summary>
	public Transform weapon1;
	public Transform weapon2;
	/// <summary>
	/// Anchor for hit, death and after effects; when it is null, those effects use
	/// transform.position instead. Other NPCs also aim at this point in UNIT_G_VS_G_STOP, so any
	/// unit that can become an npcTarget needs it assigned.
	/// </summary>
	public Transform effect1;
	public Material mat1;
	/// <summary>
	/// Material swapped onto every child renderer by SetItemDropRate.
	/// </summary>
	public Material mat2;

	/// <summary>
	/// Seconds left before each weapon may fire. They count down by Time.deltaTime only in
	/// attacking states, and Attack fires once they go below zero. Because they start at 0, the
	/// first attacking frame already fires (0 - deltaTime &lt; 0). After a shot the counter is
	/// reset to the table cooldown, so a cooldown of 2.0 gives about one shot every two seconds.
	/// </summary>
	private float W1CoolTime = 0.0f;
	private float W2CoolTime = 0.0f;

	/// <summary>
	/// Current waypoint in a MovePosition chain followed through .next. When it is null, the
	/// movement states leave the unit standing still, and SetStatePre restores the previous state
	/// instead of choosing MOVE.
	/// </summary>
	[System.NonSerialized]
	public MovePosition nextMovePos;
	/// <summary>
	/// Enemy NPC being attacked. LateUpdate clears it once its hp is below 1, and it is also
	/// cleared whenever a waypoint is reached, so WRange can pick a fresh target.
	/// </summary>
	[System.NonSerialized]
	public NPCCtl npcTarget;
	/// <summary>
	/// Player target. WRange only ever assigns TagMgr.AirplaneCtl here, and the movement states
	/// clear it at the end of a route.
	/// </summary>
	[System.NonSerialized]
	public AirplaneCtl airplaneTarget;
	/// <summary>
	/// When true, CheckHP skips the NPCMgr kill check for this unit.
	/// </summary>
	[System.NonSerialized]
	public bool isCheckKill    = false;
	/// <summary>
	/// When true, the NPCMgr protect check is skipped. The route-end branches set it before calling
	/// CheckProtect, so reaching the final waypoint triggers that check at most once.
	/// </summary>
	[System.NonSerialized]
	public bool isCheckProtect = false;

	/// <summary>
	/// Cached Rigidbody. Start adds a kinematic, gravity-free one when the object has none. Death
	/// may destroy it, or for splash units make it non-kinematic and destroy it after 0.2 s.
	/// </summary>
	private Rigidbody r;
	/// <summary>
	/// Shared by every NPC. SetState(MOVE) assigns it for table indices 85, 90 and 221–226. Units
	/// with indices 86–89 and 91–94 only advance in MOVE while this head exists and is itself in
	/// MOVE.
	/// </summary>
	public static NPCCtl trainHead   = null;

	/// <summary>
	/// Row in TableMgr.npc. It must be set before Start, which removes this component when the
	/// index is out of range. Almost every method indexes the table with it.
	/// </summary>
	public int tableIndex = -1;
	/// <summary>
	/// Overwritten by the table HP in Start. CheckHP subtracts from it and runs the death sequence
	/// when it reaches 0 or below.
	/// </summary>
	public int hp         = 100;

	/// <summary>
	/// SetState moves the old state into statePre before switching, and SetStatePre can restore it.
	/// </summary>
	private STATE state = STATE.IDLE;
	private STATE statePre = STATE.IDLE;
	private Animator animator = null;
	/// <summary>
	/// Full Animator state paths passed to Animator.Play. Live states play them only on humanoid
	/// animators, but death plays the die clip on any animator after enabling it.
	/// </summary>
	public static string ANI_ATTACK = "Base Layer.att";
	public static string ANI_DIE = "Base Layer.die";
	public static string ANI_IDLE = "Base Layer.idle";
	public static string ANI_WALK = "Base Layer.walk";

	/// <summary>
	/// Visibility driver owned outside this class. LateUpdate copies its active state to the HP
	/// bar, and the death sequence destroys it.
	/// </summary>
	[System.NonSerialized]
	public GameObject mark = null;
	/// <summary>
	/// Created once, lazily, in LateUpdate. Destroyed on death.
	/// </summary>
	[System.NonSerialized]
	public GameObject hpbar    = null;
	/// <summary>
	/// Component of hpbar that LateUpdate feeds the current and maximum HP.
	/// </summary>
	[System.NonSerialized]
	public NpcHpBar npcHpBar   = null;
	/// <summary>
	/// All child renderers, cached on first use by SetDieColor, ChangeMat or SetReander.
	/// </summary>
	[System.NonSerialized]
	private Renderer[] rend    = null;
	/// <summary>
	/// Objective marker effect attached by CheckIcon. It is shown and hidden with the HP bar and
	/// destroyed on death.
	/// </summary>
	[System.NonSerialized]
	public GameObject icon     = null;
	/// <summary>
	/// Shown and hidden together with the HP bar.
	/// </summary>
	[System.NonSerialized]
	public GameObject dropItem = null;
	/// <summary>
	/// Consumable item won by SetItemDropRate; -1 means none. It is applied to the player when this
	/// unit dies.
	/// </summary>
	[System.NonSerialized]
	public int item_ConsumableIdx = -1;
	
	/// <summary>
	/// Its radius sets the height of the icon and the HP bar, which sit 2 × radius above the pivot.
	/// Splash units also reuse it as the blast trigger.
	/// </summary>
	[System.NonSerialized]
	private SphereCollider c = null;
	/// <summary>
	/// Makes sure the HP bar is created only once.
	/// </summary>
	private bool ishpBarInit = false;

	/// <summary>
	/// Splash damage this unit has picked up from a nearby dying splash unit. CheckJackpot counts
	/// SplashTime down and then applies SplashDamage once.
	/// </summary>
	private bool isJackpot       = false;
	private int SplashDamage     = 0;
	private float SplashTime     = 0;
	/// <summary>
	/// Name given to a dying splash unit. CollisionEnter recognises a blast by this name, and the
	/// death block checks it so a unit is never turned into a blast twice.
	/// </summary>
	private string Jackpot = "_Jackpot";

	/// <summary>
	/// Matches the numeric Class column values 0–16 listed in the header; CNT is 17.
	/// </summary>
	public enum CLASS_IDX { IDX00 = 0, IDX01, IDX02, IDX03, IDX04, IDX05, IDX06, IDX07, IDX08, IDX09, IDX10,
	                        IDX11, IDX12, IDX13, IDX14, IDX15, IDX16, CNT };
	/// <summary>
	/// LateUpdate has a per-frame case for IDLE, MOVE, the check states and the attack or move
	/// states. States without a case, such as MOVE_OK, do nothing each frame except the target
	/// scan, and DIE makes LateUpdate return at once.
	/// </summary>
	public enum STATE { IDLE = 0,
						// 모두 사용가능 상태
						MOVE, MOVE_OK, ATTACK,
						// 유저vs지상 상태
						USER_CHECK_STATE, USER_VS_UNIT_G_BACK, USER_VS_UNIT_G_FORWARD, USER_VS_UNIT_G_STOP, USER_VS_TRAIN_G_ATTACK,						
						// 유저vs공중 전용상태
						USER_VS_UNIT_AIR_BACK, USER_VS_UNIT_AIR_FORWARD,
						// 유닛vs지상 상태
						UNIT_CHECK_STATE, UNIT_G_VS_G_STOP, UNIT_G_VS_G_MOVE,
						// 유닛vs공중 상태
						UNIT_G_VS_AIR, UNIT_VS_UNIT_BOMBER,
						// 사망 상태
						DIE };

	/// <summary>
	/// Must run before anything else reads the table, since every later step indexes TableMgr.npc
	/// with tableIndex.
	/// </summary>
	void Start() {
		// The default tableIndex of -1 fails this check. Only this component is removed; the
		// GameObject stays in the scene.
		if( tableIndex < 0 || tableIndex > TableMgr.npc.Count - 1) {
			Object.Destroy(this);
			return;
		}

		r = gameObject.GetComponent<Rigidbody>();
		if(r == null) {
			r = gameObject.AddComponent<Rigidbody>();
			r.useGravity = false;
			r.isKinematic = true;
		}

		// Humanoid animators stay on for walk, attack and idle clips. Other animators are switched
		// off until CheckHP turns them back on to play the die clip.
		animator = gameObject.GetComponent<Animator>();
		if(null != animator) {
			animator.applyRootMotion = false;
			if(!animator.isHuman) {
				animator.enabled = false;
			}
		}

		// Bullets get the same group layer in CreateBullet, and CollisionEnter ignores bullets on
		// the unit's own layer. Group 0 keeps its scene layer.
		if(isGroup(1)) { gameObject.layer = LayerMask.NameToLayer("GROUP_1"); }
		else if(isGroup(2)) { gameObject.layer = LayerMask.NameToLayer("GROUP_2"); }
		gameObject.tag = "NPCCtl";

		// Any HP set in the inspector is replaced by the table value.
		hp = TableMgr.npc[tableIndex].HP;
		CheckIcon();
		AddNPCList();

		// CheckIcon runs before this line and fetches the collider itself when c is still null.
		c = gameObject.GetComponent<SphereCollider>();
	}

	/// <summary>
	/// Called at death with the item this unit carried. Every index ≥ 0 first increments the
	/// DropItemMgr count and shows pickup text. Then a branch applies the item's effect to the
	/// player's airplane and attaches its effect under w1_plane_dy_smoke02. Indices without a
	/// branch only log.
	/// </summary>
	public void UseItemConsumableInGame(int item_ConsumableIdx){
		if(-1 < item_ConsumableIdx){
			TagMgr.DropItemMgr.AddCnt(item_ConsumableIdx);
			TagMgr.GameUIMgr.CreateDropItemText(string.Format(TableMgr.Text_UIGetText(null, 97), TableMgr.Item_Consumable_Name(item_ConsumableIdx)));

			// Refills the missile count to rocketLoad and refreshes the missile button.
			if(item_ConsumableIdx == 0){ // 로켓 
				TagMgr.AirplaneCtl.missileCnt = TagMgr.AirplaneCtl.rocketLoad;
				TagMgr.BtnMissile.Init();

				if(TableMgr.item_consumable[item_ConsumableIdx].EffectIndex > -1){
					GameObject inst02 = TagMgr.EffectMgr.Create(TableMgr.item_consumable[item_ConsumableIdx].EffectIndex, Vector3.zero);
					inst02.transform.parent = TagMgr.AirplaneCtl.w1_plane_dy_smoke02;
					inst02.transform.localPosition = Vector3.zero;
					inst02.transform.localRotation = Quaternion.identity;
				}
			}else if((item_ConsumableIdx == 1) || (item_ConsumableIdx == 2)){ // 싱글, 멀티 레이져 보급품 : 치료
				// Example: tHP 1000 and RecoveryRate 30 give 300 (integer division truncates).
				// Starting from hp 900 that reaches 1200, which the next lines clamp to 1000.
				int recoveryHP = TagMgr.AirplaneCtl.tHP * TableMgr.item_consumable[item_ConsumableIdx].RecoveryRate / 100;
				TagMgr.AirplaneCtl.hp += recoveryHP;
				if(TagMgr.AirplaneCtl.hp > TagMgr.AirplaneCtl.tHP){
					TagMgr.AirplaneCtl.hp = TagMgr.AirplaneCtl.tHP;
				}

				if(TableMgr.item_consumable[item_ConsumableIdx].EffectIndex > -1){
					GameObject inst02 = TagMgr.EffectMgr.Create(TableMgr.item_consumable[item_ConsumableIdx].EffectIndex, Vector3.zero);
					inst02.transform.parent = TagMgr.AirplaneCtl.w1_plane_dy_smoke02;
					inst02.transform.localPosition = Vector3.zero;
					inst02.transform.localRotation = Quaternion.identity;
				}
			}else if(item_ConsumableIdx == 4){ // 무적
				// Stores the item's ServiceTime as the invulnerability duration before starting
				// it.
				TagMgr.AirplaneCtl.AvoidabilityTimeBackup = TableMgr.item_consumable[item_ConsumableIdx].ServiceTime;
				TagMgr.AirplaneCtl.StartAvoidability();

				if(TableMgr.item_consumable[item_ConsumableIdx].EffectIndex > -1){
					GameObject inst02 = TagMgr.EffectMgr.Create(TableMgr.item_consumable[item_ConsumableIdx].EffectIndex, Vector3.zero);
					inst02.transform.parent = TagMgr.AirplaneCtl.w1_plane_dy_smoke02;
					inst02.transform.localPosition = Vector3.zero;
					inst02.transform.localRotation = Quaternion.identity;
				}
			}else if(item_ConsumableIdx == 13 || item_ConsumableIdx == 14 || item_ConsumableIdx == 15){
				if(TableMgr.item_consumable[item_ConsumableIdx].EffectIndex > -1){
					GameObject inst02 = TagMgr.EffectMgr.Create(TableMgr.item_consumable[item_ConsumableIdx].EffectIndex, Vector3.zero);
					inst02.transform.parent = TagMgr.AirplaneCtl.w1_plane_dy_smoke02;
					inst02.transform.localPosition = Vector3.zero;
					inst02.transform.localRotation = Quaternion.identity;
				}
			}else if(item_ConsumableIdx == 22 || item_ConsumableIdx == 23 || item_ConsumableIdx == 24){
				if(TableMgr.item_consumable[item_ConsumableIdx].EffectIndex > -1){
					GameObject inst02 = TagMgr.EffectMgr.Create(TableMgr.item_consumable[item_ConsumableIdx].EffectIndex, Vector3.zero);
					inst02.transform.parent = TagMgr.AirplaneCtl.w1_plane_dy_smoke02;
					inst02.transform.localPosition = Vector3.zero;
					inst02.transform.localRotation = Quaternion.identity;
				}
			}else if(item_ConsumableIdx == 25 || item_ConsumableIdx == 26 || item_ConsumableIdx == 27){
				if(TableMgr.item_consumable[item_ConsumableIdx].EffectIndex > -1){
					GameObject inst02 = TagMgr.EffectMgr.Create(TableMgr.item_consumable[item_ConsumableIdx].EffectIndex, Vector3.zero);
					inst02.transform.parent = TagMgr.AirplaneCtl.w1_plane_dy_smoke02;
					inst02.transform.localPosition = Vector3.zero;
					inst02.transform.localRotation = Quaternion.identity;
				}
			} else {
				Debug.Log("구현되지 않은 인게임 아이템 IDX : " + item_ConsumableIdx);
			}
		}
	}

	/// <summary>
	/// Rolls each entry in turn. An entry wins when Random.Range(0, rateTotal) is below its Rate,
	/// and a losing entry's Rate is subtracted from rateTotal. Example with Rates 20 and 30: the
	/// first wins 20/100; otherwise the total becomes 80 and the second wins 30/80 of the remaining
	/// 80%, i.e. 30% overall. Entries of -1 are skipped. If nothing wins, item_ConsumableIdx keeps
	/// its previous value.
	/// </summary>
	public void SetItemDropRate(int DropItem_ItemIndex){
		int rateTotal = 100;

		for(int i = 0; i < TableMgr.itemDropBox[DropItem_ItemIndex].ItemDropRate_Index.Length; ++i){
			int ItemDropRate_Index = TableMgr.itemDropBox[DropItem_ItemIndex].ItemDropRate_Index[i];
			if(-1 < ItemDropRate_Index){
				if(TableMgr.itemDropRate[ItemDropRate_Index].Rate > Random.Range(0, rateTotal)){ // 아이템 확정
					item_ConsumableIdx = TableMgr.itemDropRate[ItemDropRate_Index].Item;
					break;
				}
				rateTotal -= TableMgr.itemDropRate[ItemDropRate_Index].Rate;
			}
		}

		// Applied whether or not an item was won.
		if(mat2 != null){ // 죽기전 한번만 바꿈
			ChangeMat(mat2);
		}
	}

	/// <summary>
	/// Greys every child renderer through its material's _Color, using (77, 77, 77, 255). Called
	/// from SetState(DIE).
	/// </summary>
	public void SetDieColor(){
		if(rend == null){
			rend = gameObject.GetComponentsInChildren<Renderer>();			
		}
		for(int i = 0; i < rend.Length; ++i){
			rend[i].material.SetColor("_Color", new Color32(77, 77, 77, 255));
		}
	}

	/// <summary>
	/// Assigns the same material to every cached child renderer.
	/// </summary>
	public void ChangeMat(Material mat){
		if(rend == null){
			rend = gameObject.GetComponentsInChildren<Renderer>();			
		}
		for(int i = 0; i < rend.Length; ++i){
			rend[i].material = mat;
		}
	}

	/// <summary>
	/// Shows or hides the whole model together with its icon. LateUpdate uses it when the mark's
	/// visibility changes.
	/// </summary>
	public void SetReander(bool onoff){
		if(rend == null){
			rend = gameObject.GetComponentsInChildren<Renderer>();			
		}
		for(int i = 0; i < rend.Length; ++i){
			rend[i].enabled = onoff;
		}
		if(null != icon) icon.SetActive(onoff);
	}

	/// <summary>
	/// Attaches at most one objective icon, 2 × collider radius above the unit. Kill mode takes
	/// priority over Score, and Score over Protect. Kill mode uses effect 25, Score 27 and Protect
	/// 26. The loops stop once an icon exists, so repeated calls never duplicate it. In Kill and
	/// Protect modes the index i runs over Group1's length but also reads Group2 and Group3, so
	/// those arrays must be at least as long. The collider must exist for the icon's offset.
	/// </summary>
	public void CheckIcon() {
		if(TagMgr.NPCMgr == null) {
			return;
		}
		if(c == null) {
			c = gameObject.GetComponent<SphereCollider>();
		}

		if(TagMgr.NPCMgr.Kill_OnOff) {
			for(int i = 0; i < TagMgr.NPCMgr.Kill_TgGroup1.Length; ++i) {
				if(icon != null) break;

				if(TagMgr.NPCMgr.Kill_TgGroup1[i] == tableIndex) {
					icon = TagMgr.EffectMgr.CreateDontDelete(25, transform.position);
					icon.transform.parent = transform;
					icon.transform.localPosition = Vector3.up * c.radius * 2.0f;
					icon.transform.localRotation = Quaternion.identity;
					break;
				}
				if(TagMgr.NPCMgr.Kill_TgGroup2[i] == tableIndex) {
					icon = TagMgr.EffectMgr.CreateDontDelete(25, transform.position);
					icon.transform.parent = transform;
					icon.transform.localPosition = Vector3.up * c.radius * 2.0f;
					icon.transform.localRotation = Quaternion.identity;
					break;
				}
				if(TagMgr.NPCMgr.Kill_TgGroup3[i] == tableIndex) {
					icon = TagMgr.EffectMgr.CreateDontDelete(25, transform.position);
					icon.transform.parent = transform;
					icon.transform.localPosition = Vector3.up * c.radius * 2.0f;
					icon.transform.localRotation = Quaternion.identity;
					break;
				}
			}
		}
		else if(TagMgr.NPCMgr.Score_OnOff) {
			if(0 < TableMgr.npc[tableIndex].DScore) {
				if(icon == null) {
					icon = TagMgr.EffectMgr.CreateDontDelete(27, transform.position);
					icon.transform.parent = transform;
					icon.transform.localPosition = Vector3.up * c.radius * 2.0f;
					icon.transform.localRotation = Quaternion.identity;
				}
			}
		}
		else if (TagMgr.NPCMgr.Protect_OnOff) {
			for(int i = 0; i < TagMgr.NPCMgr.Protect_TgGroup1.Length; ++i) {
				if(icon != null) break;

				if(TagMgr.NPCMgr.Protect_TgGroup1[i] == tableIndex) {
					icon = TagMgr.EffectMgr.CreateDontDelete(26, transform.position);
					icon.transform.parent = transform;
					icon.transform.localPosition = Vector3.up * c.radius * 2.0f;
					icon.transform.localRotation = Quaternion.identity;
					break;
				}
				if(TagMgr.NPCMgr.Protect_TgGroup2[i] == tableIndex) {
					icon = TagMgr.EffectMgr.CreateDontDelete(26, transform.position);
					icon.transform.parent = transform;
					icon.transform.localPosition = Vector3.up * c.radius * 2.0f;
					icon.transform.localRotation = Quaternion.identity;
					break;
				}
				if(TagMgr.NPCMgr.Protect_TgGroup3[i] == tableIndex) {
					icon = TagMgr.EffectMgr.CreateDontDelete(26, transform.position);
					icon.transform.parent = transform;
					icon.transform.localPosition = Vector3.up * c.radius * 2.0f;
					icon.transform.localRotation = Quaternion.identity;
					break;
				}
			}
		}
	}

	/// <summary>
	/// Adds this unit to the NPCMgr list and the map list for its table group. Groups other than 0,
	/// 1 and 2 are not registered anywhere, and without an NPCMgr it only logs.
	/// </summary>
	private void AddNPCList() {
		if(null == TagMgr.NPCMgr) { if(Debug.isDebugBuild) { Debug.Log("AddNPCList tableIndex : " + tableIndex); } return; }
		if(0 == TableMgr.npc[tableIndex].Group) {
			TagMgr.NPCMgr.npc0.Add(this);
			if(null != TagMgr.Map) {
				TagMgr.Map.AddNpc0(this);
			}
			if(Debug.isDebugBuild) { Debug.Log("agMgr.Map.AddNpc0 : " + tableIndex); }
		}
		else if(1 == TableMgr.npc[tableIndex].Group) {
			TagMgr.NPCMgr.npc1.Add(this);
			if(null != TagMgr.Map) {
				TagMgr.Map.AddNpc1(this);
			}
			if(Debug.isDebugBuild) { Debug.Log("agMgr.Map.AddNpc1 : " + tableIndex); }
		}
		else if(2 == TableMgr.npc[tableIndex].Group) {
			TagMgr.NPCMgr.npc2.Add(this);
			if(null != TagMgr.Map) {
				TagMgr.Map.AddNpc2(this);
			}
			if(Debug.isDebugBuild) { Debug.Log("agMgr.Map.AddNpc2 : " + tableIndex); }
		}
	}

	/// <summary>
	/// Units per second, used with Translate along the unit's forward axis.
	/// </summary>
	private float MoveSpeed() {
		return TableMgr.npc[tableIndex].MoveSpeed;
	}

	private bool isGroup(int group) { if(null != TableMgr.npc) { return (group == TableMgr.npc[tableIndex].Group); } return false; }

	private int GetGroup() { return TableMgr.npc[tableIndex].Group; }
	private short GetLocation() { return TableMgr.npc[tableIndex].Location; }
	private short GetClass() { return TableMgr.npc[tableIndex].Class; }
	/// <summary>
	/// True for classes 3–5 and 14–16. USER_CHECK_STATE sends these straight to USER_VS_UNIT_G_STOP
	/// and never picks back or forward for them.
	/// </summary>
	private bool isClassStop() {
		return ((3 == TableMgr.npc[tableIndex].Class) ||
				(4 == TableMgr.npc[tableIndex].Class) ||
			    (5 == TableMgr.npc[tableIndex].Class) ||
				(14 == TableMgr.npc[tableIndex].Class) ||
				(15 == TableMgr.npc[tableIndex].Class) ||
				(16 == TableMgr.npc[tableIndex].Class));
	}

	/// <summary>
	/// A weapon column counts as present only when it is above 0, so 0 means no weapon. Attack uses
	/// the same &gt; 0 rule.
	/// </summary>
	private bool isWeapon(bool isWeapon1) { if(isWeapon1) { return 0 < TableMgr.npc[tableIndex].Weapon1; } else { return 0 < TableMgr.npc[tableIndex].Weapon2; } }
	/// <summary>
	/// Returns the weapon row's Index field. USER_VS_UNIT_G_STOP compares it with 9 to decide
	/// whether to draw the anti-air burst in Attack.
	/// </summary>
	private int isWeaponIdx(bool isWeapon1) {
		int weaponIdx = TableMgr.npc[tableIndex].Weapon1;
		if(!isWeapon1) weaponIdx = TableMgr.npc[tableIndex].Weapon2;
		return TableMgr.npcWeapon[weaponIdx].Index;
	}
	/// <summary>
	/// AttackDirection 0 can never fire, 1 only at targets with the same Location, 2 only at a
	/// different Location, 3 at anything; other values log and return false. WRange passes 2 for
	/// the player. For example, a Location-1 unit whose weapon has direction 2 can fire at the
	/// player but not at another Location-1 unit.
	/// </summary>
	private bool isAttackDirection(bool isWeapon1, short npcLocation) {
		int weaponIdx;
		if(isWeapon1) {
			weaponIdx = TableMgr.npc[tableIndex].Weapon1;
		} else {
			weaponIdx = TableMgr.npc[tableIndex].Weapon2;
		}

		int attackDirection = TableMgr.npcWeapon[weaponIdx].AttackDirection;
		if(0 == attackDirection) {
			return false;
		}
		else if(1 == attackDirection) {
			return (TableMgr.npc[tableIndex].Location == npcLocation);
		}
		else if(2 == attackDirection) {
			return (TableMgr.npc[tableIndex].Location != npcLocation);
		}
		else if(3 == attackDirection) {
			return true;
		}
		if(Debug.isDebugBuild) { Debug.Log("정의되지 않는 Weapon_Info"); }
		return false;
	}

	private void WRange() {
		bool isW1 = isWeapon(true);
		bool isW2 = isWeapon(false);

		if(isW1 || isW2) {
			// Only group 1 and group 2 units acquire targets. Each looks at the player first, then
			// at the other group's NPC list.
			if(isGroup(1)) {
				//check 1group
				if(null == airplaneTarget && TableMgr.fighter[TagMgr.AirplaneCtl.tableIndex].Group != TableMgr.npc[tableIndex].Group) { 
					// The player counts as a target only when its fighter group differs from this
					// unit's group.
					float dist = Vector3.Distance(transform.position, TagMgr.AirplaneCtl.transform.position);
					// Weapon 2 is considered only when the distance is at least W1Range, because
					// of the else-if. A unit inside W1Range whose weapon 1 cannot hit the target
					// therefore does not try weapon 2 here.
					if(dist < TableMgr.npc[tableIndex].W1Range) {
						if(isW1 && isAttackDirection(true, 2)) {
							airplaneTarget = TagMgr.AirplaneCtl;
							SetState(STATE.USER_CHECK_STATE);
						}
					} else if(dist < TableMgr.npc[tableIndex].W2Range){
						if(isW2 && isAttackDirection(false, 2)) {
							airplaneTarget = TagMgr.AirplaneCtl;
							SetState(STATE.USER_CHECK_STATE);
						}
					}
				}
				// NPC targets are searched only while neither target slot is filled. The first
				// match in list order wins.
				if(null == npcTarget && null == airplaneTarget) {
					foreach(NPCCtl npc in TagMgr.NPCMgr.npc2) {
						if(0 < npc.hp) {

							if(null == npc) continue;
							// Skips dead units and any pair where both units have Location 2.
							if(GetLocation() == 2 && npc.GetLocation() == 2) continue;

							float dist = Vector3.Distance(transform.position, npc.transform.position);
							if(dist < TableMgr.npc[tableIndex].W1Range) {
								if(isW1 && isAttackDirection(true, TableMgr.npc[npc.tableIndex].Location)) {
									npcTarget = npc;
									SetState(STATE.UNIT_CHECK_STATE);
									break;
								}
							} else if(dist < TableMgr.npc[tableIndex].W2Range){
								if(isW2 && isAttackDirection(false, TableMgr.npc[npc.tableIndex].Location)) {
									npcTarget = npc;
									SetState(STATE.UNIT_CHECK_STATE);
									break;
								}
							}
						}
					}
				}
			} else if(isGroup(2)) {
				//check 2group
				if(null == airplaneTarget && TableMgr.fighter[TagMgr.AirplaneCtl.tableIndex].Group != TableMgr.npc[tableIndex].Group) { 
					float dist = Vector3.Distance(transform.position, TagMgr.AirplaneCtl.transform.position);
					if(dist < TableMgr.npc[tableIndex].W1Range) {
						if(isW1 && isAttackDirection(true, 2)) {
							airplaneTarget = TagMgr.AirplaneCtl;
							SetState(STATE.USER_CHECK_STATE);
						}
					} else if(dist < TableMgr.npc[tableIndex].W2Range){
						if(isW2 && isAttackDirection(false, 2)) {
							airplaneTarget = TagMgr.AirplaneCtl;
							SetState(STATE.USER_CHECK_STATE);
						}
					}
				}
				if(null == npcTarget && null == airplaneTarget) {
					foreach(NPCCtl npc in TagMgr.NPCMgr.npc1) {
						if(0 < npc.hp) {

							if(null == npc) continue;
							if(GetLocation() == 2 && npc.GetLocation() == 2) continue;

							float dist = Vector3.Distance(transform.position, npc.transform.position);
							if(dist < TableMgr.npc[tableIndex].W1Range) {
								if(isW1 && isAttackDirection(true, TableMgr.npc[npc.tableIndex].Location)) {
									npcTarget = npc;
									SetState(STATE.UNIT_CHECK_STATE);
									break;
								}
							} else if(dist < TableMgr.npc[tableIndex].W2Range){
								if(isW2 && isAttackDirection(false, TableMgr.npc[npc.tableIndex].Location)) {
									npcTarget = npc;
									SetState(STATE.UNIT_CHECK_STATE);
									break;
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Each frame rotates a fraction deltaTime × speed of the way toward facing pos. At 60 fps with
	/// speed 10 that is about 0.17 of the remaining angle.
	/// </summary>
	public void Look(Vector3 pos, float speed) {
		Vector3 vTar = pos - transform.position;
		Quaternion qRot = Quaternion.LookRotation(vTar);
		transform.rotation = Quaternion.Slerp(transform.rotation, qRot, Time.deltaTime * speed);
	}
	/// <summary>
	/// Slerps toward the inverse of the rotation that would face pos. Used by non-ground units in
	/// USER_VS_UNIT_G_BACK.
	/// </summary>
	public void LookInverse(Vector3 pos, float speed) {
		Vector3 vTar = pos - transform.position;
		Quaternion qRot = Quaternion.Inverse(Quaternion.LookRotation(vTar));
		transform.rotation = Quaternion.Slerp(transform.rotation, qRot, Time.deltaTime * speed);
	}

	/// <summary>
	/// Runs in order: splash countdown, HP bar, target pruning and scan, then one step of the state
	/// machine. Pausing or dying stops all of it.
	/// </summary>
	protected void LateUpdate() {
		if(TagMgr.GameMgr.isPause) { return; }
		if(STATE.DIE == state) { return; }
		CheckJackpot();

		// The bar type depends on whether the player's airplane is in this unit's group.
		if(!ishpBarInit && null == hpbar) {
			hpbar = TagMgr.GameUIMgr.CreateNpcHpBar(TagMgr.AirplaneCtl.isGroup(TableMgr.npc[tableIndex].Group));
			npcHpBar = hpbar.GetComponent<NpcHpBar>();
			if(hpbar != null) { ishpBarInit = true; }
		}

		if(ishpBarInit) {
			// The HP bar copies the mark's active state. When that changes, the model, icon and
			// drop item follow, so a unit with an inactive mark is hidden. Without a mark only the
			// icon and drop item are hidden.
			if(null != mark && null != hpbar) {
				bool isActiveChk = hpbar.activeSelf;
				hpbar.SetActive(mark.activeSelf);

				if(isActiveChk != hpbar.activeSelf) {
					SetReander(hpbar.activeSelf);
					if(null != icon) icon.SetActive(hpbar.activeSelf);
					if(null != dropItem) dropItem.SetActive(hpbar.activeSelf);
				}
				if(hpbar.activeSelf) {
					if(c == null) {
						// Vector3.left × -1000 is (1000, 0, 0), which parks the bar away from the
						// view when there is no collider.
						hpbar.transform.position = Vector3.left * -1000.0f;
					} else {
						// Projects the point 2 × radius above the unit through the main camera's
						// viewport into the UI camera's world space.
						Vector3 pos = TagMgr.GameUIMgr.camera.ViewportToWorldPoint(Camera.main.WorldToViewportPoint(transform.position + Vector3.up * c.radius * 2.0f));
						hpbar.transform.position = pos;

						npcHpBar.SetBar(hp, TableMgr.npc[tableIndex].HP);
					}
				}
			} else {
				if(null != icon) icon.SetActive(false);
				if(null != dropItem) dropItem.SetActive(false);
			}
		}

		// Dropping a dead target lets WRange choose a new one in this same frame.
		if(null != npcTarget && npcTarget.hp < 1) {
			npcTarget = null;
		}
		// The scan runs whenever either slot is empty, so a unit with an NPC target still checks
		// whether the player is in range.
		if(null == npcTarget || null == airplaneTarget) {
			WRange();
		}

		// Tilt on X and Z is frozen every frame; IDLE then freezes all rotation.
		GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;

		switch(state) {
			case STATE.IDLE : 
				GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;

				break;
			case STATE.MOVE :
				if(null != nextMovePos) {
					// A waypoint counts as reached within 5 units. The unit then moves on to the
					// next one, or at the end of the chain enters MOVE_OK, clears its targets and
					// runs the protect check once.
					if(Vector3.Distance(nextMovePos.transform.position, transform.position) > 5.0f) {
						if(null != animator && animator.isHuman) { animator.Play(ANI_WALK, 0); }
						// These train cars still play the walk clip but only turn and advance
						// while trainHead is in MOVE, so they halt whenever the head stops.
						if (tableIndex == 86 || tableIndex == 87 || tableIndex == 88 || tableIndex == 89 || tableIndex == 91 || tableIndex == 92 || tableIndex == 93 || tableIndex == 94) {
							if (null != trainHead && trainHead.IsState(STATE.MOVE)) {
								Look(nextMovePos.transform.position, 10.0f);
								transform.Translate(Vector3.forward * Time.deltaTime * MoveSpeed());
							}
						}
						else {
							Look(nextMovePos.transform.position, 10.0f);
							transform.Translate(Vector3.forward * Time.deltaTime * MoveSpeed());
						}
					} else {
						if(null != nextMovePos.next) {
							nextMovePos = nextMovePos.next;
							npcTarget = null;
						} else {
							SetState(STATE.MOVE_OK);
							npcTarget = null;
							airplaneTarget = null;
							nextMovePos = null;

							// isCheckProtect is set before the call, and CheckResult runs only
							// when CheckProtect reports true.
							if(TagMgr.NPCMgr.Protect_OnOff && !isCheckProtect) {
								isCheckProtect = true;
								if(TagMgr.NPCMgr.CheckProtect(this)) {
									TagMgr.NPCMgr.CheckResult();
								}
							}
						}
					}
				} else {
					// addpos가 없다면 가만히 있어라.
				}

				break;
			// A one-frame decision. Ground units (Location 1) that are not stop classes and not
			// class 9 branch on randomValue: below 20 back, 20–29 forward, otherwise stop. Any
			// other Location is treated as air.
			case STATE.USER_CHECK_STATE :
				{
					int npcLocation = GetLocation();
					int randomValue = Global.GetRandom();
					if(npcLocation == 1) {
						// 유저 vs 지상
						if(isClassStop()) {
							SetState(STATE.USER_VS_UNIT_G_STOP);
						} else if(GetClass() == (int)NPCCtl.CLASS_IDX.IDX09) {
							SetState(STATE.USER_VS_TRAIN_G_ATTACK);
						} else {
							if(20 > randomValue) {
								SetState(STATE.USER_VS_UNIT_G_BACK);
							} else if(30 > randomValue) {
								SetState(STATE.USER_VS_UNIT_G_FORWARD);
							} else {
								SetState(STATE.USER_VS_UNIT_G_STOP);
							}
						}
					} else {
						// 유저 vs 공중
						if(GetClass() == (int)NPCCtl.CLASS_IDX.IDX11) {
							// Bombers ignore the random roll. Other air units go back when
							// randomValue is below 70 and forward otherwise.
							SetState(STATE.UNIT_VS_UNIT_BOMBER);
						} else {
							if (70 > randomValue) {
								SetState(STATE.USER_VS_UNIT_G_BACK);
							}
							else {
								SetState(STATE.USER_VS_UNIT_G_FORWARD);
							}
						}
					}
				}

				break;
			case STATE.USER_VS_UNIT_G_BACK :
				if(null != airplaneTarget) {
					// Ground units turn only around Y, because they keep their own height. Other
					// units turn through LookInverse.
					if(GetLocation() == 1) {
						Look(new Vector3(airplaneTarget.transform.position.x,
						                 transform.position.y,
						                 airplaneTarget.transform.position.z), 10.0f);
					} else {
						LookInverse(airplaneTarget.transform.position, 2.0f);
					}

					W1CoolTime -= Time.deltaTime;
					W2CoolTime -= Time.deltaTime;

					// Weapon 2 is tried only when weapon 1 did not fire this frame. The movement
					// branch runs only on frames when neither weapon fired.
					if(Attack(TableMgr.npc[tableIndex].Weapon1, W1CoolTime, ref weapon1, airplaneTarget.transform.position, TableMgr.npc[tableIndex].W1DPower, TableMgr.npc[tableIndex].W1DRadius)) {
						W1CoolTime = TableMgr.npc[tableIndex].W1CoolTime;
					} else if(Attack(TableMgr.npc[tableIndex].Weapon2, W2CoolTime, ref weapon2, airplaneTarget.transform.position, TableMgr.npc[tableIndex].W2DPower, TableMgr.npc[tableIndex].W2DRadius)) {
						W2CoolTime = TableMgr.npc[tableIndex].W2CoolTime;
					} else {
						if(null != animator && animator.isHuman) { animator.Play(ANI_WALK, 0); }

						// Keeps walking forward while the player is within W1Range. Otherwise it
						// drops the target and returns through SetStatePre.
						float dist = Vector3.Distance(transform.position, TagMgr.AirplaneCtl.transform.position);
						if(dist < TableMgr.npc[tableIndex].W1Range) {
							transform.Translate(Vector3.forward * Time.deltaTime * MoveSpeed());
						} else {
							airplaneTarget = null;
							SetStatePre();
						}
					}
				}
				break;
			case STATE.USER_VS_UNIT_G_FORWARD :
				if(null != airplaneTarget) {
					Vector3 pos;
					if(GetLocation() == 1) {
						// Ground units aim at the airplane's GetDownPos and turn slowly with speed
						// 1.
						pos = airplaneTarget.GetDownPos();
					} else {
						pos = airplaneTarget.transform.position;
					}
					Look(pos, 1.0f);

					W1CoolTime -= Time.deltaTime;
					W2CoolTime -= Time.deltaTime;

					if(Attack(TableMgr.npc[tableIndex].Weapon1, W1CoolTime, ref weapon1, airplaneTarget.transform.position, TableMgr.npc[tableIndex].W1DPower, TableMgr.npc[tableIndex].W1DRadius)) {
						W1CoolTime = TableMgr.npc[tableIndex].W1CoolTime;
					} else if(Attack(TableMgr.npc[tableIndex].Weapon2, W2CoolTime, ref weapon2, airplaneTarget.transform.position, TableMgr.npc[tableIndex].W2DPower, TableMgr.npc[tableIndex].W2DRadius)) {
						W2CoolTime = TableMgr.npc[tableIndex].W2CoolTime;
					} else {
						if(null != animator && animator.isHuman) { animator.Play(ANI_WALK, 0); }
						
						float dist = Vector3.Distance(transform.position, TagMgr.AirplaneCtl.transform.position);
						if(dist < TableMgr.npc[tableIndex].W1Range) {
							transform.Translate(Vector3.forward * Time.deltaTime * MoveSpeed());
						} else {
							airplaneTarget = null;
							SetStatePre();
						}
					}
				}
				break;
			case STATE.USER_VS_UNIT_G_STOP :
				if(null != airplaneTarget) {
					// Structures of classes 14–16 never rotate here.
					if(14 != TableMgr.npc[tableIndex].Class &&
					   15 != TableMgr.npc[tableIndex].Class &&
					   16 != TableMgr.npc[tableIndex].Class) {
						Look(airplaneTarget.GetDownPos(), 10.0f);
					}

					W1CoolTime -= Time.deltaTime;
					W2CoolTime -= Time.deltaTime;

					// One shot per acquisition: after firing, the target is dropped and
					// SetStatePre restores the earlier state, usually USER_CHECK_STATE. The last
					// argument turns on the anti-air burst when the weapon row's Index is 9.
					if(Attack(TableMgr.npc[tableIndex].Weapon1, W1CoolTime, ref weapon1, airplaneTarget.transform.position, TableMgr.npc[tableIndex].W1DPower, TableMgr.npc[tableIndex].W1DRadius, true, (9 == isWeaponIdx(true)))) {
						W1CoolTime = TableMgr.npc[tableIndex].W1CoolTime;
						airplaneTarget = null;
						SetStatePre();
					} else if(Attack(TableMgr.npc[tableIndex].Weapon2, W2CoolTime, ref weapon2, airplaneTarget.transform.position, TableMgr.npc[tableIndex].W2DPower, TableMgr.npc[tableIndex].W2DRadius, true, (9 == isWeaponIdx(false)))) {
						W2CoolTime = TableMgr.npc[tableIndex].W2CoolTime;
						airplaneTarget = null;
						SetStatePre();
					}
				} else {
					if(null != animator && animator.isHuman) { animator.Play(ANI_IDLE, 0, 0.0f); }
					// Resetting to 0 means the next engagement fires on its first frame.
					W1CoolTime = 0.0f;
					SetState(STATE.IDLE);
				}
				break;
			case STATE.UNIT_VS_UNIT_BOMBER :
				if(null != nextMovePos) {
					if(Vector3.Distance(nextMovePos.transform.position, transform.position) > 5.0f) {
						if(null != animator && animator.isHuman) { animator.Play(ANI_WALK, 0); }
						Look(nextMovePos.transform.position, 10.0f);
						transform.Translate(Vector3.forward * Time.deltaTime * MoveSpeed());

						W1CoolTime -= Time.deltaTime;
						W2CoolTime -= Time.deltaTime;

						// Fires at half table power while following waypoints. With no npcTarget
						// it still fires, but the bullet keeps its spawn rotation and is not
						// aimed.
						bool isExists = (null != npcTarget);
						Vector3 vecTarget = (isExists) ? npcTarget.transform.position : Vector3.zero;
						if(Attack(TableMgr.npc[tableIndex].Weapon1, W1CoolTime, ref weapon1, vecTarget, TableMgr.npc[tableIndex].W1DPower / 2, TableMgr.npc[tableIndex].W1DRadius, isExists)) {
							W1CoolTime = TableMgr.npc[tableIndex].W1CoolTime;
						} else if(Attack(TableMgr.npc[tableIndex].Weapon2, W2CoolTime, ref weapon2, vecTarget, TableMgr.npc[tableIndex].W2DPower / 2, TableMgr.npc[tableIndex].W2DRadius, isExists)) {
							W2CoolTime = TableMgr.npc[tableIndex].W2CoolTime;
						}
					} else {
						if(null != nextMovePos.next) {
							nextMovePos = nextMovePos.next;
							npcTarget = null;
						} else {
							SetState(STATE.MOVE_OK);
							npcTarget = null;
							airplaneTarget = null;
							nextMovePos = null;
							
							if(TagMgr.NPCMgr.Protect_OnOff && !isCheckProtect) {
								isCheckProtect = true;
								if(TagMgr.NPCMgr.CheckProtect(this)) {
									TagMgr.NPCMgr.CheckResult();
								}
							}
						}
					}
				} else {
					// addpos가 없다면 가만히 있어라.
				}
				
				break;
			case STATE.USER_VS_TRAIN_G_ATTACK:
				if(null != nextMovePos) {
					if(Vector3.Distance(nextMovePos.transform.position, transform.position) > 5.0f) {
						if(null != animator && animator.isHuman) { animator.Play(ANI_WALK, 0); }
						Look(nextMovePos.transform.position, 10.0f);
						transform.Translate(Vector3.forward * Time.deltaTime * MoveSpeed());
						
						W1CoolTime -= Time.deltaTime;
						W2CoolTime -= Time.deltaTime;
						
						// Same pattern as the bomber, but it aims at the player. Reaching a
						// waypoint clears airplaneTarget, not npcTarget.
						bool isExists = (null != airplaneTarget);
						Vector3 vecTarget = (isExists) ? airplaneTarget.transform.position : Vector3.zero;
						if(Attack(TableMgr.npc[tableIndex].Weapon1, W1CoolTime, ref weapon1, vecTarget, TableMgr.npc[tableIndex].W1DPower / 2, TableMgr.npc[tableIndex].W1DRadius, isExists)) {
							W1CoolTime = TableMgr.npc[tableIndex].W1CoolTime;
						} else if(Attack(TableMgr.npc[tableIndex].Weapon2, W2CoolTime, ref weapon2, vecTarget, TableMgr.npc[tableIndex].W2DPower / 2, TableMgr.npc[tableIndex].W2DRadius, isExists)) {
							W2CoolTime = TableMgr.npc[tableIndex].W2CoolTime;
						}
					} else {
						if(null != nextMovePos.next) {
							nextMovePos = nextMovePos.next;
							airplaneTarget = null;
						} else {
							SetState(STATE.MOVE_OK);
							npcTarget = null;
							airplaneTarget = null;
							nextMovePos = null;
							
							if(TagMgr.NPCMgr.Protect_OnOff && !isCheckProtect) {
								isCheckProtect = true;
								if(TagMgr.NPCMgr.CheckProtect(this)) {
									TagMgr.NPCMgr.CheckResult();
								}
							}
						}
					}
				} else {
					// addpos가 없다면 가만히 있어라.
				}
				break;
			case STATE.UNIT_CHECK_STATE :
				if(null != nextMovePos) {
					if(GetLocation() == 2) {
						SetState(STATE.UNIT_G_VS_AIR);
					} else {
						// Ground units that have a route have an even chance to keep moving (MOVE
						// never fires) or to stop and fight. Units with Location 2 fight while
						// moving in UNIT_G_VS_AIR.
						if(Global.GetRandom(50)) {
							SetState(STATE.MOVE);
						} else {
							SetState(STATE.UNIT_G_VS_G_STOP);
						}
					}
				} else {
					// Without a route, class 11 bombs while flying, which only has an effect if it
					// has waypoints. Every other class stops and fights.
					if(GetClass() == (int)NPCCtl.CLASS_IDX.IDX11) {
						SetState(STATE.UNIT_VS_UNIT_BOMBER);
					} else {
						SetState(STATE.UNIT_G_VS_G_STOP);
					}
				}
				break;
			case STATE.UNIT_G_VS_G_STOP :
				if(null != npcTarget) {
					if(14 != TableMgr.npc[tableIndex].Class &&
					   15 != TableMgr.npc[tableIndex].Class &&
					   16 != TableMgr.npc[tableIndex].Class) {
						// Ground units turn only around Y; other units turn in full 3D.
						if(GetLocation() == 1) {
							Look(new Vector3(npcTarget.transform.position.x,
							                 transform.position.y,
							                 npcTarget.transform.position.z), 10.0f);
						} else {
							Look(npcTarget.transform.position, 10.0f);
						}
					}

					W1CoolTime -= Time.deltaTime;
					W2CoolTime -= Time.deltaTime;

					// Deals half power and aims at the target's effect1. The unit stays here until
					// the target dies and is cleared, then goes to IDLE.
					if(Attack(TableMgr.npc[tableIndex].Weapon1, W1CoolTime, ref weapon1, npcTarget.effect1.position, TableMgr.npc[tableIndex].W1DPower / 2, TableMgr.npc[tableIndex].W1DRadius)) {
						W1CoolTime = TableMgr.npc[tableIndex].W1CoolTime;
					} else if(Attack(TableMgr.npc[tableIndex].Weapon2, W2CoolTime, ref weapon2, npcTarget.effect1.position, TableMgr.npc[tableIndex].W2DPower / 2, TableMgr.npc[tableIndex].W2DRadius)) {
						W2CoolTime = TableMgr.npc[tableIndex].W2CoolTime;
					}
				} else {
					if(null != animator && animator.isHuman) { animator.Play(ANI_IDLE, 0, 0.0f); }
					W1CoolTime = 0.0f;
					SetState(STATE.IDLE);
				}
				break;
			case STATE.UNIT_G_VS_AIR :
				if(null != nextMovePos) {
					if(Vector3.Distance(nextMovePos.transform.position, transform.position) > 5.0f) {
						if(null != animator && animator.isHuman) { animator.Play(ANI_WALK, 0); }

						Look(nextMovePos.transform.position, 10.0f);
						transform.Translate(Vector3.forward * Time.deltaTime * MoveSpeed());

						W1CoolTime -= Time.deltaTime;
						W2CoolTime -= Time.deltaTime;

						// Same move-and-fire pattern as the bomber, at half power against
						// npcTarget.
						bool isExists = (null != npcTarget);
						Vector3 vecTarget = (isExists) ? npcTarget.transform.position : Vector3.zero;
						if(Attack(TableMgr.npc[tableIndex].Weapon1, W1CoolTime, ref weapon1, vecTarget, TableMgr.npc[tableIndex].W1DPower / 2, TableMgr.npc[tableIndex].W1DRadius, isExists)) {
							W1CoolTime = TableMgr.npc[tableIndex].W1CoolTime;
						} else if(Attack(TableMgr.npc[tableIndex].Weapon2, W2CoolTime, ref weapon2, vecTarget, TableMgr.npc[tableIndex].W2DPower / 2, TableMgr.npc[tableIndex].W2DRadius, isExists)) {
							W2CoolTime = TableMgr.npc[tableIndex].W2CoolTime;
						}
					} else {
						if(null != nextMovePos.next) {
							nextMovePos = nextMovePos.next;
							npcTarget = null;
						} else {
							SetState(STATE.MOVE_OK);
							npcTarget = null;
							airplaneTarget = null;
							nextMovePos = null;
							
							if(TagMgr.NPCMgr.Protect_OnOff && !isCheckProtect) {
								isCheckProtect = true;
								if(TagMgr.NPCMgr.CheckProtect(this)) {
									TagMgr.NPCMgr.CheckResult();
								}
							}
						}
					}
				} else {
					// addpos가 없다면 가만히 있어라.
				}
				break;
		}
	}
	
	/// <summary>
	/// Subtracts subHP first. For example, hp 100 and subHP 30 leave 70, which takes the hit path;
	/// subHP 120 leaves -20, which runs the death block. Callers in this class reach the death
	/// block once: bullets are ignored in DIE, and LateUpdate, which drives the splash countdown,
	/// stops at DIE.
	/// </summary>
	public void CheckHP(int subHP, int bulletidx) {
		hp -= subHP;
		if(0 < hp) {
			// Classes 0 and 2 show effect 18, and every other class shows effect 10. Bullet table
			// index 3 uses effect 13 for both.
			int BulletEffect = 18;
			int NoDamageEffect = 10;
			if(3 == bulletidx) {
				BulletEffect = 13;
				NoDamageEffect = 13;
			}
			if(0 == TableMgr.npc[tableIndex].Class || 2 == TableMgr.npc[tableIndex].Class) {
				if(null != effect1) {
					GameObject deEffObj = TagMgr.EffectMgr.Create(BulletEffect, effect1.position);
					deEffObj.transform.parent = effect1;
					deEffObj.transform.localPosition = Vector3.zero;
					deEffObj.transform.localRotation = Quaternion.identity;
				} else {
					TagMgr.EffectMgr.Create(BulletEffect, transform.position);
				}
			} else {
				if(null != effect1) {
					GameObject deEffObj = TagMgr.EffectMgr.Create(NoDamageEffect, effect1.position);
					deEffObj.transform.parent = effect1;
					deEffObj.transform.localPosition = Vector3.zero;
					deEffObj.transform.localRotation = Quaternion.identity;
				} else {
					TagMgr.EffectMgr.Create(NoDamageEffect, transform.position);
				}
			}

			// When the kill check has already succeeded, the protect check still runs but its
			// result is ignored. Either way CheckResult runs at most once.
			bool isCheckValue = false;
			if(TagMgr.NPCMgr.Kill_OnOff && !isCheckKill) {
				isCheckValue = TagMgr.NPCMgr.CheckKill(this);
			}
			if(TagMgr.NPCMgr.Protect_OnOff && !isCheckProtect) {
				if(isCheckValue) {
					TagMgr.NPCMgr.CheckProtect(this);
				} else {
					isCheckValue = TagMgr.NPCMgr.CheckProtect(this);
				}
			}
			if(isCheckValue) {
				TagMgr.NPCMgr.CheckResult();
			}

			return;
		}

		{
			// Entering DIE first greys the model and makes later bullets ignored.
			SetState(STATE.DIE);

			TagMgr.NPCMgr.AddCnt(tableIndex);
			if(-1 < TableMgr.npc[tableIndex].DieEffect) {
				GameObject deEffObj;
				if(null != effect1) {
					deEffObj = TagMgr.EffectMgr.Create(TableMgr.npc[tableIndex].DieEffect, effect1.position);
					deEffObj.transform.parent = effect1;
					deEffObj.transform.localPosition = Vector3.zero;
					deEffObj.transform.localRotation = Quaternion.identity;
				} else {
					deEffObj = TagMgr.EffectMgr.Create(TableMgr.npc[tableIndex].DieEffect, transform.position);
					deEffObj.transform.parent = transform;
					deEffObj.transform.localPosition = Vector3.zero;
					deEffObj.transform.localRotation = Quaternion.identity;
				}
			}

			if(-1 < TableMgr.npc[tableIndex].DieSound) {
				TagMgr.SoundMgr.PlaySoundEff(TableMgr.npc[tableIndex].DieSound);
			}

			if(-1 < TableMgr.npc[tableIndex].AfterEffect) {
				GameObject afterEffObj;
				if(null != effect1) {
					afterEffObj = TagMgr.EffectMgr.CreateDontDelete(TableMgr.npc[tableIndex].AfterEffect, effect1.position);
					afterEffObj.transform.parent = effect1;
					afterEffObj.transform.localPosition = Vector3.zero;
					afterEffObj.transform.localRotation = Quaternion.identity;
				} else {
					afterEffObj = TagMgr.EffectMgr.CreateDontDelete(TableMgr.npc[tableIndex].AfterEffect, transform.position);
					afterEffObj.transform.parent = transform;
					afterEffObj.transform.localPosition = Vector3.zero;
					afterEffObj.transform.localRotation = Quaternion.identity;
				}
			}
		
			// Any animator is enabled to play the die clip and the Rigidbody is removed. Without
			// an animator, the listed classes get a new Rigidbody only when none is cached in r.
			if(null != animator) {
				animator.enabled = true;
				animator.Play(ANI_DIE);
				Object.DestroyObject(GetComponent<Rigidbody>());
			} else {
				// animator
				if(isClass(NPCCtl.CLASS_IDX.IDX00) ||
				   isClass(NPCCtl.CLASS_IDX.IDX01) ||
				   isClass(NPCCtl.CLASS_IDX.IDX10) ||
				   isClass(NPCCtl.CLASS_IDX.IDX11) ||
				   isClass(NPCCtl.CLASS_IDX.IDX12) ||
				   isClass(NPCCtl.CLASS_IDX.IDX13) ||
				   isClass(NPCCtl.CLASS_IDX.IDX14)) {
					if(null == r) {
						r = gameObject.AddComponent<Rigidbody>();
					}
				}
			}
						
			// Jackpot
			if(-1 < TableMgr.npc[tableIndex].SplashDamage && gameObject.name != Jackpot) {
				// 수류탄 보병만 하기.
				gameObject.layer = LayerMask.NameToLayer("Default");
				// A splash unit that has not been converted yet moves to the Default layer and
				// turns its sphere collider into a trigger of SplashRadius. It is renamed so that
				// NPCs touching it queue splash damage in CollisionEnter. Both the collider and r
				// must exist here.
				SphereCollider sc = gameObject.GetComponent<SphereCollider>();
				sc.isTrigger = true;
				sc.radius = TableMgr.npc[tableIndex].SplashRadius;
				gameObject.name = Jackpot;
				r.isKinematic = false;
				// Removing the trigger and the body after 0.2 s limits the blast to that window.
				Object.Destroy(sc, 0.2f);
				Object.Destroy(r, 0.2f);
			}

			// UI attachments go immediately, whether or not the body stays.
			if(null != icon) 		{ Object.DestroyObject(icon); }
			if(null != mark) 		{ Object.DestroyObject(mark); }
			if(null != hpbar) 		{ Object.DestroyObject(hpbar); }
			// Table indices 85 and 90 and structure classes 14–16 stay as wrecks. Every other unit
			// is destroyed after 3 s. Non-splash units lose their collider at once; splash units
			// keep theirs for the 0.2 s blast.
			if (tableIndex != 85 &&
				tableIndex != 90 &&
				!isClass(NPCCtl.CLASS_IDX.IDX14) &&
				!isClass(NPCCtl.CLASS_IDX.IDX15) &&
				!isClass(NPCCtl.CLASS_IDX.IDX16)) {
				if(TableMgr.npc[tableIndex].SplashDamage <= -1) Object.DestroyObject(GetComponent<Collider>());
				Object.DestroyObject(gameObject, 3.0f);
			} else {
				if(TableMgr.npc[tableIndex].SplashDamage <= -1) Object.DestroyObject(GetComponent<Collider>());
			}
						
			// The carried item goes to the player as soon as the unit is killed.
			if(item_ConsumableIdx > -1){
				UseItemConsumableInGame(item_ConsumableIdx);
			}
			// The score is added first, then the same kill, protect and result sequence as the hit
			// path runs.
			bool isCheckValue = false;
			TagMgr.NPCMgr.AddDScore(TableMgr.npc[tableIndex].DScore);
			if(TagMgr.NPCMgr.Kill_OnOff && !isCheckKill) {
				isCheckValue = TagMgr.NPCMgr.CheckKill(this);
			}
			if(TagMgr.NPCMgr.Protect_OnOff && !isCheckProtect) {
				if(isCheckValue) {
					TagMgr.NPCMgr.CheckProtect(this);
				} else {
					isCheckValue = TagMgr.NPCMgr.CheckProtect(this);
				}
			}
			if(isCheckValue) {
				TagMgr.NPCMgr.CheckResult();
			}

			// 퀘스트 진행
			if(0 <= TableMgr.npc[tableIndex].Class && 2 >= TableMgr.npc[tableIndex].Class) {
				// Classes 0–2 count as infantry. Every counted kill also advances quest 4. Daily
				// quest slot 0 advances when its type matches the category or is 4.
				NPCMgr.InfantryKilled++;
				Constant.Instance.UpdateQuestNow(0, 1);
				Constant.Instance.UpdateQuestNow(4, 1);
				switch(TableMgr.dailyQuest_InfoList[0][Constant.Instance.dailyQuestNum[0]].QuestType) {
					case 0 :
					case 4 :
						Constant.Instance.UpdateDailyQuestNow(0, 1);
						break;
				}
			} else if(10 <= TableMgr.npc[tableIndex].Class && 13 >= TableMgr.npc[tableIndex].Class) {
				// Covers classes 10–13. It is tested before the vehicle branch, so class 10 counts
				// here.
				NPCMgr.AircraftsDestroyed++;
				Constant.Instance.UpdateQuestNow(2, 1);
				Constant.Instance.UpdateQuestNow(4, 1);
				switch(TableMgr.dailyQuest_InfoList[0][Constant.Instance.dailyQuestNum[0]].QuestType) {
					case 2 :
					case 4 :
						Constant.Instance.UpdateDailyQuestNow(0, 1);
						break;
				}
			} else if(3 <= TableMgr.npc[tableIndex].Class && 10 >= TableMgr.npc[tableIndex].Class) {
				// Because class 10 is taken above, this branch covers classes 3–9.
				NPCMgr.VehiclesDestroyed++;
				Constant.Instance.UpdateQuestNow(1, 1);
				Constant.Instance.UpdateQuestNow(4, 1);
				switch(TableMgr.dailyQuest_InfoList[0][Constant.Instance.dailyQuestNum[0]].QuestType) {
					case 1 :
					case 4 :
						Constant.Instance.UpdateDailyQuestNow(0, 1);
						break;
				}
			} else if(14 <= TableMgr.npc[tableIndex].Class && 16 >= TableMgr.npc[tableIndex].Class) {
				// Classes 14–16 count as buildings.
				NPCMgr.BuildingsDestroyed++;
				Constant.Instance.UpdateQuestNow(3, 1);
				Constant.Instance.UpdateQuestNow(4, 1);
				switch(TableMgr.dailyQuest_InfoList[0][Constant.Instance.dailyQuestNum[0]].QuestType) {
					case 3 :
					case 4 :
						Constant.Instance.UpdateDailyQuestNow(0, 1);
						break;
				}
			}
		}
	}
	
	/// <summary>
	/// Called from LateUpdate. With a SplashTime of 1.5, the damage lands about 1.5 s after contact
	/// and is applied once. The bullet index -1 selects the default hit effects.
	/// </summary>
	public void CheckJackpot() {
		if(isJackpot) {
			SplashTime -= Time.deltaTime;
			if(SplashTime < 0) {
				CheckHP(SplashDamage, -1);
				isJackpot = false;
			}
		}
	}
	
	protected void CollisionEnter(string name, GameObject o) {
		// Splash from a blast only counts when no splash is already pending, so overlapping blasts
		// during the countdown are ignored. Bullets hurt only live units on a different layer,
		// which stops same-group fire.
		if(TagMgr.isNPC(name) && Jackpot == o.name && !isJackpot) {
			NPCCtl g = o.GetComponent<NPCCtl>();
			isJackpot = true;
			SplashDamage = TableMgr.npc[g.tableIndex].SplashDamage;
			SplashTime = TableMgr.npc[g.tableIndex].SplashTime;
		} else if(TagMgr.isBullet(name) && !IsState(STATE.DIE) && gameObject.layer != o.layer) {
			// The damage amount and bullet index come from the bullet's BulletCtl.
			BulletCtl bulletCtl = o.GetComponent<BulletCtl>();

			CheckHP(bulletCtl.subHp, bulletCtl.tableIndex);
			// When a bullet named "A" hits a unit in the player's own group (1 or 2), the game
			// text is activated.
			if("A" == o.name) {
				if(isGroup(0)) {
				} else if(isGroup(1)) {
					if(TagMgr.AirplaneCtl.isGroup(1)) { TagMgr.GameUIMgr.ActiveGameText(); }
				} else if(isGroup(2)) {
					if(TagMgr.AirplaneCtl.isGroup(2)) { TagMgr.GameUIMgr.ActiveGameText(); }
				}
			}
		}	
	}
	
	/// <summary>
	/// Triggers and collisions both go through CollisionEnter, keyed by the other object's tag.
	/// </summary>
	protected void OnTriggerEnter(Collider other) {
		CollisionEnter(other.transform.tag, other.transform.gameObject);
	}
	
	protected void OnCollisionEnter(Collision other) {
		CollisionEnter(other.transform.tag, other.transform.gameObject);
	}

	public bool isClass(NPCCtl.CLASS_IDX idx) {
		return TableMgr.npc[tableIndex].Class == (int)idx;
	}
	
	public bool IsState(NPCCtl.STATE s) {
		return state == s;
	}
	
	/// <summary>
	/// With a route, the unit goes back to MOVE through SetState, which can update trainHead.
	/// Otherwise statePre is restored directly and statePre itself is left unchanged. Example: IDLE
	/// → USER_CHECK_STATE → USER_VS_UNIT_G_STOP leaves statePre at USER_CHECK_STATE. After one shot
	/// the unit returns there and decides again on the next frame.
	/// </summary>
	public void SetStatePre() {
		if(null != nextMovePos) {
			SetState(STATE.MOVE);
		} else {
			state = this.statePre;
		}
	}
	
	/// <summary>
	/// Only two targets have entry side effects: MOVE can claim trainHead, and DIE greys the model.
	/// The previous state is always recorded, even when s equals the current state.
	/// </summary>
	public void SetState(NPCCtl.STATE s) {
		switch(s) {
			case NPCCtl.STATE.IDLE :
				break;
			case NPCCtl.STATE.MOVE :
				// These table indices make this unit the shared trainHead that the train cars
				// follow.
				if(tableIndex == 85 ||
				   tableIndex == 90 ||
				   tableIndex == 221 ||
				   tableIndex == 222 ||
				   tableIndex == 223 ||
				   tableIndex == 224 ||
				   tableIndex == 225 ||
				   tableIndex == 226) {
					trainHead = this;
				}
				break;
			case NPCCtl.STATE.ATTACK :
				break;
			case NPCCtl.STATE.USER_CHECK_STATE :
				break;
			case NPCCtl.STATE.USER_VS_UNIT_G_BACK :
				break;
			case NPCCtl.STATE.USER_VS_UNIT_G_FORWARD :
				break;
			case NPCCtl.STATE.USER_VS_UNIT_G_STOP :
				break;
			case NPCCtl.STATE.USER_VS_TRAIN_G_ATTACK:
				break;
			case NPCCtl.STATE.USER_VS_UNIT_AIR_BACK :
				break;
			case NPCCtl.STATE.USER_VS_UNIT_AIR_FORWARD :
				break;
			case NPCCtl.STATE.UNIT_CHECK_STATE :
				break;
			case NPCCtl.STATE.UNIT_G_VS_G_STOP :
				break;
			case NPCCtl.STATE.UNIT_G_VS_G_MOVE :
				break;
			case NPCCtl.STATE.UNIT_G_VS_AIR :
				break;
			case NPCCtl.STATE.DIE :
				SetDieColor(); // 유닛 죽을때 회색으로.
				break;
			case STATE.MOVE_OK :
				break;
			default :
				break;
		}
		statePre = state;
		state = s;
	}
	
	/// <summary>
	/// Inside this method, r is the integer range parameter and not the Rigidbody field. It spawns
	/// the weapon's bullet at t, plays the fire sound, and attaches the muzzle effect to t.
	/// </summary>
	private void CreateBullet(int wIdx, ref Transform t, Vector3 l, int p, int r, bool isExistsT = true) {
		GameObject bullet = TagMgr.BulletMgr.Create( TableMgr.npcWeapon[wIdx].BulletEffect, t.position, Quaternion.identity );
		if(-1 < TableMgr.npcWeapon[wIdx].FireSound) {
			TagMgr.SoundMgr.PlaySoundEff(TableMgr.npcWeapon[wIdx].FireSound);
		}

		if(-1 < TableMgr.npcWeapon[wIdx].FireEffectLink && null != t) {
			GameObject FireEffectLinkObj = TagMgr.EffectMgr.Create(TableMgr.npcWeapon[wIdx].FireEffectLink, Vector3.zero);
			FireEffectLinkObj.transform.parent = t;
			FireEffectLinkObj.transform.localPosition = Vector3.zero;
			FireEffectLinkObj.transform.localRotation = Quaternion.identity;
		}

		// The bullet shares this unit's group layer, which CollisionEnter uses to ignore
		// same-group hits.
		if(isGroup(1)) {
			bullet.layer = LayerMask.NameToLayer("GROUP_1");
		} else if(isGroup(2)) {
			bullet.layer = LayerMask.NameToLayer("GROUP_2");
		}

		// Unaimed bullets keep the identity rotation they spawned with.
		if(isExistsT) {
			bullet.transform.LookAt(l);
		}

		// Sets the bullet's range and damage, which CollisionEnter later reads as subHp.
		BulletCtl bCtl = bullet.GetComponent<BulletCtl>();
		bCtl.Range = r;
		bCtl.subHp = p;
	}
	
	/// <summary>
	/// Fires only when the weapon index is above 0 and the cooldown is below zero. It returns true
	/// even when the weapon has no bullet effect, so the caller still resets that weapon's
	/// cooldown.
	/// </summary>
	private bool Attack(int wIdx, float coolTime, ref Transform t, Vector3 l, int p, int r, bool isExistsT = true, bool isAA = false) {
		if(0 < wIdx && coolTime < 0.0f) {
			if(null != animator && animator.isHuman) {
				animator.Play(ANI_ATTACK, 0);
			}

			if(-1 < TableMgr.npcWeapon[wIdx].BulletEffect) {
				CreateBullet(wIdx, ref t, l, p, r, isExistsT);
				if(isAA) {
					// Adds Vector3.left × a and Vector3.right × b, with a and b each in 60..109,
					// because the integer Random.Range excludes its maximum. The net X offset b −
					// a therefore falls between -49 and +49 around the player, where effect 8 is
					// created.
					Vector3 pos = TagMgr.AirplaneCtl.transform.position;
					pos += Vector3.left * Random.Range(60, 110);
					pos += Vector3.right * Random.Range(60, 110);
					TagMgr.EffectMgr.Create(8, pos);
				}
			}

			return true;
		}
		return false;
	}
}
