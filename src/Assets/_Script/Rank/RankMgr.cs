/*
 * Holds ranking data in four parallel lists, where entry i of _Ranking, _Lan, _Nick and _BP
 * belongs together. ListClear empties all four at once to keep them aligned.
 */
using UnityEngine;

using System.Collections.Generic ;

public class RankMgr : MonoBehaviour {
	
	private static RankMgr _Instance	= null ;
	public static RankMgr Instance {
		get { return _Instance ;  }
	}
	
    public List<int> _Ranking = new List<int>() ;
    public List<string> _Lan = new List<string>() ;
    public List<string> _Nick = new List<string>() ;
    public List<int> _BP = new List<int>() ;
	
	void Awake () {
		_Instance				= GetComponent<RankMgr>();
	}
    public void ListClear()
    {
        _Ranking.Clear() ;
	    _Lan.Clear() ;
	    _Nick.Clear() ;
	    _BP.Clear() ;
    }
}
