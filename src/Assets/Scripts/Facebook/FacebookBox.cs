/*
 * Shows Facebook friends who can be invited, fetched from the Graph API in pages of 25.
 * Visible(true) clears _Name and _ID, resets to page 0 and requests the first page.
 * FriendsCallback appends the results and stores the before/after cursors and whether next and
 * previous pages exist. Click_Left and Click_Right use those cursors to fetch the neighbouring
 * page. _BtnEnable is false while a request is pending, so paging clicks are ignored until the
 * callback runs.
 */
using UnityEngine;

using System.Collections.Generic ;

using Facebook.Unity ;
using Facebook.MiniJSON ;

public class FacebookBox : MonoBehaviour {
	
	private static FacebookBox _Instance;
	public static FacebookBox Instance {
		get { return _Instance;}
	} 
	
	public GameObject 	_Visible ;
	public DynamicScroll	_Scroll ;
	public UILabel[] 	_Label ;
	
	/// <summary>
	/// _Name and _ID stay index-aligned: entry i of each comes from the same friend record.
	/// FacebookItem rows index both lists with the same number.
	/// </summary>
	public List<string>		_Name 					= new List<string>() ;
	public List<string>		_ID 					= new List<string>() ;
	
	private int				_Page ;
	
	private string 			_Before 				= string.Empty ;
	private string 			_After 					= string.Empty ;
	private bool 			_Next ;
	private bool 			_Previous ;

	private bool			_BtnEnable ;

	#region Function =============
	void Awake () {
		_Instance				= GetComponent<FacebookBox>();
	}

	public void Visible( bool _OnOff ){
		
		_Visible.SetActive( _OnOff ) ;
		
		if( _OnOff ) {
			SetScreen() ;
		}
	}


	public void SetCnt(){
		
		// Shows the stored invite count against a fixed cap of 5, the same cap FacebookItem checks
		// before it sends an invite.
		_Label[3].text = PrefsMgr._InviteCnt + "/" + 5 ;
		
	}


	void SetScreen(){

		_BtnEnable = false ;
		
		_Name.Clear() ; 
		_ID.Clear() ;

		_Page	= 0 ;

		SetCnt() ;

		_Label[4].text = (_Page+1).ToString() ;
		
		_Scroll.SetCnt( 0 ) ;
		_Scroll.SetList() ;
		_Scroll.PositionReset() ;

		FB.API ("me/invitable_friends?limit=25", HttpMethod.GET, FriendsCallback);
		
	}

	void FriendsCallback(IResult result)

	{	
		if (result.Error == null)
		{
			var data 	= SimpleJSON.JSON.Parse(result.RawResult);
			for( int i = 0 ; i < data["data"].Count ; i++ ){
				_Name.Add( (string)data["data"][i]["name"] ) ;
				_ID.Add( (string)data["data"][i]["id"] ) ;
			}
			
			_Before 		= (string)data["paging"]["cursors"]["before"] ;
			_After  		= (string)data["paging"]["cursors"]["after"] ;
			
			if( data["paging"]["next"] == null ) {
				_Next		= false ;
			} else {
				_Next		= true ;
			}
			
			if( data["paging"]["previous"] == null ) {
				_Previous	= false ;	
			} else {
				_Previous	= true ;	
			}
			
		} else {
			// On error the panel closes. The lists were already cleared before the request, so the
			// scroll count below becomes 0 and the buttons are enabled again.
			Click_Close() ;
		}
		
		_Scroll.SetCnt( _Name.Count ) ;
		_Scroll.SetList() ;

		_BtnEnable = true ;
	}
	
	

	/// <summary>
	/// Deserializes the text with MiniJSON and maps each entry's id to its name under "data". A
	/// duplicate id keeps the last name, and a missing "data" key returns an empty dictionary.
	/// </summary>
	public static Dictionary<string, string> Parsing (string text) {
		Debug.Log ("parsing " + text);
		Dictionary<string, object> dict = (Dictionary<string, object>)Json.Deserialize (text);
		object data;
		
		List<object> dataList = new List<object> ();
		Dictionary<string, string> friends = new Dictionary<string, string> ();
		
		if (dict.TryGetValue ("data", out data)) {
			dataList 		= (List<object>)dict ["data"];
			if (dataList.Count > 0) {
				for (int i = 0; i < dataList.Count; i++) {
					Dictionary<string, object> entry = (Dictionary<string, object>)dataList [i];        
					friends [(string)entry ["id"]] = (string)entry ["name"];
				}
			}
		}       
		return friends;
		
	}
	#endregion
	
	#region Input ================
	public void Click_Close() {
		Visible( false ) ;
	}
	
	public void Click_Left(){

		if( _Previous && _BtnEnable ) {

			_BtnEnable = false ;

			_Name.Clear() ; 
			_ID.Clear() ;
			
			_Page-- ;
			_Label[4].text = (_Page+1).ToString() ;

			_Scroll.SetCnt( 0 ) ;
			_Scroll.SetList() ;
			_Scroll.PositionReset() ;

			FB.API ("me/invitable_friends?limit=25&before=" + _Before, HttpMethod.GET, FriendsCallback);

		}

	}

	public void Click_Right(){
		if( _Next && _BtnEnable ) {

			_BtnEnable = false ;

			_Name.Clear() ; 
			_ID.Clear() ;

			_Page++ ;
			_Label[4].text = (_Page+1).ToString() ;

			_Scroll.SetCnt( 0 ) ;
			_Scroll.SetList() ;
			_Scroll.PositionReset() ;

			FB.API ("me/invitable_friends?limit=25&after=" + _After, HttpMethod.GET, FriendsCallback);
		
		}

	}
	#endregion

}
