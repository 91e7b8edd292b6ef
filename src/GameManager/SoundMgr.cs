using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SoundCtl : MonoBehaviour
{
  public int tableIndex = -1;

  void LateUpdate()
  {
    if (!GetComponent<AudioSource>().loop && !GetComponent<AudioSource>().isPlaying)
    {
      DestroyObject(gameObject);
    }
  }
}

/// <summary>
/// Each TYPE value is used directly as an index into Objects, so the order of Objects must match
/// the enum.
/// </summary>
public class SoundMgr : ResourceManager<SoundMgr>
{
  /// <summary>
  /// Values are array indices. Inserting or reordering entries changes which prefab every caller
  /// plays.
  /// </summary>
  public enum TYPE
  {
    TYPE_000 = 0, // SND_BACKGROUND_LOBBY_VALKYRIE_OF_THE_FORCE.wav          [N] [N] [W] [N] [N] [N] [N] [N] [Y] [N] [Y] [N]  // #SD
    TYPE_001 = 1, // SND_BACKGROUND_INGAME_SKYFIGHTER_OVERTURE.wav            [N] [N] [W] [N] [N] [N] [N] [N] [Y] [N] [Y] [N]  // #SD
    TYPE_002 = 2, // SND_BACKGROUND_INGAME_BATTLE_TO_VICTORY.wav              [N] [N] [W] [N] [N] [N] [N] [N] [Y] [N] [Y] [N]  // #SD
    TYPE_003 = 3, // SND_BACKGROUND_INGAME_OATH_TO_THE_WAR.wav                [N] [N] [W] [N] [N] [N] [N] [N] [Y] [N] [Y] [N]  // #SD
    TYPE_004 = 4, // SND_EFFECT_HITTARGET_CHANNEL_1.wav                       [N] [A] [W] [N] [N] [N] [N] [N] [Y] [Y] [N] [N]  // #SD
    TYPE_005 = 5, // SND_EFFECT_HITTARGET_CHANNEL_2.wav                       [N] [A] [W] [N] [N] [N] [N] [N] [Y] [Y] [N] [N]  // #SD
    TYPE_006 = 6,
    TYPE_007 = 7, // SND_EFFECT_AIRCRAFT_GUN_A_TURRET.wav                     [L] [A] [W] [N] [N] [N] [N] [N] [Y] [Y] [N] [N]  // #SD
    TYPE_008 = 8, // SND_EFFECT_AIRCRAFT_GUN_B_TURRET.wav                     [L] [A] [W] [N] [N] [N] [N] [N] [Y] [Y] [N] [N]  // #SD
    TYPE_009 = 9, // SND_EFFECT_AIRCRAFT_GUN_C_TURRET.wav                     [L] [A] [W] [N] [N] [N] [N] [N] [Y] [Y] [N] [N]  // #SD
    TYPE_010 = 10, // SND_EFFECT_AIRCRAFT_GUN_D_TURRET.wav                     [L] [A] [W] [N] [N] [N] [N] [N] [Y] [Y] [N] [N]  // #SD
    TYPE_011 = 11, // SND_EFFECT_AIRCRAFT_GUN_E_TURRET.wav                     [L] [A] [W] [N] [N] [N] [N] [N] [Y] [Y] [N] [N]  // #SD
    TYPE_012 = 12, // SND_EFFECT_AIRCRAFT_GUN_F_TURRET.wav                     [L] [A] [W] [N] [N] [N] [N] [N] [Y] [Y] [N] [N]  // #SD
    TYPE_013 = 13, // SND_EFFECT_AIRCRAFT_GUN_G_TURRET.wav                     [L] [A] [W] [N] [N] [N] [N] [N] [Y] [Y] [N] [N]  // #SD
    TYPE_014 = 14, // SND_EFFECT_AIRCRAFT_GUN_H_TURRET.wav                     [L] [A] [W] [N] [N] [N] [N] [N] [Y] [Y] [N] [N]  // #SD
    TYPE_015 = 15, // SND_EFFECT_AIRCRAFT_GUN_J_TURRET.wav                     [L] [A] [W] [N] [N] [N] [N] [N] [Y] [Y] [N] [N]  // #SD
    TYPE_016 = 16, // SND_EFFECT_AIRCRAFT_GUN_A_100MM_GUN.wav                  [L] [A] [W] [N] [N] [N] [N] [N] [Y] [Y] [N] [N] // #SD
    TYPE_017 = 17, // SND_EFFECT_AIRCRAFT_GUN_B_100MM_GUN.wav                  [L] [A] [W] [N] [N] [N] [N] [N] [Y] [Y] [N] [N] // #SD
    TYPE_018 = 18, // SND_EFFECT_AIRCRAFT_GUN_C_100MM_GUN.wav                  [L] [A] [W] [N] [N] [N] [N] [N] [Y] [Y] [N] [N] // #SD
    TYPE_019 = 19, // SND_EFFECT_AIRCRAFT_GUN_D_100MM_GUN.wav                  [L] [A] [W] [N] [N] [N] [N] [N] [Y] [Y] [N] [N] // #SD
    TYPE_020 = 20, // SND_EFFECT_AIRCRAFT_GUN_E_100MM_GUN.wav                  [L] [A] [W] [N] [N] [N] [N] [N] [Y] [Y] [N] [N] // #SD
    TYPE_021 = 21, // SND_EFFECT_AIRCRAFT_GUN_F_100MM_GUN.wav                  [L] [A] [W] [N] [N] [N] [N] [N] [Y] [Y] [N] [N] // #SD
    TYPE_022 = 22, // SND_EFFECT_AIRCRAFT_GUN_G_100MM_GUN.wav                  [L] [A] [W] [N] [N] [N] [N] [N] [Y] [Y] [N] [N] // #SD
    TYPE_023 = 23, // SND_EFFECT_AIRCRAFT_GUN_H_100MM_GUN.wav                  [L] [A] [W] [N] [N] [N] [N] [N] [Y] [Y] [N] [N] // #SD
    TYPE_024 = 24, // SND_EFFECT_AIRCRAFT_GUN_J_100MM_GUN.wav                  [L] [A] [W] [N] [N] [N] [N] [N] [Y] [Y] [N] [N] // #SD
    TYPE_025 = 25, // SND_EFFECT_AIRCRAFT_GUN_A_CANNON.wav                     [L] [A] [W] [N] [N] [N] [N] [N] [Y] [Y] [N] [N] // #SD
    TYPE_026 = 26, // SND_EFFECT_AIRCRAFT_GUN_B_CANNON.wav                     [L] [A] [W] [N] [N] [N] [N] [N] [Y] [Y] [N] [N] // #SD
    TYPE_027 = 27, // SND_EFFECT_AIRCRAFT_GUN_C_CANNON.wav                     [L] [A] [W] [N] [N] [N] [N] [N] [Y] [Y] [N] [N] // #SD
    TYPE_028 = 28, // SND_EFFECT_AIRCRAFT_GUN_D_CANNON.wav                     [L] [A] [W] [N] [N] [N] [N] [N] [Y] [Y] [N] [N] // #SD
    TYPE_029 = 29, // SND_EFFECT_AIRCRAFT_GUN_E_CANNON.wav                     [L] [A] [W] [N] [N] [N] [N] [N] [Y] [Y] [N] [N] // #SD
    TYPE_030 = 30, // SND_EFFECT_AIRCRAFT_GUN_F_CANNON.wav                     [L] [A] [W] [N] [N] [N] [N] [N] [Y] [Y] [N] [N] // #SD
    TYPE_031 = 31, // SND_EFFECT_AIRCRAFT_GUN_G_CANNON.wav                     [L] [A] [W] [N] [N] [N] [N] [N] [Y] [Y] [N] [N] // #SD
    TYPE_032 = 32, // SND_EFFECT_AIRCRAFT_GUN_H_CANNON.wav                     [L] [A] [W] [N] [N] [N] [N] [N] [Y] [Y] [N] [N] // #SD
    TYPE_033 = 33, // SND_EFFECT_AIRCRAFT_GUN_J_CANNON.wav                     [L] [A] [W] [N] [N] [N] [N] [N] [Y] [Y] [N] [N] // #SD
    TYPE_034 = 34, // SND_EFFECT_AIRCRAFT_GUN_A_MISSILE.wav                    [N] [A] [W] [N] [N] [N] [N] [N] [Y] [Y] [N] [N] // #SD
    TYPE_035 = 35, // SND_EFFECT_AIRCRAFT_GUN_B_MISSILE.wav                    [N] [A] [W] [N] [N] [N] [N] [N] [Y] [Y] [N] [N] // #SD
    TYPE_036 = 36, // SND_EFFECT_AIRCRAFT_GUN_C_MISSILE.wav                    [N] [A] [W] [N] [N] [N] [N] [N] [Y] [Y] [N] [N] // #SD
    TYPE_037 = 37, // SND_EFFECT_AIRCRAFT_GUN_D_MISSILE.wav                    [N] [A] [W] [N] [N] [N] [N] [N] [Y] [Y] [N] [N] // #SD
    TYPE_038 = 38, // SND_EFFECT_AIRCRAFT_GUN_E_MISSILE.wav                    [N] [A] [W] [N] [N] [N] [N] [N] [Y] [Y] [N] [N] // #SD
    TYPE_039 = 39, // SND_EFFECT_AIRCRAFT_GUN_F_MISSILE.wav                    [N] [A] [W] [N] [N] [N] [N] [N] [Y] [Y] [N] [N] // #SD
    TYPE_040 = 40, // SND_EFFECT_AIRCRAFT_GUN_G_MISSILE.wav                    [N] [A] [W] [N] [N] [N] [N] [N] [Y] [Y] [N] [N] // #SD
    TYPE_041 = 41, // SND_EFFECT_AIRCRAFT_GUN_H_MISSILE.wav                    [N] [A] [W] [N] [N] [N] [N] [N] [Y] [Y] [N] [N] // #SD
    TYPE_042 = 42, // SND_EFFECT_AIRCRAFT_GUN_J_MISSILE.wav                    [N] [A] [W] [N] [N] [N] [N] [N] [Y] [Y] [N] [N] // #SD
    TYPE_043 = 43, // SND_EFFECT_AIRCRAFT_GUN_LASER_CANNON.wav                 [L] [A] [W] [N] [N] [N] [N] [N] [Y] [Y] [N] [N] // #SD
    TYPE_044 = 44, // SND_EFFECT_AIRCRAFT_GUN_MACHINE_GUN.wav                  [L] [A] [W] [N] [N] [N] [N] [N] [Y] [Y] [N] [N] // #SD
    TYPE_045 = 45, // SND_EFFECT_HIT_GROUND_EXPLODE_CHANNEL_1.wav              [N] [A] [W] [N] [N] [N] [N] [N] [Y] [Y] [N] [N] // #SD
    TYPE_046 = 46, // SND_EFFECT_HIT_GROUND_EXPLODE_CHANNEL_2.wav              [N] [A] [W] [N] [N] [N] [N] [N] [Y] [Y] [N] [N] // #SD
    TYPE_047 = 47, // SND_EFFECT_HIT_GROUND_EXPLODE_CHANNEL_3.wav              [N] [A] [W] [N] [N] [N] [N] [N] [Y] [Y] [N] [N] // #SD
    TYPE_048 = 48, // SND_EFFECT_HIT_GROUND_EXPLODE_CHANNEL_4.wav              [N] [A] [W] [N] [N] [N] [N] [N] [Y] [Y] [N] [N] // #SD
    TYPE_049 = 49, // SND_EFFECT_HIT_GROUND_EXPLODE_CHANNEL_5.wav              [N] [A] [W] [N] [N] [N] [N] [N] [Y] [Y] [N] [N] // #SD
    TYPE_050 = 50, // SND_EFFECT_HIT_GROUND_EXPLODE_CHANNEL_6.wav              [N] [A] [W] [N] [N] [N] [N] [N] [Y] [Y] [N] [N] // #SD
    TYPE_051 = 51, // SND_EFFECT_HIT_GROUND_EXPLODE_CHANNEL_7.wav              [N] [A] [W] [N] [N] [N] [N] [N] [Y] [Y] [N] [N] // #SD
    TYPE_052 = 52, // SND_EFFECT_HIT_GROUND_EXPLODE_CHANNEL_8.wav              [N] [A] [W] [N] [N] [N] [N] [N] [Y] [Y] [N] [N] // #SD
    TYPE_053 = 53, // SND_EFFECT_HIT_RESOURCE_01_BARRELS.wav                   [N] [A] [W] [N] [N] [N] [N] [N] [Y] [Y] [N] [N] // #SD
    TYPE_054 = 54, // SND_EFFECT_HIT_RESOURCE_02_CARDBOARD_BOX.wav             [N] [A] [W] [N] [N] [N] [N] [N] [Y] [Y] [N] [N] // #SD
    TYPE_055 = 55, // SND_EFFECT_BOOSTER_UP_FIRE_LOOP.wav                      [N] [A] [W] [N] [N] [N] [N] [N] [Y] [Y] [N] [N] // #SD S1
    TYPE_056 = 56, // SND_EFFECT_INDICATOR_BACKGROUND_LOBBY_CHANGE_LANGUAGE.wav[N] [N] [W] [N] [N] [N] [N] [N] [Y] [N] [Y] [N] // #SD S1
    TYPE_057 = 57, // SND_EFFECT_INDICATOR_BUTTON_ACTION_ENGINE_START.wav      [N] [N] [W] [N] [N] [N] [N] [N] [Y] [N] [Y] [N] // #SD S1
    TYPE_058 = 58, // SND_EFFECT_INDICATOR_BUTTON_ACTION_MACHINE.wav           [N] [A] [W] [N] [N] [N] [N] [N] [Y] [N] [Y] [N] // #SD S1
    TYPE_059 = 59, // SND_EFFECT_INDICATOR_BUTTON_ACTION_OFF.wav               [N] [A] [W] [N] [N] [N] [N] [N] [Y] [N] [Y] [N] // #SD S1
    TYPE_060 = 60, // SND_EFFECT_INDICATOR_BUTTON_ACTION_ON.wav                [N] [A] [W] [N] [N] [N] [N] [N] [Y] [N] [Y] [N] // #SD S1
    TYPE_061 = 61, // SND_EFFECT_INDICATOR_BUTTON_ACTION_WARRING.wav           [N] [A] [W] [N] [N] [N] [N] [N] [Y] [N] [Y] [N] // #SD S1
    TYPE_062 = 62, // SND_EFFECT_INDICATOR_BUTTON_BOX_APPEAR.wav               [N] [L] [W] [N] [N] [N] [N] [N] [Y] [N] [Y] [N] // #SD 
    TYPE_063 = 63, // SND_EFFECT_INDICATOR_BUTTON_BOX_OPEN.wav                 [N] [N] [W] [N] [N] [N] [N] [N] [Y] [N] [Y] [N] // #SD 
    TYPE_064 = 64, // SND_EFFECT_INDICATOR_BUTTON_OUT_GAME_CANCEL.wav          [N] [N] [W] [N] [N] [N] [N] [N] [Y] [N] [Y] [N] // #SD S1
    TYPE_065 = 65, // SND_EFFECT_INDICATOR_BUTTON_OUT_GAME_CLICK_LONG.wav      [N] [L] [W] [N] [N] [N] [N] [N] [Y] [N] [Y] [N] // #SD S1
    TYPE_066 = 66, // SND_EFFECT_INDICATOR_BUTTON_OUT_GAME_CLICK_SHORT.wav     [N] [A] [W] [N] [N] [N] [N] [N] [Y] [N] [Y] [N] // #SD S1
    TYPE_067 = 67, // SND_EFFECT_INDICATOR_BUTTON_OUT_GAME_CONFIRM.wav         [N] [N] [W] [N] [N] [N] [N] [N] [Y] [N] [Y] [N] // #SD S1
    TYPE_068 = 68, // SND_EFFECT_INDICATOR_BUTTON_OUT_GAME_ENHANCE_START.wav   [N] [N] [W] [N] [N] [N] [N] [N] [Y] [N] [Y] [N] // #SD S1
    TYPE_069 = 69, // SND_EFFECT_INDICATOR_BUTTON_OUT_GAME_ENHANCE_SUCCESS.wav [N] [N] [W] [N] [N] [N] [N] [N] [Y] [N] [Y] [N] // #SD S1
    TYPE_070 = 70, // SND_EFFECT_INDICATOR_BUTTON_OUT_GAME_ENHANCE_FAIL.wav    [N] [N] [W] [N] [N] [N] [N] [N] [Y] [N] [Y] [N] // #SD S1
    TYPE_071 = 71, // SND_EFFECT_INDICATOR_BUTTON_OUT_GAME_OK.wav              [N] [N] [W] [N] [N] [N] [N] [N] [Y] [N] [Y] [N] // #SD S1
    TYPE_072 = 72, // SND_EFFECT_INDICATOR_BUTTON_PAYMENT_SUCCESS.wav          [N] [N] [W] [N] [N] [N] [N] [N] [Y] [N] [Y] [N] // #SD S1
    TYPE_073 = 73,
    TYPE_074 = 74, // SND_EFFECT_INDICATOR_EQUIPMENT_DROP.wav                  [N] [N] [W] [N] [N] [N] [N] [N] [Y] [N] [Y] [N] // #SD S1
    TYPE_075 = 75, // SND_EFFECT_INDICATOR_MISSION_SUCCESS.wav                 [N] [L] [W] [N] [N] [N] [N] [N] [Y] [N] [Y] [N] // #SD S1
    TYPE_076 = 76, // SND_EFFECT_INDICATOR_MISSION_FAIL.wav                    [N] [L] [W] [N] [N] [N] [N] [N] [Y] [N] [Y] [N] // #SD S1
    TYPE_077 = 77,
    TYPE_078 = 78, // SND_EFFECT_INDICATOR_PAUSE_IN_GAME_CLOSE.wav             [N] [N] [W] [N] [N] [N] [N] [N] [Y] [N] [Y] [N] // #SD S1
    TYPE_079 = 79, // SND_EFFECT_INDICATOR_PAUSE_IN_GAME_OPEN.wav              [N] [N] [W] [N] [N] [N] [N] [N] [Y] [N] [Y] [N] // #SD S1
    TYPE_080 = 80, // SND_EFFECT_INDICATOR_RANK_LIST_OPEN_PAGE.wav             [N] [N] [W] [N] [N] [N] [N] [N] [Y] [N] [Y] [N] // #SD S1
    TYPE_081 = 81, // SND_EFFECT_INDICATOR_RESULT_SHEET.wav                    [N] [L] [W] [N] [N] [N] [N] [N] [Y] [N] [Y] [N] // #SD S1
    TYPE_082 = 82, // SND_EFFECT_INDICATOR_WARRING_ENEMY_APPEAR.wav            [N] [L] [W] [N] [N] [N] [N] [N] [Y] [N] [Y] [N] // #SD 
    TYPE_083 = 83, // SND_EFFECT_INDICATOR_WARRING_FREE_FUEL.wav               [N] [L] [W] [N] [N] [N] [N] [N] [Y] [N] [Y] [N] // #SD S1
    TYPE_084 = 84, // SND_EFFECT_INDICATOR_WARRING_HP.wav                      [N] [L] [W] [N] [N] [N] [N] [N] [Y] [N] [Y] [N] // #SD
    TYPE_085 = 85, // SND_EFFECT_INDICATOR_WARRING_MISSION_IN_GAME.wav         [N] [L] [W] [N] [N] [N] [N] [N] [Y] [N] [Y] [N] // #SD
    TYPE_086 = 86,
    TYPE_087 = 87, // MUTE
    TYPE_088 = 88,
    TYPE_089 = 89,
    TYPE_090 = 90,
    TYPE_091 = 91,
    TYPE_092 = 92,
    TYPE_093 = 93,
    TYPE_094 = 94,
    TYPE_095 = 95,
    TYPE_096 = 96,
    TYPE_097 = 97,
    TYPE_098 = 98,
    TYPE_099 = 99,
  }

