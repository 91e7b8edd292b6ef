/*
 * Per-bullet settings component that attaches the matching behaviour script in Start. tableIndex 0
 * to 5 adds BULLET_000 to BULLET_005, and any other value, including the -1 default, adds none.
 * Those behaviours fetch this component in their own Start and then read and change its public
 * fields.
 */
using UnityEngine;

public class BulletCtl : MonoBehaviour
{
	public enum TABLEINDEX { None = -1, BULLET_000, BULLET_001, BULLET_002, BULLET_003, BULLET_004, BULLET_005, Count } 
	public int subHp;
	public int tableIndex = -1;

    public float speed = 200.0f;
    public float deleteTime = 10.0f;
    public float Range = -1.0f;
	public int radius = -1;
	public float rocketAddForce = 10.0f;

	protected BulletBase  bulletBase;

    private void Awake()
    {
        // When PrefsMgr._FX is 0, the bullet's AudioSource is removed in Awake, before any Start
        // runs.
        if (PrefsMgr._FX == 0)
        {
            AudioSource s = gameObject.GetComponent<AudioSource>();
            if (s != null) DestroyObject(s);
        }
    }

    private void Start()
    {
		switch((TABLEINDEX)tableIndex)
		{
			case TABLEINDEX.BULLET_000:
				bulletBase = gameObject.AddComponent<BULLET_000>();
				break;
			case TABLEINDEX.BULLET_001:
				bulletBase = gameObject.AddComponent<BULLET_001>();
				break;
			case TABLEINDEX.BULLET_002:
				bulletBase = gameObject.AddComponent<BULLET_002>();
				break;
			case TABLEINDEX.BULLET_003:
				bulletBase = gameObject.AddComponent<BULLET_003>();
				break;
			case TABLEINDEX.BULLET_004:
				bulletBase = gameObject.AddComponent<BULLET_004>();
				break;
			case TABLEINDEX.BULLET_005:
				bulletBase = gameObject.AddComponent<BULLET_005>();
				break;
		}
    }
}
