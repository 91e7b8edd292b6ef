using UnityEngine;
using System.Collections;

//! 처음 쓸 때 만들어지는 하나뿐인 객체
public class Singleton<T> where T : class, new()
{
	private static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null) instance = new T();
			return instance;
		}
	}
}

//! 씬에 하나 있는 컴포넌트. 없으면 만든다.
public class SingletonGO<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType<T>();
				if (instance == null)
				{
					instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
			}
			return instance;
		}
	}
}

//! 씬이 바뀌어도 남는 매니저. 처음 쓸 때 만든다.
public class SingletonGO2<T> where T : MonoBehaviour
{
	private static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				instance = Object.FindObjectOfType<T>();
				if (instance == null)
				{
					GameObject go = new GameObject(typeof(T).Name);
					Object.DontDestroyOnLoad(go);
					instance = go.AddComponent<T>();
				}
			}
			return instance;
		}
	}
}

//! Resources/매니저이름/번호 의 프리팹을 읽어 번호로 만든다.
public class ResourceManager<T> : MonoBehaviour where T : MonoBehaviour
{
	protected GameObject[] Objects = new GameObject[0];

	public bool isLoaded { get; private set; }

	void Awake()
	{
		StartCoroutine(LoadResources());
	}

	IEnumerator LoadResources()
	{
		yield return StartCoroutine(Load());
		isLoaded = true;
	}

	protected virtual IEnumerator Load(bool loadAll = true)
	{
		if (!loadAll && Objects.Length > 0)
		{
			yield break;
		}

		GameObject[] prefabs = Resources.LoadAll<GameObject>(typeof(T).Name);
		int count = 0;
		foreach (GameObject prefab in prefabs)
		{
			count = System.Math.Max(count, int.Parse(prefab.name) + 1);
		}

		Objects = new GameObject[count];
		foreach (GameObject prefab in prefabs)
		{
			Objects[int.Parse(prefab.name)] = prefab;
		}
	}

	public GameObject Create(int idx, Vector3 pos, Quaternion rot)
	{
		if (idx < 0 || idx >= Objects.Length || Objects[idx] == null)
		{
			Debug.Log(typeof(T).Name + " Create Idx Error!:: " + idx);
			return null;
		}
		return Instantiate(Objects[idx], pos, rot) as GameObject;
	}
}
