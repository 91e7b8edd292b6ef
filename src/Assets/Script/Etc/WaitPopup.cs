using UnityEngine;

/// <summary>
/// Spinner for a waiting popup. state is static, so every instance shares it.
/// </summary>
public class WaitPopup : MonoBehaviour {

	public enum STATE
	{
		None = -1,
		Gold = 0,					// 골드충전
		MMoney,						// 엠모니 충전
		Airplane,					// 비행기 구매
		Profile,					// 닉네임 입력
		GoogleCloudUpload,			// 클라우드 업로드
		GoogleCloudDownload,		// 클라우드 다운로드

		MyRank,						// 내 랭킹 보기
		AllRank,					// 전체 랭킹 보기
		NationRank,					// 사용자 국가 랭킹 보기
		NationMyRank,				// 사용자 국가랭킹 보기에서 내 랭킹 보기

		CampChoice,					// 캠프 바꾸기

		Exit,						// 게임 종료

		AddFreeGold,				// 공짜금화 넣기
		CustomMissionStart,			// 커스텀미션 에서 미션 바꾸기

		OK,
		GoogleLeaderboard,			// 리더보드
		GoogleAchievement,			// 업적
		GoogleUpdate,				// GooglePlay 버젼 업데이트

		Share,

		InGame,		// 인게임중에 나감
		DateOut,	// 데틀 초과

		/// <summary>
		/// Cnt equals the number of states from Gold on. New states go before it.
		/// </summary>
		Cnt,
	}


    [HideInInspector]
	public int idx;
	public Transform loadingBar;

	float m_fElapsedTimer;
	public static STATE state = STATE.None;
	public UILabel text;
	public Texture iOS; 
	public UITexture texture;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void LateUpdate () {
		
		// Unscaled time keeps the spinner turning while Time.timeScale is 0. At 60 degrees a
		// second it makes one turn every 6 seconds.
		m_fElapsedTimer += 60f * Time.unscaledDeltaTime;		// 초당 60도 (멈춘 게임에서도)
		loadingBar.localRotation = Quaternion.Euler(0f, 0f, m_fElapsedTimer);
	}
}
