using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

//! 로딩 씬. 매니저들의 리소스를 읽고 sceneName 의 씬으로 간다.
/// 부모 오브젝트 (로딩 화면) 는 다음 씬까지 남고, 다음 씬이 지운다.
public class LoadingMgr : MonoBehaviour
{
	public const string SCENE_MENU = "MainUIScene";
	public const string SCENE_GAME = "GameScene";
	public const string SCENE_A_TUTORIAL = "GameScene_A_Tutorial";
	public const string SCENE_C_TUTORIAL = "GameScene_C_Tutorial";

	public static string sceneName = SCENE_MENU;

	void Awake()
	{
		TagMgr.LoadingMgr = this;
		DontDestroyOnLoad(transform.parent.gameObject);
	}

	void Start()
	{
		if (TagMgr.NetworkMgr == null)
		{
			// 로그인이 끝나면 NetworkMgr 가 Load() 를 부른다
			TagMgr.NetworkMgr = new GameObject("NetworkMgr").AddComponent<NetworkMgr>();
		}
		else
		{
			StartCoroutine(Load());
		}
	}

	public IEnumerator Load()
	{
		TableMgr.LoadAll();

		// 매니저는 처음 부를 때 만들어지고 리소스를 읽는다 (NPCMgr 는 테이블을 쓴다)
		while (!(TagMgr.TerrainMgr.isLoaded & TagMgr.SpotMgr.isLoaded & TagMgr.SoundMgr.isLoaded
			& TagMgr.NPCMgr.isLoaded & TagMgr.EtcMgr.isLoaded & TagMgr.EffectMgr.isLoaded
			& TagMgr.DropItemMgr.isLoaded & TagMgr.BulletMgr.isLoaded & TagMgr.AirplaneMgr.isLoaded))
		{
			yield return null;
		}

		SceneManager.LoadScene(sceneName);
	}
}
