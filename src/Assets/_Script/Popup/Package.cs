/*
 * A popup that pages through purchasable packages. SetList builds _PackageList of table indices:
 * at most one airplane package picked by userGroup and by which airplanes are still 'X', then 8 to
 * 11, then 12 and 13 when their airplanes are still 'X'. SetPage rebuilds the list and selects a
 * page, and Visible(true) renders it. Click_Next and Click_Prev wrap around. Click_Buy stores the
 * package plus 6 in StoreCtl.selectidx, which GetPackage reads back to grant the contents.
 */
using UnityEngine;

using System.Collections.Generic;

public class Package : MonoBehaviour {

	private static Package			_Instance;
	public static Package Instance {
		get { return _Instance;}
	} 

	#region 뷰 ====================
	public GameObject	_Visible ;
	public UILabel[]	_Label ;

	public GameObject[]	_ItemObj ;
	public UISprite[]	_ItemIcon ;
	public UILabel[]	_ItemCnt ;

	public GameObject[]	_Price ;

	public GameObject[]	_SpecialPage ;
	public UILabel		_SpecialInfo ;
	#endregion
	
	public int		_NowPage ;
	#region 페이지 목록
	public List<int>	_PackageList	= new List<int>() ;
	#endregion


	#region 함수 ===============
	void Awake () {
		_Instance				= GetComponent<Package>();
	}

	public void Visible( bool _OnOff ){
				
		if( _OnOff ) {
			SetScreen() ;
		}

		_Visible.SetActive( _OnOff ) ;
	}

	/// <summary>
	/// Must run before SetScreen, which indexes _PackageList with _NowPage. SetPage calls it, but
	/// Visible does not.
	/// </summary>
	public void SetList(){
		int _CharCnt	= 12 ;
		
		_PackageList.Clear() ;
			

		if( Constant.Instance.userGroup == 1 ) {
			// Save-data offsets step by _CharCnt*3: with _CharCnt 12, the checks read indices 92,
			// 128 and 164. A value of 2 there skips that package and falls through to the next
			// check, and the last check looks only at the airplane flag.
			if( Constant.Instance.userAirplaneIdx[3] == 'X' && Constant.Instance.saveData1[20 + (_CharCnt*3*2)] != 2 ) {
				_PackageList.Add(0) ; 
			} else if( Constant.Instance.userAirplaneIdx[5] == 'X' && Constant.Instance.saveData1[20 + (_CharCnt*3*3)] != 2 ) {
				_PackageList.Add(1) ;
			} else if( Constant.Instance.userAirplaneIdx[18] == 'X' && Constant.Instance.saveData1[20 + (_CharCnt*3*4)] != 2 ) {
				_PackageList.Add(2) ;
			} else if( Constant.Instance.userAirplaneIdx[22] == 'X' ) {
				_PackageList.Add(3) ;
			}
		} else {
			if( Constant.Instance.userAirplaneIdx[11] == 'X' && Constant.Instance.saveData2[20 + (_CharCnt*3*2)] != 2 ) {
				_PackageList.Add(4) ; 
			} else if( Constant.Instance.userAirplaneIdx[13] == 'X' && Constant.Instance.saveData2[20 + (_CharCnt*3*3)] != 2 ) {
				_PackageList.Add(5) ;
			} else if( Constant.Instance.userAirplaneIdx[19] == 'X' && Constant.Instance.saveData2[20 + (_CharCnt*3*4)] != 2 ) {
				_PackageList.Add(6) ;
			} else if( Constant.Instance.userAirplaneIdx[23] == 'X' ) {
				_PackageList.Add(7) ;
			}
		}

		// Packages 8 to 11 are always added, so the list is never empty and the wrap-around paging
		// always has a target.
		_PackageList.Add(8) ;
		_PackageList.Add(9) ;
		_PackageList.Add(10) ;
		_PackageList.Add(11) ;
		
		if( Constant.Instance.userAirplaneIdx[29] == 'X' || Constant.Instance.userAirplaneIdx[30] == 'X' ) {
			_PackageList.Add(12) ;	
		}
		if( Constant.Instance.userAirplaneIdx[7] == 'X' || Constant.Instance.userAirplaneIdx[15] == 'X' ) {
			_PackageList.Add(13) ;	
		}
				
	}

	
	void SetScreen(){
		
		if( _PackageList[_NowPage] == 14 ) {
			_Label[0].text = TableMgr.Text_UIGetText( _Label[0] , 241 ) ;
			_SpecialInfo.text = TableMgr.Text_UIGetText( _SpecialInfo , 242 ) ;

			_SpecialPage[0].SetActive( false ) ;
			_SpecialPage[1].SetActive( true ) ;
		} else {
			_SpecialPage[0].SetActive( true ) ;
			_SpecialPage[1].SetActive( false ) ;

			_Label[0].text = TableMgr.Text_UIGetText( _Label[0] , TableMgr.package_Info[_PackageList[_NowPage]].packageText ) ;
			_Label[1].text = TableMgr.Text_UIGetText( _Label[1] , TableMgr.package_Info[_PackageList[_NowPage]].packageInfo ) ;
			// A fixedPrice of "-1" hides the first price object and centres the second at x 0.
			// Otherwise both show, with the second at x 185.
			if( TableMgr.package_Info[_PackageList[_NowPage]].fixedPrice != "-1" ) {
				_Price[0].gameObject.SetActive( true ) ;
				_Price[1].transform.localPosition = new Vector3( 185.0f , -182.0f , 0.0f ) ;
				_Label[2].text = "JP￥ " + TableMgr.package_Info[_PackageList[_NowPage]].fixedPrice ;
			} else {
				_Price[0].gameObject.SetActive( false ) ;
				_Price[1].transform.localPosition = new Vector3( 0.0f , -182.0f , 0.0f ) ;
			}
			_Label[3].text = "JP￥ " + TableMgr.package_Info[_PackageList[_NowPage]].discountedPrice ;
			
			// itemType[i] drives slot i: -1 hides it, 0 shows an airplane icon named from
			// itemProduct, and 1 shows the item image with its itemValue count. The table's
			// itemType length must not exceed the _ItemObj, _ItemIcon and _ItemCnt arrays.
			for( int i = 0 ; i < TableMgr.package_Info[_PackageList[_NowPage]].itemType.Length ; i ++ ){
				switch( TableMgr.package_Info[_PackageList[_NowPage]].itemType[i] ) {
				case -1 : // 없음
					_ItemObj[i].SetActive(false) ;
					_ItemCnt[i].text = string.Empty ;
					break ;
					
				case 0 : // 비행기
					_ItemObj[i].SetActive(true) ;
					_ItemIcon[i].spriteName = string.Format( "item_fighter_{0}" , TableMgr.package_Info[_PackageList[_NowPage]].itemProduct[i] ) ;
					_ItemCnt[i].text = string.Empty ;
					break ;
					
				case 1 : // 회수재화
					_ItemObj[i].SetActive(true) ;
					_ItemIcon[i].spriteName = TableMgr.item_info[TableMgr.package_Info[_PackageList[_NowPage]].itemProduct[i]].imageName ;
					_ItemCnt[i].text = string.Format( "x {0}" , TableMgr.package_Info[_PackageList[_NowPage]].itemValue[i] ) ;
					break ;
				}
			}
			
		}
	}
		

