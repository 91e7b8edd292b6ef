using UnityEngine;

//! 화면에 띄우는 디버그 텍스트 (여기서는 콘솔)
public class DebugManager
{
	private static DebugManager instance;
	public static DebugManager Instance
	{
		get
		{
			if (instance == null) instance = new DebugManager();
			return instance;
		}
	}

	public string text = string.Empty;

	public void SetText(string text)
	{
		this.text = text;
		MonoBehaviour.print(text);
	}
}
