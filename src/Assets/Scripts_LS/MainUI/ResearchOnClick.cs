using UnityEngine;

//! 연구소의 연구 버튼. idx 는 researchInstitute_Info 의 행.
public class ResearchOnClick : MonoBehaviour
{
	public int idx;

	void OnClick()
	{
		TagMgr.lab.labPopup.gameObject.SetActive(true);
		TagMgr.lab.labPopup.SetResearchValue(idx);
	}
}
