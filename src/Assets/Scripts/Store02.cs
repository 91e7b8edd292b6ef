/*
 * Every frame, sets the store heading and shows the ad cooldown overlay. The overlay stays visible
 * while no rewarded video is available, or while the current timestamp has not passed
 * PrefsMgr._ShowAD.
 */
using UnityEngine;

public class Store02 : MonoBehaviour
{
    public UILabel storeLable;
    public GameObject _ADCoolTime;
    public UILabel _CoolTime;

    private void LateUpdate()
    {
        storeLable.text = TableMgr.Text_UIGetText(storeLable, (int)TableMgr.eTEXT_UI.STORE);

        if (Supersonic.Agent.isRewardedVideoAvailable())
        {
            if (TableMgr.GetTimestamp() > PrefsMgr._ShowAD)
            {
                _ADCoolTime.SetActive(false);
            }
            else
            {
                _ADCoolTime.SetActive(true);
                // Shows the remaining difference through TableMgr.GetTime. For example, _ShowAD
                // 1000 and a timestamp of 940 pass 60.
                _CoolTime.text = TableMgr.GetTime((float)(PrefsMgr._ShowAD - TableMgr.GetTimestamp()));
            }
        }
        else
        {
            _ADCoolTime.SetActive(true);
        }       
    }
}
