/*
 * Keeps the main menu captions localized by fetching their text from TableMgr in every LateUpdate,
 * so any change in the returned text appears on the next frame with no other trigger. _Info needs
 * at least three entries, holding the gold, monthly gold and starter pack captions in that order.
 */
using UnityEngine;
using P31RestKit;
using Jayrock.Json;
using Jayrock.Json.Conversion;


public class Main : MonoBehaviour
{
    public UILabel questLable;
    public UILabel profileLable;
    public UILabel rankingLable;
    public UILabel storeLable;
    public UILabel techLabLable;
    public UILabel missionLable;

    public UILabel[] _Info;
    
    void LateUpdate()
    {
        _Info[0].text = TableMgr.Text_UIGetText(_Info[0], (int)TableMgr.eTEXT_UI.PURCHASE_GOLD);
        _Info[1].text = TableMgr.Text_UIGetText(_Info[1], (int)TableMgr.eTEXT_UI.PURCHASE_MONTHGOLD);
        _Info[2].text = TableMgr.Text_UIGetText(_Info[2], (int)TableMgr.eTEXT_UI.PURCHASE_STARTERPACK);

        questLable.text = TableMgr.Text_UIGetText(questLable, (int)TableMgr.eTEXT_UI.QUEST);
        profileLable.text = TableMgr.Text_UIGetText(profileLable, (int)TableMgr.eTEXT_UI.PROFILE);
        rankingLable.text = TableMgr.Text_UIGetText(rankingLable, (int)TableMgr.eTEXT_UI.RANKING);
        storeLable.text = TableMgr.Text_UIGetText(storeLable, (int)TableMgr.eTEXT_UI.STORE);
        techLabLable.text = TableMgr.Text_UIGetText(techLabLable, (int)TableMgr.eTEXT_UI.TECHLAB);
        missionLable.text = TableMgr.Text_UIGetText(missionLable, (int)TableMgr.eTEXT_UI.MISSION);
    }



}
