/*
 * Every frame, shows the user's BP, M and gold from Constant.Instance.
 */
using UnityEngine;

public class SMGO : MonoBehaviour
{
    public UILabel bp;
    public UILabel m;
    public UILabel gold;

    void LateUpdate()
    {
        int _Value = Constant.Instance.userBP.Self;
        // Only positive values get "n0" separators, so 25000 shows as 25,000. Zero and negative
        // values use plain ToString, so −1500 shows as -1500.
        if (0 >= _Value)
        {
            bp.text = _Value.ToString();
        }
        else
        {
            bp.text = _Value.ToString("n0");
        }

        _Value = Constant.Instance.userM.Self;
        if (0 >= _Value)
        {
            m.text = _Value.ToString();
        }
        else
        {
            m.text = _Value.ToString("n0");
        }

        _Value = Constant.Instance.userGold.Self;
        if (0 >= _Value)
        {
            gold.text = _Value.ToString();
        }
        else
        {
            gold.text = _Value.ToString("n0");
        }
    }
}
