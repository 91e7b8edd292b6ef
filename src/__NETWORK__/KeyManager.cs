using UnityEngine;

//! 키와 주소. 게임 서버 주소는 Resources/Settings/GameServer 설정.
public class KeyManager : MonoBehaviour
{
	public static KeyManager Instance { get; private set; }

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public string GetNetwork()
	{
		TextAsset setting = Resources.Load("Settings/GameServer") as TextAsset;
		return setting.text.Trim();
	}
}
