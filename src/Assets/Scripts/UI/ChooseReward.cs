/*
 * Runs a pick-a-box reward screen over three boxes. SetData draws a reward row for the current
 * mission, then the player picks a box through FindRewardItem, or AutoChooseItem picks one; either
 * path goes to ChooseItem. The first pick rolls an amount for every reward slot and grants the
 * picked box's one. A retry, paid with currency or items in ChooseOnceAgain or granted after a
 * rewarded video in ChooseOnceADResult, reopens the mask so that ChooseSecondItem can grant one of
 * the two remaining rewards. itemCount, remainIndex, remainItems and selectedIndex carry the pick
 * state between these calls, Clear resets them, and each grant ends with SaveData.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ChooseReward : MonoBehaviour
{
    /// <summary>
    /// Three boxes are shown and at most two can pay out: the first pick and one retry pick, chosen
    /// from the two boxes left after the first.
    /// </summary>
    public const int ITEM_COUNT = 3;
    public const int REMAIN_ITEM_COUNT = ITEM_COUNT - 1;
    public const int CAN_SELECT_ITEM_COUNT = 2;        
    
    public Camera camera;    
    
    public GameObject reward;   
    public GameObject background;    
    public GameObject mask;	
    public GameObject touchArea;
    public GameObject[] boxes = new GameObject[ITEM_COUNT];
    public ParticleSystem[] effects = new ParticleSystem[ITEM_COUNT];
    public Texture normal;
    public Texture special;
    private MovePingPong move;

    /// <summary>
    /// Per-box materials taken from the box renderers in Start; their texture and color mark a box
    /// as normal, paid out or passed over.
    /// </summary>
    private Material[] buttons = new Material[ITEM_COUNT];
    public GameObject item;
    public GameObject firstButton;
	public GameObject secondButton;
    public GameObject lastButton;
    public UISprite[] items = new UISprite[ITEM_COUNT];
    public UILabel[] itemNames = new UILabel[ITEM_COUNT];	
    public UILabel Message;
    public UILabel AutoButton;
    public UILabel OneButton;
    public UILabel TwoButtonsLeft;
    public UILabel TwoButtonsRight;
    public UILabel TwoButtonsCenter;

    public UISprite retryItem;
    public UISprite retryItem02;

    /// <summary>
    /// Box positions left unpicked after the first pick; remainItems holds, at the same list
    /// position, the reward slot shown in that box.
    /// </summary>
    private List<int> remainIndex = new List<int>(REMAIN_ITEM_COUNT);
    private List<int> remainItems = new List<int>(REMAIN_ITEM_COUNT);		
    /// <summary>
    /// Boxes already paid out, added only after a grant gets past its range check.
    /// </summary>
    private List<int> selectedIndex = new List<int>(CAN_SELECT_ITEM_COUNT);
    /// <summary>
    /// Per reward slot, the [min, max] amount range parsed by GetRange; values holds the amount
    /// rolled for each slot on the first pick.
    /// </summary>
    private List<int[]> range = new List<int[]>(ITEM_COUNT);
    private int[] values = new int[ITEM_COUNT];    

    /// <summary>
    /// Row of missionReward_Info chosen by SetData; every reward, retry cost and range lookup reads
    /// it.
    /// </summary>
    private int index;


    /// <summary>
    /// Counts down from ITEM_COUNT as picks are made: 3 before any pick, 2 after the first, 1 after
    /// the second; the pick and retry methods check it to confirm the stage.
    /// </summary>
    private int itemCount;
	private bool isSelectedFirstItem;
	
	void Start ()
	{
		// The materials are cached before Clear runs, since Clear writes textures into them.
		TagMgr._ChooseReward = this;
        for (int i = 0; i < ITEM_COUNT; i++)
        {
            buttons[i] = boxes[i].GetComponent<MeshRenderer>().material;
            range.Add(new int[2]);
        }
        if(move == null)
        {
            move = mask.GetComponent<MovePingPong>();
        }
        
        Clear();
        SetData();
        TagMgr.SoundMgr.StopSoundGun();
        TagMgr.SoundMgr.StopSoundBoosterUp();
	}

    void OnEnable()
    {
        reward.SetActive(true); 
    }

    void OnDisable()
    {
        reward.SetActive(false);        
    }

    /// <summary>
    /// Steps active effects by unscaled time, so they keep animating while Time.timeScale is zero.
    /// </summary>
    void Update()
    {
        for (int i = 0; i < effects.Length; i++)
        {
            if (effects[i].gameObject.activeSelf)
            {
                effects[i].Simulate(Time.unscaledDeltaTime, true,false);
            }
        }
    }

    /// <summary>
    /// Resets textures and pick state; range and values are left as they are and are rewritten on
    /// the next first pick.
    /// </summary>
    public void Clear()
    {        
        for (int i = 0; i < ITEM_COUNT; i++)
        {
            buttons[i].SetTexture("_MainTex", normal);
        }
        index = 0;
        itemCount = 0;
        isSelectedFirstItem = false;
        remainIndex.Clear();
        remainItems.Clear();
        selectedIndex.Clear();
        item.SetActive(false);
    }
    
    private void SetData()
    {
		itemCount = ITEM_COUNT;
		
        // Picks a random entry of the mission's reward group and keeps the missionReward_Info row
        // it names; for a group {7, 9}, Range(0, 2) gives 0 or 1 and index becomes 7 or 9.
        Int16 episodeGroupId = TableMgr.mission[EpisodeCtl.CurrentMissionIdx()].Reward_Gacha;
        index = UnityEngine.Random.Range(0, TableMgr.missionRewardGroup[episodeGroupId].Count);
        index = TableMgr.missionRewardGroup[episodeGroupId][index];

        int retryItemIndex = TableMgr.missionReward_Info[index].retry_consume_type;
        // Retry cost type 1 uses the fixed retryItem sprite; any other type shows retryItem02 with
        // that item's image.
        if (retryItemIndex == 1)
        {
            retryItem.gameObject.SetActive(true);
            retryItem02.gameObject.SetActive(false);
        }
        else
        {
            retryItem.gameObject.SetActive(false);
            retryItem02.gameObject.SetActive(true);
            retryItem02.spriteName = TableMgr.item_info[retryItemIndex].imageName;
        }        

        Message.text = TableMgr.Text_UIGetText(Message, 125);
        TwoButtonsLeft.text = string.Format(TableMgr.Text_UIGetText(TwoButtonsLeft, 126), TableMgr.missionReward_Info[index].retry_consume_value);
        TwoButtonsRight.text = TableMgr.Text_UIGetText(TwoButtonsRight, (int)TableMgr.eTEXT_UI.OK);
        TwoButtonsCenter.text = TableMgr.Text_UIGetText(TwoButtonsCenter, 240);
        OneButton.text = TableMgr.Text_UIGetText(OneButton, (int)TableMgr.eTEXT_UI.OK);
        AutoButton.text = TableMgr.Text_UIGetText(AutoButton, 131);

        // The second and last button sets stay hidden until picks are made, while the moving mask
        // and background cover the boxes.
        secondButton.SetActive(false);
        lastButton.SetActive(false);
        move.enabled = true;
        background.SetActive(true);
        mask.SetActive(true);
    }

    public void ReadyToSelect()
    {
        touchArea.SetActive(true);
        firstButton.SetActive(true);
    }

    public void AutoChooseItem()
    {
        // Before the first pick remainIndex is empty and Range(0, 3 - 0) gives box 0, 1 or 2;
        // after it, one of the two remaining boxes is drawn.
        touchArea.SetActive(false);
        int value;
        if (remainIndex.Count > 0)
        {
            int idx = UnityEngine.Random.Range(0, remainIndex.Count);
            value = remainIndex[idx];
        }
        else
        {
            int idx = UnityEngine.Random.Range(0, itemCount - selectedIndex.Count);
            value = idx;
        }
        ChooseItem(value);
    }

    public void FindRewardItem()
    {
        touchArea.SetActive(false);
        TagMgr.SoundMgr.PlaySoundGun(24);
        Invoke("StopGunSound", 1.0f);
        // Casts a ray through the mask's on-screen position, so the box under the moving mask is
        // picked; a hit counts only on a RewardItem collider named BOOTY_ plus a number, e.g.
        // BOOTY_2 picks box 2.
        Ray ray = camera.ScreenPointToRay(camera.WorldToScreenPoint(mask.transform.position));
        RaycastHit hitInfo;
        if (Physics.Raycast(ray, out hitInfo, float.PositiveInfinity))
        {
            if (hitInfo.collider != null && hitInfo.collider.CompareTag("RewardItem"))
            {
                int idx = 0;
                if (Int32.TryParse(hitInfo.collider.gameObject.name.Replace("BOOTY_", System.String.Empty), out idx))
                {
                    // Disabling the collider keeps the same box from being hit again.
                    hitInfo.collider.enabled = false;
                    ChooseItem(idx);
                    return;
                }
            }
        }
        // On a miss the touch area comes back so the player can try again.
        touchArea.SetActive(true);        
    }
	private void StopGunSound()
	{
		TagMgr.SoundMgr.StopSoundGun();
	}
	
    private void ChooseItem(int idx)
    {
        // Rejects out-of-range boxes and boxes already paid out; valid picks go to the first or
        // second pick and then swap the mask for the item view.
        if(idx<0 || idx>=ITEM_COUNT || selectedIndex.Contains(idx))
        {
            print("Error ChooseReward function.");
            return;
        }

        if (isSelectedFirstItem)
        {
            ChooseSecondItem(idx);
        }
        else
        {
            ChooseFirstItem(idx);
        }

        move.enabled = false;
        mask.SetActive(false);
        background.SetActive(false);
        item.SetActive(true);
    }

    public void ChooseOnceAD()
    {
        SupersonicManager.Instance.ShowRewardedVideo(TableMgr.RewardType.ChooseReward);
    }

    public void ChooseOnceADResult()
    {
        // Runs only in the state after one pick: itemCount 2, fewer than two boxes paid out and
        // two boxes remaining.
        if (itemCount != CAN_SELECT_ITEM_COUNT || selectedIndex.Count >= CAN_SELECT_ITEM_COUNT || remainIndex.Count != CAN_SELECT_ITEM_COUNT)
        {
            print("Error ChooseOnceAgain function.");
            return;
        }

        // Dims the first prize box and stops its effect, then shows the mask and first button
        // again so the next pick goes to ChooseSecondItem.
        buttons[selectedIndex[0]].color = new Color32(0, 0, 0, 255);
        effects[selectedIndex[0]].gameObject.SetActive(false);
        effects[selectedIndex[0]].Stop();

        touchArea.SetActive(true);
        move.enabled = true;
        item.SetActive(false);
        mask.SetActive(true);
        background.SetActive(true);
        firstButton.SetActive(true);
        lastButton.SetActive(false);
        secondButton.SetActive(false);

        SaveData();
    }

    public void ChooseOnceAgain()
    {
        int retryValue = TableMgr.missionReward_Info[index].retry_consume_value;
        int retryItemIndex = TableMgr.missionReward_Info[index].retry_consume_type;
        int retryItemType = TableMgr.item_info[retryItemIndex].ItemType;
        // Charges the retry cost by the cost item's type: 1 from userM, 2 from gold, 3 from the
        // stock of that item. A shortage of userM or gold opens a popup and stops; a shortage of
        // items stops with no popup; other types charge nothing.
        switch (retryItemType)
        {
            case 1:
                if (Constant.Instance.userM.Self < retryValue)
                {
                    TagMgr.GameUIMgr.CreatePopup(4);
                    return;
                }
                Constant.Instance.UpdateUser(Constant.Instance.userBP.Self, Constant.Instance.userM.Self - retryValue, Constant.Instance.userGold.Self);
                break;
            case 2:
                if (Constant.Instance.userGold.Self < retryValue)
                {
                    TagMgr.GameUIMgr.CreatePopup(3);
                    return;
                }
                Constant.Instance.UpdateUser(Constant.Instance.userBP.Self, Constant.Instance.userM.Self, Constant.Instance.userGold.Self - retryValue);
                break;
            case 3:
                if (Constant.Instance.userItems[retryItemIndex] < retryValue)
                    return;

                Constant.Instance.UserSetItem(retryItemIndex, Constant.Instance.userItems[retryItemIndex] - retryValue);
                break;
        }


        // Same stage check as ChooseOnceADResult.
        if (itemCount != CAN_SELECT_ITEM_COUNT || selectedIndex.Count >= CAN_SELECT_ITEM_COUNT || remainIndex.Count != CAN_SELECT_ITEM_COUNT)
        {
            print("Error ChooseOnceAgain function.");
            return;
        }

        buttons[selectedIndex[0]].color = new Color32(0, 0, 0, 255);
        effects[selectedIndex[0]].gameObject.SetActive(false);
        effects[selectedIndex[0]].Stop();

        touchArea.SetActive(true);
        move.enabled = true;
        item.SetActive(false);
        mask.SetActive(true);
        background.SetActive(true);
        firstButton.SetActive(true);
        lastButton.SetActive(false);
        secondButton.SetActive(false);

        SaveData();
    }

    public void OnClickOK()
    {
        // With an interstitial ready it is shown and nothing else happens here; otherwise the
        // state is cleared and the game returns to the landing screen.
        if (Supersonic.Agent.isInterstitialReady())
        {
            SupersonicManager.Instance.ShowInterstitial();
        }
        else
        {
            Clear();
            TagMgr.GameUIMgr.InGame_GoLanding();
        }
    }

    /// <summary>
    /// Grants the amount rolled for reward slot valueIndex and marks box chooseIndex. The highlight
    /// and effect come before the range check, so a value outside the range still lights the box
    /// but grants nothing and leaves selectedIndex unchanged.
    /// </summary>
    private void ProcessChoosedItem(int chooseIndex, int itemIndex, int valueIndex)
    {
        int value = values[valueIndex];
        buttons[chooseIndex].SetTexture("_MainTex", special);
        effects[chooseIndex].gameObject.SetActive(true);
        effects[chooseIndex].Play();

        if (range[valueIndex][0] > value || range[valueIndex][1] < value)
        {
            print("Error ProcessChoosedItem function.");
            return;
        }

        int itemType = TableMgr.item_info[itemIndex].ItemType;
        switch (itemType)
        {
            case 1:
                // For types 1 and 2 the floor at zero applies to the new sum, e.g. userM -5 plus
                // 100 gives 95; the balances passed through unchanged are floored at zero on their
                // own.
                int oldBP1 = Constant.Instance.userBP.Self < 0 ? 0 : Constant.Instance.userBP.Self;
                int newM1 = Constant.Instance.userM.Self + value < 0 ? 0 : Constant.Instance.userM.Self + value;
                int oldGold1 = Constant.Instance.userGold.Self < 0 ? 0 : Constant.Instance.userGold.Self;
                Constant.Instance.UpdateUser(oldBP1, newM1, oldGold1);
                break;
            case 2:
                int oldBP2 = Constant.Instance.userBP.Self < 0 ? 0 : Constant.Instance.userBP.Self;
                int oldM2 = Constant.Instance.userM.Self < 0 ? 0 : Constant.Instance.userM.Self;
                int newGold2 = Constant.Instance.userGold.Self + value < 0 ? 0 : Constant.Instance.userGold.Self + value;

                Constant.Instance.UpdateUser(oldBP2, oldM2, newGold2);
                break;
            default:
                // For other types the stored count is floored first, so -5 plus 100 gives 100.
                int newItem = (Constant.Instance.userItems[itemIndex] < 0 ? 0 : Constant.Instance.userItems[itemIndex]) + value;
                Constant.Instance.UpdateItem(itemIndex, newItem);
                break;
        }
        
        // Saves before the box is recorded as paid out.
        SaveData();
        selectedIndex.Add(chooseIndex);
    }


    private void SaveData()
    {        
        TableMgr.SaveForEncrypt(true);
    }

    private void ChooseFirstItem(int chooseIndex)
    {
        // itemCount is decremented before the check, so it must be 3 on entry.
        if ((itemCount -= 1) != CAN_SELECT_ITEM_COUNT)
        {
            print("Error ChooseFirstItem function.");
            return;
        }   

        firstButton.SetActive(false);
		secondButton.SetActive(true);
        lastButton.SetActive(false);

        // Pairs each box i with reward slot shuffle[i], rolls a value for every slot, grants the
        // picked box's slot and records the other two; e.g. with shuffle {2, 0, 1} and box 1
        // picked, slot 0 is granted and remainIndex {0, 2} pairs with remainItems {2, 1}.
        int[] shuffle = Shuffle.ShuffleIndex(ITEM_COUNT);
        for (int i = 0; i < ITEM_COUNT; i++)
        {
            GetRange(shuffle[i]);
            // The upper bound is passed as max + 1, and a random element of the returned array
            // becomes that slot's value.
            int[] v = Shuffle.ShuffleData(range[shuffle[i]][0], range[shuffle[i]][1] + 1);    //values ( int )
            values[shuffle[i]] = v[UnityEngine.Random.Range(0, v.Length)];
            int itemIndex = TableMgr.missionReward_Info[index].reward_types[shuffle[i]];
            if (i == chooseIndex)
            {
                ProcessChoosedItem(chooseIndex, itemIndex, shuffle[i]);
            }
            else
            {
                remainIndex.Add(i);
                remainItems.Add(shuffle[i]);
            }

            // All three boxes get their sprite and text here, unpicked ones included.
            items[i].spriteName = TableMgr.item_info[itemIndex].imageName;
            itemNames[i].text = GetItemText(itemIndex, shuffle[i]);
        }
        isSelectedFirstItem = true;
        
    }

    private void ChooseSecondItem(int chooseIndex)
    {
        // Needs itemCount 2 on entry and a box left from the first pick; the values rolled in
        // ChooseFirstItem are reused and only the ranges are parsed again.
        if ((itemCount -= 1) != 1 || !remainIndex.Contains(chooseIndex))
        {
            print("Error ChooseSecondItem function.");
            return;
        }

        firstButton.SetActive(false);
        secondButton.SetActive(false);
        lastButton.SetActive(true);
        // Lights up again the first prize box that the retry dimmed.
        buttons[selectedIndex[0]].color = new Color32(255, 255, 255, 255);
        effects[selectedIndex[0]].gameObject.SetActive(true);
        effects[selectedIndex[0]].Play();

        for (int i = 0; i < CAN_SELECT_ITEM_COUNT; i++)
        {
            GetRange(remainItems[i]);
            int itemIndex = TableMgr.missionReward_Info[index].reward_types[remainItems[i]];
            if (remainIndex[i] == chooseIndex)
            {
                ProcessChoosedItem(chooseIndex, itemIndex, remainItems[i]);
            }
            else
            {
                // The box not picked in the second round is dimmed.
                buttons[remainIndex[i]].color = new Color32(0, 0, 0, 255);
            }

            items[remainIndex[i]].spriteName = TableMgr.item_info[itemIndex].imageName;
            itemNames[remainIndex[i]].text = GetItemText(itemIndex, remainItems[i]);
        }
    }

    private string GetItemText(int itemIndex, int idx)
    {
        // Types 1 and 2 show the amount with digit grouping ("n0", e.g. 12000 as 12,000 in an
        // English culture); other types show the item name and the plain amount.
        int itemType = TableMgr.item_info[itemIndex].ItemType;
        switch (itemType)
        {
            case 1:
                return string.Format(TableMgr.Text_UIGetText(null, 129), values[idx].ToString("n0"));
            case 2:
                return string.Format(TableMgr.Text_UIGetText(null, 130), values[idx].ToString("n0"));
            default:
                return string.Format(TableMgr.Text_UIGetText(null, 128), TableMgr.Item_Info_Name(null, itemIndex), values[idx]);
        }        
    }

    private void GetRange(int idx)
    {
        // Parses the reward_vaules entry for slot idx into a new two-element array through
        // TableMgr.ConvertString and stores it as that slot's [min, max].
        int[] temp = new int[2];
        TableMgr.ConvertString(ref temp, ref TableMgr.missionReward_Info[index].reward_vaules[idx]);
        range[idx] = temp;
    }
}
