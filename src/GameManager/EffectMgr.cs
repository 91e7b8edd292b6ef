using UnityEngine;

//! 이펙트. Create 로 만든 것은 스스로 사라지고, CreateDontDelete 로 만든 것은 남는다.
public class EffectMgr : ResourceManager<EffectMgr>
{
	public float lifeTime = 3f;

	public GameObject Create(int idx, Vector3 pos)
	{
		GameObject effect = Create(idx, pos, Quaternion.identity);
		if (effect != null)
		{
			Destroy(effect, lifeTime);
		}
		return effect;
	}

	public GameObject CreateDontDelete(int idx, Vector3 pos)
	{
		return Create(idx, pos, Quaternion.identity);
	}
}