  /// <summary>
  /// The TYPE_060 index as a const int, so it can be passed straight to PlaySoundEff.
  /// </summary>
  public const int CLIP_024 = (int)TYPE.TYPE_060; // 효과음 켜짐

  /// <summary>
  /// At most one of these two exists while the play methods are used, because each BGM play method
  /// destroys the other one first.
  /// </summary>
  GameObject bgmLobbyObj;
  GameObject bgmIngameObj;

  /// <summary>
  /// Looping instances created on first use and then reused. The stop methods only stop them and
  /// never destroy them.
  /// </summary>
  SoundCtl gun;
  SoundCtl boosterUp;
  SoundCtl autoCannon;

  /// <summary>
  /// Index of the track currently held in the matching BGM object, or -1 when there is none. A
  /// repeat pick of the same index does not restart the track.
  /// </summary>
  int bgmLobbyIdxBackup = -1;
  int bgmIngameIdxBackup = -1;

  public void Vibrate()
  {
    // Vibrates only when the stored setting is exactly 1.
    if (PrefsMgr._Vivration == 1)
    {
      Handheld.Vibrate();
    }
  }

  /// <summary>
  /// Resets only the indices. Existing BGM objects are left alone, and the next play call destroys
  /// the old object before creating the new one.
  /// </summary>
  public void Init()
  {
    bgmLobbyIdxBackup   = -1;
    bgmIngameIdxBackup  = -1;
  }

