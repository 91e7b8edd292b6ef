/*
 * Pause panel that shows the selected consumable item's name and description, along with localized
 * button labels. Every frame, it also switches on the buyOff overlay when that item could not help
 * the plane right now. One case is a full ammo load, another is full HP, a third is an evade timer
 * already at or above the item's service time, and a fourth is protection already switched on. The
 * component registers itself in TagMgr, so other code can reach it and call TextUpdate after
 * changing idx.
 */
using UnityEngine;

public class Pause : MonoBehaviour
{
    public UILabel itemTitle;
    public UILabel itemInfo;
    public UILabel gyroSet;
    public UILabel AbortMission;
    public UILabel continueLable;
    public UILabel buy;
    public UILabel VirtualPADSetting;
    public GameObject buyOff;

    /// <summary>
    /// Static, so the selected table row is shared by every Pause instance; it indexes
    /// TableMgr.item_consumable, and Start puts it back to 3 each time a panel starts.
    /// </summary>
    public static int idx = 3;

    void Awake()
    {
        // Done in Awake so TagMgr.Pause is set before Start runs.
        TagMgr.Pause = this;
    }

    void Start()
    {
        idx = 3;
        buyOff.SetActive(false);
        TextUpdate();
    }

    /// <summary>
    /// Reads the name and description for the current idx; Update only toggles buyOff, so anything
    /// that changes idx must call this again to refresh the text.
    /// </summary>
    public void TextUpdate()
    {
        itemTitle.text = TableMgr.Item_Consumable_Name(idx);
        itemInfo.text = TableMgr.Item_Consumable_Desc(idx);
        gyroSet.text = TableMgr.Text_UIGetText(gyroSet, 108);
        AbortMission.text = TableMgr.Text_UIGetText(AbortMission, 50);
        continueLable.text = TableMgr.Text_UIGetText(continueLable, 51);
        buy.text = TableMgr.Text_UIGetText(buy, 106);
        VirtualPADSetting.text = TableMgr.Text_UIGetText(VirtualPADSetting, 173);
    }

    void Update()
    {
        // Item types 3, 5, 7, 8, 9 and any unlisted type leave buyOff as it was last set rather
        // than clearing it.
        switch (TableMgr.item_consumable[idx].ItemType)
        {
            case 1:
                // Buying is blocked only when both counts are at capacity, e.g. bombs 4 of 4 but
                // missiles 2 of 6 leaves buyOff off.
                if (TagMgr.AirplaneCtl.bombCnt >= TagMgr.AirplaneCtl.bombLoad
                    && TagMgr.AirplaneCtl.missileCnt >= TagMgr.AirplaneCtl.rocketLoad)
                {
                    buyOff.SetActive(true);
                }
                else
                {
                    buyOff.SetActive(false);
                }
                break;
            case 2:
                // Current hp is compared with the HP column of the fighter row for this plane's
                // tableIndex.
                if (TagMgr.AirplaneCtl.hp >= TableMgr.fighter[TagMgr.AirplaneCtl.tableIndex].HP)
                {
                    buyOff.SetActive(true);
                }
                else
                {
                    buyOff.SetActive(false);
                }
                break;
            case 3:
                break;
            case 4:
                if (TagMgr.AirplaneCtl.AvoidabilityTime >= TableMgr.item_consumable[idx].ServiceTime)
                {
                    buyOff.SetActive(true);
                }
                else
                {
                    buyOff.SetActive(false);
                }
                break;
            case 5:
                break;
            case 6:
                if (TagMgr.MissionClear.Protect_OnOff)
                {
                    buyOff.SetActive(true);
                }
                else
                {
                    buyOff.SetActive(false);
                }
                break;
            case 7:
                break;
            case 8:
                break;
            case 9:
                break;
        }
    }
}
