/*
 * Sets which fighter shop entries appear and the starting shared selection. Each entry of objects
 * matches the shop_fighter row with the same index, so it needs at least
 * TableMgr.shop_fighter.Count elements.
 */
using UnityEngine;

public class StoreCtl : MonoBehaviour
{
	public GameObject[] objects;
    public static int selectidx = 0;
    public static bool isPress;

    private void Awake()
	{
		TagMgr.StoreCtl = this;

        Reset();
	}

    /// <summary>
    /// Shows only the entries whose Group equals the user's group. selectidx becomes 0 for group 1,
    /// or half the shop count for group 2, so 10 entries give 5. Any other group leaves objects and
    /// selectidx untouched.
    /// </summary>
    public void Reset()
    {
        for (int i = 0; i < TableMgr.shop_fighter.Count; ++i)
        {
            if (Constant.Instance.userGroup == 1)
            {
                if (TableMgr.shop_fighter[i].Group != Constant.Instance.userGroup)
                {
                    objects[i].SetActive(false);
                }
                else
                {
                    objects[i].SetActive(true);
                }

                selectidx = 0;
            }
            else if(Constant.Instance.userGroup == 2)
            {
                if (TableMgr.shop_fighter[i].Group != Constant.Instance.userGroup)
                {
                    objects[i].SetActive(false);
                }
                else
                {
                    objects[i].SetActive(true);
                }

                selectidx = TableMgr.shop_fighter.Count / 2;
            }
        }
    }
}