  /// <summary>
  /// idx is used only on the first call. Later calls reuse the cached instance whatever idx is
  /// passed.
  /// </summary>
  public void PlaySoundGun(int idx)
  {
    // With effects off, nothing is created, but an instance that is already playing is not stopped
    // here.
    if (PrefsMgr._FX == 0) return;

    if (gun == null)
    {
      GameObject snd = Instantiate(Objects[idx]);
      gun = snd.GetComponent<SoundCtl>();
      // Looping is forced on so that SoundCtl never destroys the cached instance.
      gun.GetComponent<AudioSource>().loop = true;
    }

    // Callers may call this every frame, and this check keeps the clip from restarting from its
    // beginning each time.
    if (!gun.GetComponent<AudioSource>().isPlaying)
    {
      gun.GetComponent<AudioSource>().Play();
    }
  }

  public void PlaySoundAutoCannon(int idx)
  {
    if (PrefsMgr._FX == 0) return;

    // A negative idx means there is nothing to play. There is no upper bound check.
    if (idx < 0) return;

    if (autoCannon == null)
    {
      GameObject snd = Instantiate(Objects[idx]);
      autoCannon = snd.GetComponent<SoundCtl>();
      autoCannon.GetComponent<AudioSource>().loop = true;
    }

    if (!autoCannon.GetComponent<AudioSource>().isPlaying)
    {
      autoCannon.GetComponent<AudioSource>().Play();
    }
  }

