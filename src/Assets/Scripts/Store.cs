/*
 * Runs the fighter shop screen. StoreCtl.selectidx picks an entry in TableMgr.shop_fighter.
 * UpdateInof shows that entry's price, fighter stats and camp icon. LateUpdate reapplies the
 * localized labels and UpdateInof every frame, so a change to selectidx shows on the next frame.
 * On enable, the scroll list is sized for the user's group, its first pooled item is clicked and
 * the scroll is reset. GetTexture caches plane icons loaded from Resources.
 */
using UnityEngine;
using System.Collections.Generic;

public class Store : MonoBehaviour
{
	public UILabel[] _StoreLabel;

	public UILabel name;
    public UILabel hp;
    public UILabel MaxSpeed;
    public UILabel TurnRate;
    public UILabel avoidance;
    public UILabel price;

    public UISprite M;
    public UISprite G;

    public UISprite CampA;
    public UISprite CampC;

    public GameObject store;
    public GameObject store_info_popup;

	public Texture[] planes;

	public UILabel[] storeLable;
	public UILabel buyLable;
	
	public DynamicScroll _Scroll;
	public Transform _Selector;

	public Dictionary<string, Texture2D> _Texture = new Dictionary<string, Texture2D>();

	/// <summary>
	/// With HP 1200 and MaxHp 3000, this shows "1,200 / 3,000".
	/// </summary>
	private string format = "{0:n0} / {1:n0}";

	/// <summary>
	/// Registering in Awake makes the reference available before any Start method runs.
	/// </summary>
	void Awake()
	{
		TagMgr.Store = this;
	}

	void Start()
	{
		TagMgr.Store = this;

        UpdateInof();
	}

	void OnEnable()
	{
		GoStore();

		// Simulates a click on the first pooled item, so _ItemPool must not be empty when the
		// object is enabled.
		_Scroll._ItemPool[0].SendMessage("OnClick");

		_Scroll.PositionReset();
	}

    public void UpdateInof()
    {
        // A Price_Gold above zero shows the gold icon and price. Otherwise the M icon and Price_M
        // are shown.
        if (TableMgr.shop_fighter[StoreCtl.selectidx].Price_Gold > 0)
        {
            G.gameObject.SetActive(true);
            M.gameObject.SetActive(false);

            price.text = TableMgr.shop_fighter[StoreCtl.selectidx].Price_Gold.ToString("n0");
        }
        else
        {
            G.gameObject.SetActive(false);
            M.gameObject.SetActive(true);

            price.text = TableMgr.shop_fighter[StoreCtl.selectidx].Price_M.ToString("n0");
        }

        int idx = TableMgr.shop_fighter[StoreCtl.selectidx].FighterIndex;

        name.text = TableMgr.fighter[idx].Model;
        hp.text = string.Format(format, TableMgr.fighter[idx].HP, TableMgr.fighter[idx].MaxHp);
        // The second figure is MaxTopSpeed times 12, so 100 shows as 1,200 km.
        MaxSpeed.text = string.Format("{0:n0} / {1:n0} km", TableMgr.fighter[idx].TopSpeedUI, (TableMgr.fighter[idx].MaxTopSpeed * 12));
        TurnRate.text = TableMgr.fighter[idx].TurnRate.ToString("n0");

        // Groups other than 1 and 2 leave both camp icons as they were.
        if (TableMgr.shop_fighter[StoreCtl.selectidx].Group == 1)
        {
            CampA.gameObject.SetActive(true);
            CampC.gameObject.SetActive(false);
        }
        else if (TableMgr.shop_fighter[StoreCtl.selectidx].Group == 2)
        {
            CampA.gameObject.SetActive(false);
            CampC.gameObject.SetActive(true);
        }       
    }

	void LateUpdate()
	{
		storeLable[0].text = TableMgr.Text_UIGetText(storeLable[0], (int)TableMgr.eTEXT_UI.STORE);
		storeLable[1].text = TableMgr.Text_UIGetText(storeLable[1], (int)TableMgr.eTEXT_UI.STORE);
		buyLable.text = TableMgr.Text_UIGetText(buyLable, 106);
		
		_StoreLabel[0].text = TableMgr.Text_UIGetText(_StoreLabel[0], 28);
		_StoreLabel[1].text = TableMgr.Text_UIGetText(_StoreLabel[1], 29);
		_StoreLabel[2].text = TableMgr.Text_UIGetText(_StoreLabel[2], 30);
		_StoreLabel[3].text = TableMgr.Text_UIGetText(_StoreLabel[3], 32);
		_StoreLabel[4].text = TableMgr.Text_UIGetText(_StoreLabel[4], 214);
		
		UpdateInof();
	}
	
	public void GoInfo()
	{
		store.SetActive(false);
		store_info_popup.SetActive(true);
		// A count of 0 empties the scroll list while the info popup is showing.
		_Scroll.SetCnt(0);
		_Scroll.SetList();
	}
	
	public void GoStore()
	{
		store.SetActive(true);
		store_info_popup.SetActive(false);

		// A userGroup other than 1 or 2 keeps the previous count before SetList runs.
		switch(Constant.Instance.userGroup)
		{
		case 1:
			{
				_Scroll.SetCnt(TableMgr.shop_fighter_a.Count);
			}break;
		
		case 2:
			{
				_Scroll.SetCnt(TableMgr.shop_fighter_c.Count);
			}break;	
		}

		_Scroll.SetList();
	}

    public Texture2D GetTexture(string _Name)
	{
		// A failed load stores null, and later calls return that cached null without loading
		// again.
		if(!_Texture.ContainsKey(_Name))
		{
			Texture2D _Icon = Resources.Load("07_ui/icon/01_plane/"+_Name) as Texture2D;
            _Texture.Add(_Name, _Icon);
        }
        return _Texture[_Name];
	}
    
}
