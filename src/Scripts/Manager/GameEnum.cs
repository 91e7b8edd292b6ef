//! 여러 곳에서 쓰는 열거형과 상수

//! UI 텍스트 번호 (text_ui 의 행)
public enum TEXT_IDX_UI
{
	UI053_LANDINGMISSION = 53,
	UI054_LANDINGDESTROY = 54,
	UI055_LANDINGITEM = 55,
	UI056_LANDINGWEAPON = 56,
	UI057_LANDINGHOME = 57,
	UI058_LANDINGRETRY = 58,
	UI059_LANDINGEPISODE = 59,
	UI112_GYROSETTING = 112,
}

//! 인게임 팝업 메시지 번호 (text_message 의 행)
public enum POP_IDX_UI
{
	POP32_MISSION_END = 32,
}

//! 옵션의 그래픽 설정 (PrefsMgr._Graphics)
public enum TextureQuality
{
	_Best = 0,
	_Nor,
	_Low,
	_Auto,
}

//! 가상 패드 (PrefsMgr._VirtualPAD): 0 기울기, 1 고정, 2 플로팅
public enum VPAD
{
	Off = 0,
	Fixed,
	Floating,
}

//! 미션 조건 켜짐 (mission 의 *_OnOff)
public enum MissionState
{
	OFF = 0,
	ON = 1,
}

//! EffectMgr 의 총알 명중 이펙트 번호
public static class EFFECT_INDEX
{
	public const int BULLET_000_HIT = 10;
	public const int BULLET_003_HIT = 11;
	public const int BULLET_004_HIT = 12;
	public const int BULLET_005_HIT = 13;
}

//! SoundMgr 의 사운드 번호
public static class ESOUND_NUM
{
	public const int SOUND_INGAME_ROCKET = (int)SoundMgr.TYPE.TYPE_034;
}

public class UIPopup
{
	//! POPUP_INDEX_CONTINUE 는 메시지 번호, POPUP_INDEX_AD_* 는 광고로 받는 item_consumable 번호
	public static class POPUP_ANDROID_DATA
	{
		public const int POPUP_INDEX_CONTINUE = 33;
		public const int POPUP_INDEX_AD_RELOAD = 10;
		public const int POPUP_INDEX_AD_HP = 11;
		public const int POPUP_INDEX_AD_TIME = 12;
	}
}

public class CSharpEnum
{
	//! 진영 (1 연합국, 2 동맹국)
	public static class GROUP_ID
	{
		public const int GROUP_ID_1 = 1;
		public const int GROUP_ID_2 = 2;
	}
}
