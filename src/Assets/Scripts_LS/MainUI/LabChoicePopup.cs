using UnityEngine;

//! 초기화, 수리의 방법 선택 (Index: initialization_info, repair_Info 의 행)
public class LabChoicePopup : MonoBehaviour
{
	public static int Index;
}
