/*
 * On Start, clears the player's summary and the three top entries, sets the player's flag from
 * Constant.Instance.userLan, and builds 47 nation rows from the rank_slot prefab. SetRank fills
 * rows up to RankMgr._Ranking.Count, capped at 47, through RankNationOnClick.SetText(int) and
 * hides the rest. InitRankOnClick blanks every row.
 */
using UnityEngine;
using System.Collections.Generic;

public class RankingNationCtl : MonoBehaviour
{
	public GameObject rank_slot;
	public UILabel myNickName;
	public UISprite myNation;
	public UILabel myRank;
	public UILabel myScore;
    public float posY = 435f;
    public float Height = 48f;
    public UISprite[] nation = new UISprite[3];
	public UILabel[] name = new UILabel[3];
	public UILabel[] score = new UILabel[3];

	private List<GameObject> objs = new List<GameObject>();
	public List<RankNationOnClick> rankOnClick = new List<RankNationOnClick>();
	
	void Start()
	{
		TagMgr.RankingNationCtl = this;

		// Only myNickName is null-checked. myNation, myRank and myScore must be assigned.
		if(myNickName != null)
		{
			myNickName.text = string.Empty;
		}
		myNation.spriteName = Constant.Instance.userLan;
		myRank.text = string.Empty;
		myScore.text = string.Empty;

        // The loop runs to nation.Length, so name and score need at least that many elements.
        for (int i = 0; i < nation.Length; ++i)
		{
			nation[i].spriteName = string.Empty;
			name[i].text = string.Empty;
			score[i].text = string.Empty;
		}
		
		Init();
	}
	
	void Init()
	{
		for(int i = 0; i < 47; ++i)
		{
            objs.Add(Instantiate(rank_slot, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject);
            objs[i].transform.parent = transform;
            objs[i].transform.localScale = new Vector3(1f, 1f, 1f);
            // Rows step down by Height from posY. With the defaults, row 46 lands at 435 − 46·48 =
            // −1773.
            objs[i].transform.localPosition = new Vector3(0f, posY - i * Height, 0f);
			rankOnClick.Add(objs[i].GetComponent<RankNationOnClick>());
		}
	}
	
	public void InitRankOnClick()
	{
		for(int i = 0; i < rankOnClick.Count; ++i)
		{
			rankOnClick[i].Init();
		}
	}
	
	public void SetRank()
	{		
		for(int i = 0; i < rankOnClick.Count; ++i)
		{
			// Rows beyond the number of ranking entries are hidden, not cleared.
			if(i < RankMgr.Instance._Ranking.Count)
			{
				rankOnClick[i].SetText(i);
				rankOnClick[i].gameObject.SetActive(true);
			}
			else
			{
				rankOnClick[i].gameObject.SetActive(false);
			}
		}
	}
}
