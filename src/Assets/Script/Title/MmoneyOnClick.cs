/*
 * A purchase button for a currency pack that shows the pack's gold price and amount from the
 * exchange table, and on click records its index in StoreCtl and hands the purchase to whichever
 * UI manager belongs to the current scene.
 */
using UnityEngine;

public class MmoneyOnClick : MonoBehaviour 
{
	public int idx;
	public UILabel g;
	public UILabel m;
	public UILabel bonus;
	
	void Start()
	{
		// Entries are read at idx + 6, so idx 0 uses exchange entry 6; the amount comes from the
		// consumable item that entry references.
		g.text = TableMgr.shop_exchange[idx + 6].Price_Gold.ToString("n0");
		m.text = TableMgr.item_consumable[TableMgr.shop_exchange[idx + 6].ItemIndex].Mmoney.ToString("n0");
	}
	
	void OnEnable()
	{
		if (bonus != null)
		{
			bonus.text = TableMgr.Text_UIGetText(bonus, 229);
		}
	}
	
	void OnClick()
	{
		StoreCtl.selectidx = idx;
		
		Debug.Log("StoreCtl.selectidx : " + StoreCtl.selectidx);
		
		// Any scene other than "MainUIScene" goes through the in-game UI manager.
		if(Application.loadedLevelName =="MainUIScene")
		{
			TagMgr.MainUIMgr.GetMMoney();
		}
		else
		{
			TagMgr.GameUIMgr.GetMMoney();
		}
	}
}
