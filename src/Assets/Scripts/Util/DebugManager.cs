using UnityEngine;

//! 화면에 띄우는 디버그 텍스트 (여기서는 콘솔)
public class DebugManager : Singleton<DebugManager>
{
	public void SetText(string text)
	{
		MonoBehaviour.print(text);
	}
}
