/*
 * Works like RankingCtl but registers itself as TagMgr.RankingNationMyCtl. On Start it builds 50
 * player rows from rank_slot, stacked by Height below posY. SetRank shows as many rows as
 * RankMgr._Ranking has entries, capped at 50, and hides the rest. It reads the same RankMgr lists,
 * so it shows whatever RankMgr holds when it is called.
 */
using UnityEngine;
using System.Collections.Generic;

public class RankingNationMyCtl : MonoBehaviour
{
	public GameObject rank_slot;
    public float posY = 435f;
    public float Height = 48f;
    public UILabel myNickName;
	public UILabel myRank;
	public UILabel myScore;

    private List<GameObject> objs = new List<GameObject>();
	public List<RankOnClick> rankOnClick = new List<RankOnClick>();

	void Start()
	{
		TagMgr.RankingNationMyCtl = this;

		myNickName.text = string.Empty;
		myRank.text = string.Empty;
		myScore.text = string.Empty;
				
		Init();
	}

	void Init()
	{		
        for (int i = 0; i < 50; i++)
        {
            objs.Add(Instantiate(rank_slot, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject);
            objs[i].transform.parent = transform;
            objs[i].transform.localScale = new Vector3(1f, 1f, 1f);
            objs[i].transform.localPosition = new Vector3(0f, posY - i*Height, 0f);
            // The prefab must carry RankOnClick, or a null is added and later calls on that row
            // fail.
            rankOnClick.Add(objs[i].GetComponent<RankOnClick>());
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
            if (i < RankMgr.Instance._Ranking.Count)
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
