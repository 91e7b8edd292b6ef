/*
 * A row in the invite list. SetItem reads its index from the GameObject's name, which must parse
 * as an integer, and shows the matching FacebookBox name. Click_Invite sends an app request to
 * that friend's ID, unless the name is already recorded or 5 invites are used. A response that was
 * not cancelled records the name, calls UdateUserAir for 1 and 9, adds 10 gold and saves.
 */
using UnityEngine;

using System.Collections.Generic ;

using Facebook.Unity ;

public class FacebookItem : MonoBehaviour {
	
	public int		_Num ;
	
	public UILabel[]	_Label ;
	
	void SetItem(){
		_Num	= int.Parse( transform.name ) ;
		_Label[0].text = FacebookBox.Instance._Name[_Num] ;
	}

	#region Input ================
	public void Click_Invite() {
		if( PrefsMgr._InviteFirend.Contains( FacebookBox.Instance._Name[_Num] ) == false && PrefsMgr._InviteCnt < 5 ) {
			List<string> toString 	= new List<string>() ;
			toString.Add( FacebookBox.Instance._ID[_Num] );
		
			FB.AppRequest (
				"Invite",
				toString,
				null,
				null,
				0,
				"",
				"",
				InviteCallback
				);
		}
	}
	
	private void InviteCallback (IResult result) {
		if (result.Error == null)
		{
			var _Data 	= SimpleJSON.JSON.Parse(result.RawResult);
			// A "cancelled" field in the response means the dialog was dismissed, so no reward is
			// given.
			if( _Data["cancelled"] == null ) {
				PrefsMgr.SetInviteFriend( FacebookBox.Instance._Name[_Num] ) ;
				FacebookBox.Instance.SetCnt() ;

				Constant.Instance.UdateUserAir( 1 , true ) ;
				Constant.Instance.UdateUserAir( 9 , true ) ;
				
				TagMgr.MainPivot.ReSet() ;
				
				int 	_AddGold	= 10 ;
				int 	_AddM	= 0 ;
				Constant.Instance.UpdateUser( Constant.Instance.userBP.Self , Constant.Instance.userM.Self + _AddM , Constant.Instance.userGold.Self + _AddGold ) ;

				TableMgr.SaveForEncrypt( true ) ;
				TagMgr.MainUIMgr.CreatePopup( 28 ) ;
			}
		}
	}	
	#endregion
}
