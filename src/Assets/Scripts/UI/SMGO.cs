using UnityEngine;

public class SMGO : MonoBehaviour
{
    public UILabel bp;
    public UILabel m;
    public UILabel gold;

    void LateUpdate()
    {
        int _BP = Constant.Instance.userBP.Self;
        if (0 >= _BP)
        {
            bp.text = _BP.ToString();
        }
        else
        {
            bp.text = _BP.ToString("n0");
        }

        _BP = Constant.Instance.userM.Self;
        if (0 >= _BP)
        {
            m.text = _BP.ToString();
        }
        else
        {
            m.text = _BP.ToString("n0");
        }

        _BP = Constant.Instance.userGold.Self;
        if (0 >= _BP)
        {
            gold.text = _BP.ToString();
        }
        else
        {
            gold.text = _BP.ToString("n0");
        }
    }
}
