using UnityEngine;

public class BattleZoneOnClick : MonoBehaviour {
	public int		idx;
    public UISprite gmImg;
	public UILabel	gmValue;
	public UISprite sprite;
	private Color color;
	public TweenColor tweenColor;
	private Color from;
	private Color to;

	private void Start () 
	{
		// Tween endpoints are copied before LateUpdate starts overwriting them on unselected
		// items.
		color = sprite.color;
		from = tweenColor.from;
		to = tweenColor.to;
		string cash = "CM_img_cash";
		string mission = "CM_img_mission";

		// The gold price is shown when it is positive; otherwise the mission price and icon are
		// shown.
		if(0 < TableMgr.item_consumable[idx].PriceGold)
		{
			gmValue.text = TableMgr.item_consumable[idx].PriceGold.ToString("n0");
			gmImg.spriteName = cash;
		}
		else
		{
			gmValue.text = TableMgr.item_consumable[idx].PriceM.ToString("n0");
			gmImg.spriteName = mission;
		}
	}

	/// <summary>
	/// Pause idx 가 자신의 idx 와 같으면 하얗게하고 아니면 원래 색으로 돌린다.
	/// </summary>
	private void LateUpdate () 
	{
		//idx 가 일치하면
		if(Pause.idx == idx)
		{
            tweenColor.from = from;
            tweenColor.to = to;

        }
        else
        {
            // Equal endpoints hold the tween at the base colour, so unselected items stop pulsing.
            tweenColor.from = color;
            tweenColor.to = color;
 
        }
    }

	///idx  변경 , 선택된 아이템의 정보를 갱신
	private void OnClick()
	{
		//idx 변경
		Pause.idx = idx;

		TagMgr.Pause.TextUpdate();//정보 갱신

        Debug.Log("Pause.idx : " + Pause.idx);
    }

}
