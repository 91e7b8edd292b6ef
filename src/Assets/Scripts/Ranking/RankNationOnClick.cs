/*
 * Represents one row of the nation ranking list. Init blanks the row and hides the star. Each
 * SetText overload fills it, either from its arguments or from RankMgr's lists at a row index. The
 * flag sprite uses the same string as the nation label.
 */
using UnityEngine;

public class RankNationOnClick : MonoBehaviour
{
	public int idx;
	
	public UILabel ranking;
	public UILabel nationLable;
	public UISprite nationSprite;
	public UILabel score;
	public UISprite star;
	
	void OnClick()
	{
		
	}
	
	public void Init()
	{
		if(null != ranking)
			ranking.text = string.Empty;
		
		if(null != nationLable)
			nationLable.text = string.Empty;
		
		if(null != nationSprite)
        { 
            nationSprite.spriteName = string.Empty;
        }
		
		if(null != score)    
			score.text = string.Empty;
		
		if(null != star)    
			star.enabled = false;
	}
	
	
	
	public void SetText(string nation, double sc, int num)
	{
		if(null != star)
			star.enabled = true;

		if(null != ranking)
		{
			ranking.text = num.ToString("#,###");
		}
		
		if(null != score)
		{
			// "#,###" turns 0 into an empty string, so a zero score uses plain ToString and shows
			// 0. A score of 1234567 shows as 1,234,567.
			if(0 != sc)
			{
				score.text = sc.ToString("#,###");
			}
			else
			{
				score.text = sc.ToString();
			}
		}
		
		if(null != nationLable)
			nationLable.text = nation;
		
		if(null != nationSprite)
        {
            nationSprite.spriteName = nationLable.text;
        }

	}
	
	/// <summary>
	/// _Num must be a valid index into RankMgr's _Ranking, _BP and _Lan lists. Unlike the other
	/// methods, this overload does not check for null references. "#,##0" shows zero as 0.
	/// </summary>
	public void SetText(int _Num)
	{
        star.enabled = true;

        ranking.text = RankMgr.Instance._Ranking[_Num].ToString("#,##0");

        score.text = RankMgr.Instance._BP[_Num].ToString("#,##0");

        nationLable.text = RankMgr.Instance._Lan[_Num];

        nationSprite.spriteName = nationLable.text;
	}
}
