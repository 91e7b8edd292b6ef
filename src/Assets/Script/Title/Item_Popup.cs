using UnityEngine;

//! 아이템 정보 팝업
public class Item_Popup : MonoBehaviour
{
}