  public void StopSoundGun()
  {
    if (gun != null && gun.GetComponent<AudioSource>().isPlaying)
    {
      gun.GetComponent<AudioSource>().Stop();
    }
  }

  public void StopSoundAutoCannon()
  {
    Debug.Log("PrefsMgr._FX : " + PrefsMgr._FX);

    if (autoCannon != null && autoCannon.GetComponent<AudioSource>().isPlaying)
    {
      autoCannon.GetComponent<AudioSource>().Stop();
    }
  }

  public void PlaySoundBoosterUp()
  {
    if (PrefsMgr._FX == 0) return;

    if (boosterUp == null)
    {
      // Always plays TYPE_055, whatever weapon is in use.
      GameObject snd = Instantiate(Objects[(int)TYPE.TYPE_055]);
      boosterUp = snd.GetComponent<SoundCtl>();
      boosterUp.GetComponent<AudioSource>().loop = true;
    }

    if (!boosterUp.GetComponent<AudioSource>().isPlaying)
    {
      boosterUp.GetComponent<AudioSource>().Play();
    }
  }

  public void StopSoundBoosterUp()
  {
    if (boosterUp != null && boosterUp.GetComponent<AudioSource>().isPlaying)
    {
      boosterUp.GetComponent<AudioSource>().Stop();
    }
  }

