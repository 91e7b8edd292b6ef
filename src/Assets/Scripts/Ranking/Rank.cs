/*
 * Every frame, rewrites the ranking screen's five headings from the UI text table, so they follow
 * any change to that table.
 */
using UnityEngine;

public class Rank : MonoBehaviour
{
	public UILabel RankLabel;
	public UILabel Rank1Lable;
	public UILabel UpdateTime;
	public UILabel _Rank;
	public UILabel _Point;

	void LateUpdate()
	{
		RankLabel.text = TableMgr.Text_UIGetText(RankLabel, (int)TableMgr.eTEXT_UI.RANKING);
		Rank1Lable.text = TableMgr.Text_UIGetText(Rank1Lable, 39);
		UpdateTime.text = TableMgr.Text_UIGetText(UpdateTime, 133);

		_Rank.text = TableMgr.Text_UIGetText(_Rank, 231);
		_Point.text = TableMgr.Text_UIGetText(_Point, 232);
	}
}
