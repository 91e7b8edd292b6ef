/*
 * Every frame, rewrites the gyro setting label from the UI text table.
 */
using UnityEngine;

public class Gyrosetting : MonoBehaviour
{
    public UILabel settingLable;
    void LateUpdate()
    {
        settingLable.text = TableMgr.Text_UIGetText(settingLable, (int)TEXT_IDX_UI.UI112_GYROSETTING);
    }
}
