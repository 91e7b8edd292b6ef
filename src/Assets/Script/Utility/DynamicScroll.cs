using UnityEngine;

//! 미리 만든 슬롯 (_ItemPool) 로 보여주는 목록. 보이는 슬롯은 이름이 번호이고 SetItem 을 받는다.
public class DynamicScroll : MonoBehaviour
{
	public GameObject[] _ItemPool;

	private int _Cnt;

	public void SetCnt(int cnt)
	{
		_Cnt = cnt;
	}

	public void SetList()
	{
		for (int i = 0; i < _ItemPool.Length; i++)
		{
			bool visible = i < _Cnt;
			_ItemPool[i].SetActive(visible);
			if (visible)
			{
				_ItemPool[i].name = i.ToString();
				_ItemPool[i].SendMessage("SetItem", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	//! 목록의 처음으로
	public void PositionReset()
	{
		transform.localPosition = Vector3.zero;
	}
}