  /// <summary>
  /// One-shot sound. The new instance removes itself through SoundCtl when it finishes, unless its
  /// source loops. Empty slots in Objects are skipped without a log. Out-of-range indices are
  /// logged.
  /// </summary>
  public void PlaySoundEff(int idx)
  {
    if (PrefsMgr._FX == 0) return;

    if (idx < Objects.Length && idx > -1)
    {
      if(Objects[idx])
        Instantiate(Objects[idx]);
    }
    else
    {
      Debug.Log("Sound Create Idx Error!:::: " + idx);
    }
  }

  public void StopSoundBGMLoby()
  {
    if (null != bgmLobbyObj)
    {
      DestroyObject(bgmLobbyObj);
      bgmLobbyObj = null;
    }

    // Cleared so that the next PlaySoundBGMLoby may pick the same track again.
    bgmLobbyIdxBackup = -1;
  }

  public void PlaySoundBGMLoby()
  {
    if (PrefsMgr._BGM == 0) return;

    // Random.Range with ints excludes the upper bound, giving 0..99. Values 0..49 pick TYPE_000
    // and 50..99 pick TYPE_001, a 50/50 split.
    int ranIdx = Random.Range(0, 100);

    if (ranIdx < 50)
    {
      ranIdx = (int)TYPE.TYPE_000;
    }
    else
    {
      ranIdx = (int)TYPE.TYPE_001;
    }

    // The in-game track is stopped first so the two BGMs never overlap.
    if (null != bgmIngameObj)
    {
      DestroyObject(bgmIngameObj);
      bgmIngameObj = null;
    }

    bgmIngameIdxBackup = -1;

    // If the pick equals the track already held, that track keeps playing untouched and only the
    // else branch logs.
    if (ranIdx < Objects.Length && ranIdx > -1 && bgmLobbyIdxBackup != ranIdx)
    {
      if (null != bgmLobbyObj)
      {
        DestroyObject(bgmLobbyObj);
        bgmLobbyObj = null;
      }

      // An empty slot leaves bgmLobbyObj null but still records the index. The same pick is then
      // not retried until a stop or a different pick.
      if(Objects[ranIdx])
        bgmLobbyObj = Instantiate(Objects[ranIdx]);

      bgmLobbyIdxBackup = ranIdx;
    }
    else
    {
      Debug.Log("PlaySoundBGMLoby Sound Create Idx Error!::: " + ranIdx);
    }
  }
    
