/*
 * The quest popup switches one UIGrid between permanent quest rows (QuestItem) and daily rows
 * (DailyQuestItem). Each tab's coroutine destroys the other tab's rows, waits one frame, builds
 * its own rows from Resources prefabs only if none exist, then calls SetItem on each. Opening the
 * popup starts on the permanent tab. Each row's Click_Reward calls Click_Quest or Click_DailyQuest
 * to redraw the list.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic ;

public class Quest : MonoBehaviour {

	private static Quest			_Instance;
	public static Quest Instance {
		get { return _Instance;}
	} 

	public GameObject 	_Visible ;
	public UILabel[]	_Label ;
	
	public UIScrollView	_ScrollView ;
	public UIGrid		_Grid ;
	
	public Transform[]	_Button ;
	public Transform	_Selector ;
	
	private GameObject	_Temp ;
	
	#region List List List ================
	public List<QuestItem>	_QuestItem 			= new List<QuestItem>() ;
	public List<DailyQuestItem>	_DailyQuestItem		= new List<DailyQuestItem>() ;
	#endregion
	
	#region 함수 =============
	void Awake () {
		_Instance				= GetComponent<Quest>();
	}
	
	public void Visible( bool _OnOff ){
		
		if( _OnOff ) {
			SetScreen() ;
	    }

		_Visible.SetActive( _OnOff ) ;
	}
		
	void SetScreen(){
		_Label[0].text = TableMgr.Text_UIGetText( _Label[0] , (int)TableMgr.eTEXT_UI.QUEST ) ;
		_Label[2].text = TableMgr.Text_UIGetText( _Label[2] , 164 ) ;
		_Label[3].text = TableMgr.Text_UIGetText( _Label[3] , 165 ) ;
		
		Click_Quest() ;		
	}
	
	IEnumerator LoadQuestItem(){
		
		if( _DailyQuestItem.Count != 0 ) {
			for( int i = 0 ; i < _DailyQuestItem.Count ; i++ ) {
				Destroy( _DailyQuestItem[i].gameObject ) ;
			}
			_DailyQuestItem.Clear() ;
		}
		
		// Unity defers Destroy to the end of the frame. Waiting one frame lets the old rows go
		// before the grid repositions the new ones.
		yield return null ;
		
		// Rows are created only when the list is empty. Refreshing the same tab refills the
		// existing rows without resetting the scroll position.
		if( _QuestItem.Count == 0 ) {
			for( int i = 0 ; i < TableMgr.quest_Info.Count ; i++ ) {
				_Temp = Instantiate( Resources.Load("QuestItem") ) as GameObject ;
				_Temp.transform.parent = _Grid.transform ;
				_Temp.transform.localPosition = new Vector3( 0.0f , 0.0f , 0.0f ) ;
				_Temp.transform.localScale = new Vector3( 1.0f , 1.0f , 1.0f ) ;
				_QuestItem.Add( _Temp.GetComponent<QuestItem>() ) ;
			}
			
			_ScrollView.SetDragAmount( 0.0f , 0.0f , false ) ;
			_Grid.Reposition() ;
		}
		
		for( int i = 0 ; i < _QuestItem.Count ; i++ ) {
			_QuestItem[i].SetItem( i ) ;
		}
	}
	
	
	IEnumerator LoadDailyQuestItem(){
		
		if( _QuestItem.Count != 0 ) {
			for( int i = 0 ; i < _QuestItem.Count ; i++ ) {
				Destroy( _QuestItem[i].gameObject ) ;
			}
			_QuestItem.Clear() ;
		}
		
		yield return null ;
		
		if( _DailyQuestItem.Count == 0 ) {
			// One daily row is built per entry of dailyQuestNum. Each row gets its slot index and
			// that slot's current quest index.
			for( int i = 0 ; i < Constant.Instance.dailyQuestNum.Length ; i++ ) {
				_Temp = Instantiate( Resources.Load("DailyQuestItem") ) as GameObject ;
				_Temp.transform.parent = _Grid.transform ;
				_Temp.transform.localPosition = new Vector3( 0.0f , 0.0f , 0.0f ) ;
				_Temp.transform.localScale = new Vector3( 1.0f , 1.0f , 1.0f ) ;
				_DailyQuestItem.Add( _Temp.GetComponent<DailyQuestItem>() ) ;
			}
			
			_ScrollView.SetDragAmount( 0.0f , 0.0f , false ) ;
			_Grid.Reposition() ;
		}
		
		for( int i = 0 ; i < _DailyQuestItem.Count ; i++ ) {
			_DailyQuestItem[i].SetItem( i , Constant.Instance.dailyQuestNum[i] ) ;
		}
	}
	#endregion
	
	#region Input ============
	public void Click_Quest() {
		_Label[1].text = TableMgr.Text_UIGetText( _Label[1] , 164 ) ;
		// Started by name, so the coroutine method must keep exactly this name.
		StartCoroutine( "LoadQuestItem" ) ;

		_Selector.localPosition = _Button[0].localPosition ;
	}
	
	public void Click_DailyQuest() {
		_Label[1].text = TableMgr.Text_UIGetText( _Label[1] , 165 ) ;
		StartCoroutine( "LoadDailyQuestItem" ) ;

		_Selector.localPosition = _Button[1].localPosition ;
	}
	
	public void Click_Submit() {
		TagMgr.MainUIMgr.Quest_GoMain() ;
		Visible( false ) ;
	}
	#endregion
}
