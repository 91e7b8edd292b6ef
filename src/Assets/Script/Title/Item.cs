using UnityEngine;

//! 미션 정보의 보상 아이템 아이콘
public class Item : MonoBehaviour
{
	public int itemIdx;
}