  public void StopSoundBGMIngame()
  {
    if (null != bgmIngameObj)
    {
      DestroyObject(bgmIngameObj);
      bgmIngameObj = null;
    }

    bgmIngameIdxBackup = -1;
  }

  public void PlaySoundBGMIngame()
  {
    if (PrefsMgr._BGM == 0) return;
    
    // Same 50/50 split as the lobby, between TYPE_002 and TYPE_003.
    int ranIdx = Random.Range(0, 100);

    if (ranIdx < 50)
    {
      ranIdx = (int)TYPE.TYPE_002;
    }
    else
    {
      ranIdx = (int)TYPE.TYPE_003;
    }

    if (bgmLobbyObj != null)
    {
      DestroyObject(bgmLobbyObj);
      bgmLobbyObj = null;
    }

    bgmLobbyIdxBackup = -1;

    // A repeat of the current in-game track leaves it playing and only logs.
    if (ranIdx < Objects.Length && ranIdx > -1 && bgmIngameIdxBackup != ranIdx)
    {
      if (null != bgmIngameObj)
      {
        DestroyObject(bgmIngameObj);
        bgmIngameObj = null;
      }

      if(Objects[ranIdx])
        bgmIngameObj = Instantiate(Objects[ranIdx]);

      bgmIngameIdxBackup = ranIdx;
    }
    else
    {
      Debug.Log("PlaySoundBGMIngame Sound Create Idx Error!::: " + ranIdx);
    }
  }
}
