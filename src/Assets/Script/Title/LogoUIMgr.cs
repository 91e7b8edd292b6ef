using UnityEngine;

using UnityEngine.SceneManagement;

public class LogoUIMgr : MonoBehaviour {

	public bool _Reset;
	public bool _MissionTest;

	public GameObject _LogoOMG;

	void Awake(){
#if UNITY_ANDROID
			PrefsMgr._LanguageList.Add( PrefsMgr.Language.Japanese );
#endif
			GameObject KeyManager = Instantiate( Resources.Load( "KeyManager" ) ) as GameObject;
			KeyManager.name = "KeyManager";
	}

	void Start () {
		Invoke( "LogoEnd", 2.0f );
	}
	
	void LogoEnd(){
		_LogoOMG.SetActive( false );
		LoginCheck();
	}

	void LoginCheck(){
		if( _Reset == true ) PlayerPrefs.DeleteAll();
		TagMgr._MissionTest = _MissionTest;
		TableMgr.SetDefault();		//テキストテーブルの取得
		PrefsMgr.LoadPrefs();

		GoogleAnalyticsManager.Instance.googleAnalytics.LogScreen ("LogoUIMgr");			//トラッキング用
		
		LoadingMgr.sceneName = LoadingMgr.SCENE_MENU;
		SceneManager.LoadScene( "LoadingUIScene" );
	}
}
