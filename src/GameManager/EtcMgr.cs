using UnityEngine;

//! 그 밖의 오브젝트 (폭격 조준 표시 등)
public class EtcMgr : ResourceManager<EtcMgr>
{
	public GameObject Create(int idx)
	{
		return Create(idx, Vector3.zero, Quaternion.identity);
	}
}
