/*
 * Represents one player row of a ranking list: rank, nickname, score and nation flag. Init blanks
 * the row. SetText fills it from arguments or from RankMgr's lists at an index. The sprite name is
 * copied from the nation label text.
 */
using UnityEngine;

public class RankOnClick : MonoBehaviour
{
	public int idx;

	public UILabel ranking;
	public UILabel nationLable;
	public UISprite nationSprite;
	public UILabel name;
	public UILabel score;
	public UISprite star;

	void OnClick()
	{
		
	}

	public void Init()
	{
		ranking.text = string.Empty;

		nationLable.text = string.Empty;
		nationSprite.spriteName = string.Empty;

		name.text = string.Empty;
		score.text = string.Empty;

		star.enabled = false;
	}
	
	public void SetText(int num, double sc, string nick, string lan)
	{
	    star.enabled = true;
	    ranking.text = num.ToString("#,###");
    
	    name.text = nick;

        // A zero score uses plain ToString because "#,###" would print nothing for 0.
        if (0 != sc)
            score.text = sc.ToString("#,###");
        else
            score.text = sc.ToString();

	    nationLable.text = lan;

		nationSprite.spriteName = nationLable.text;
	}

    /// <summary>
    /// _Num must index the _Ranking, _Nick, _BP and _Lan lists of RankMgr.
    /// </summary>
    public void SetText(int _Num)
	{
        star.enabled = true;
		ranking.text = RankMgr.Instance._Ranking[_Num].ToString("#,##0");
		name.text = RankMgr.Instance._Nick[_Num];

        score.text = RankMgr.Instance._BP[_Num].ToString("#,##0");

        nationLable.text = RankMgr.Instance._Lan[_Num];

        nationSprite.spriteName = nationLable.text;
    }
}