	public void SetPage( int _Num ) {
		SetList() ;
		
		// If _Num is not in the list, _NowPage stays 0. Otherwise the loop stops at the first
		// position holding _Num.
		_NowPage	= 0 ;
		if( _PackageList.Contains(_Num) == true ) {
			while( _NowPage < _PackageList.Count ) {
				if( _PackageList[_NowPage] == _Num ) {
					break ;
				}
				_NowPage++ ;	
			}
		}
	}
	#endregion
	
	#region Input ===============
	public void Click_Submit() {
		Visible( false ) ;
	}

	public void Click_Next() {
		_NowPage++ ;
		// Moving past the last page wraps to 0, e.g. with 5 entries page 4 goes to 0.
		if( _NowPage > _PackageList.Count - 1 ) {
			_NowPage = 0 ;
		}	
		SetScreen() ;
	}
	
	public void Click_Prev() {
		_NowPage-- ;
		if( _NowPage < 0 ) {
			_NowPage = _PackageList.Count - 1 ;
		}
		SetScreen() ;
	}

	public void Click_Buy(){
		// Package indices are offset by 6 for the store, so package 8 becomes 14. GetPackage
		// subtracts 6 to get back to package_Info.
		StoreCtl.selectidx	= _PackageList[_NowPage] + 6 ;
		
		TagMgr.MainUIMgr.CreateWaitPopup() ;
		WaitPopup.state = WaitPopup.STATE.Airplane ;
		// Debug builds grant the package at once through GetPackage. Other builds go through
		// Prime31Mgr.Purchase with the same index.
		if ( Debug.isDebugBuild ) GetPackage();
		else Prime31Mgr.Instance.Purchase( StoreCtl.selectidx ) ;
		
		Visible(false) ;
	}
	
	public void Click_SpecialPage(){
		Click_Submit() ;
		TagMgr.MainUIMgr.Main_GoCash() ;
	}
	#endregion
	
	public void GetPackage(){
		
		for( int i= 0 ; i < TableMgr.package_Info[StoreCtl.selectidx-6].itemType.Length ; i++ ){
			switch( TableMgr.package_Info[StoreCtl.selectidx-6].itemType[i] ) {
			case -1 :
				break ;
				
			case 0 : // 비행기
				Constant.Instance.UdateUserAir( TableMgr.package_Info[StoreCtl.selectidx-6].itemProduct[i] , true ) ;
				break ;
				
			case 1 : // 회수재화
				// For type 1, product 0 adds to userM and product 1 adds to userGold. Any other
				// product is an item index whose userItems count grows by itemValue.
				switch( TableMgr.package_Info[StoreCtl.selectidx-6].itemProduct[i] ) {
				case 0 :
					Constant.Instance.UpdateUser( Constant.Instance.userBP.Self , Constant.Instance.userM.Self + TableMgr.package_Info[StoreCtl.selectidx-6].itemValue[i] , Constant.Instance.userGold.Self ) ;
					break ;
				case 1 :
					Constant.Instance.UpdateUser( Constant.Instance.userBP.Self , Constant.Instance.userM.Self , Constant.Instance.userGold.Self + TableMgr.package_Info[StoreCtl.selectidx-6].itemValue[i] ) ;
					break ;
				default :
					Constant.Instance.UpdateItem( TableMgr.package_Info[StoreCtl.selectidx-6].itemProduct[i] , Constant.Instance.userItems[TableMgr.package_Info[StoreCtl.selectidx-6].itemProduct[i]] + TableMgr.package_Info[StoreCtl.selectidx-6].itemValue[i] ) ;
					break ;
				}
				break ;
			}
		}
			
		TableMgr.SaveForEncrypt( true ) ;
		
		// Pops and destroys the top waitPopup entry, then refreshes the main view and opens popup
		// 20.
		Destroy( (GameObject)TagMgr.MainUIMgr.waitPopup.Pop() ) ;
		TagMgr.MainPivot.ReSet() ;
		TagMgr.MainUIMgr.CreatePopup( 20 ) ;
	}
}
