/*
 * One row of the daily quest list, showing quest _Index of daily slot _Num from
 * dailyQuest_InfoList. SetItem fills the texts, the progress (dailyQuestNow[_Num] over QuestValue)
 * and one or two rewards. It then picks one of three states: in progress, claimable, or claimed.
 * Click_Reward pays both rewards, marks the slot cleared, saves, and has Quest rebuild the daily
 * list so every row is redrawn.
 */
using UnityEngine;

public class DailyQuestItem : MonoBehaviour {

	public int _Num ;
	public int _Index ;
	
	public Transform	_NameBack ;
	public UILabel[]	_Label ;
	public UISprite[]	_SpriteItem ;
	public UIProgressBar	_ProgressBar ;
	
	public GameObject	_ButtonReward ;
	
	
	public void SetItem(int _Num , int _Index){

		this._Num = _Num ;
		this._Index = _Index ;

		_Label[0].text = string.Format( TableMgr.Text_QuestTitleGetText( _Label[0] , TableMgr.dailyQuest_InfoList[_Num][_Index].QuestText ) , string.Empty ) ;
		_Label[1].text = string.Format( TableMgr.Text_QuestOrderGetText( _Label[1] , TableMgr.dailyQuest_InfoList[_Num][_Index].QuestText ) , TableMgr.dailyQuest_InfoList[_Num][_Index].QuestValue ) ;
		_Label[2].text = string.Format( "{0:#,##0} / {1:#,##0}" , Constant.Instance.dailyQuestNow[_Num] , TableMgr.dailyQuest_InfoList[_Num][_Index].QuestValue ) ;
		// Float division keeps partial progress, e.g. 3 done of 10 gives 0.3. Reaching QuestValue
		// makes the check below see at least 1.
		_ProgressBar.value = (float)Constant.Instance.dailyQuestNow[_Num] / (float)TableMgr.dailyQuest_InfoList[_Num][_Index].QuestValue ;

		_Label[3].text = string.Format( "x {0:#,##0}" , TableMgr.dailyQuest_InfoList[_Num][_Index].RewardValue0 ) ;
		_SpriteItem[0].spriteName = TableMgr.item_info[TableMgr.dailyQuest_InfoList[_Num][_Index].RewardType0].imageName ;
		
		// A RewardType1 of -1 marks a quest with a single reward, so the second label and icon are
		// blanked.
		if( TableMgr.dailyQuest_InfoList[_Num][_Index].RewardType1 != -1 ) {
			_Label[4].text = string.Format( "x {0:#,##0}" , TableMgr.dailyQuest_InfoList[_Num][_Index].RewardValue1 ) ;
			_SpriteItem[1].spriteName = TableMgr.item_info[TableMgr.dailyQuest_InfoList[_Num][_Index].RewardType1].imageName ;
		} else {
			_Label[4].text = string.Empty ;
			_SpriteItem[1].spriteName = "null" ;
		}

		// A full bar shows text in place of the bar. The reward button appears only while
		// dailyQuestClear[_Num] is still false.
		if( _ProgressBar.value >= 1 ) {
			if( Constant.Instance.dailyQuestClear[_Num] ) {
				_Label[2].text = TableMgr.Text_UIGetText( _Label[2] , 185 ) ;
				_ProgressBar.gameObject.SetActive( false ) ;
				_ButtonReward.SetActive( false ) ;
			} else {
				_Label[2].text = TableMgr.Text_UIGetText( _Label[2] , 166 ) ;
				_ProgressBar.gameObject.SetActive( false ) ;
				_ButtonReward.SetActive( true ) ;
			}
		} else {
			_ProgressBar.gameObject.SetActive( true ) ;
			_ButtonReward.SetActive( false ) ;
		}
	}
	
	
	public void Click_Reward(){
		
		#region 원재화 ===============
		// Reward type 0 adds to userM and type 1 adds to userGold. Any other type is an item index
		// added to userItems. The second reward uses the same mapping, plus -1 for none.
		switch( TableMgr.dailyQuest_InfoList[_Num][_Index].RewardType0 ) {
		case 0 :
			Constant.Instance.UpdateUser( Constant.Instance.userBP.Self , Constant.Instance.userM.Self + TableMgr.dailyQuest_InfoList[_Num][_Index].RewardValue0 , Constant.Instance.userGold.Self ) ;
			break ;
		case 1 :
			Constant.Instance.UpdateUser( Constant.Instance.userBP.Self , Constant.Instance.userM.Self , Constant.Instance.userGold.Self + TableMgr.dailyQuest_InfoList[_Num][_Index].RewardValue0 ) ;
			break ;
		default :
			Constant.Instance.UpdateItem( TableMgr.dailyQuest_InfoList[_Num][_Index].RewardType0 , Constant.Instance.userItems[TableMgr.dailyQuest_InfoList[_Num][_Index].RewardType0]	+ TableMgr.dailyQuest_InfoList[_Num][_Index].RewardValue0 ) ;
			break ;
		}
				
		switch( TableMgr.dailyQuest_InfoList[_Num][_Index].RewardType1 ) {
		case -1 :
			break ;
		case 0 :
			Constant.Instance.UpdateUser( Constant.Instance.userBP.Self , Constant.Instance.userM.Self + TableMgr.dailyQuest_InfoList[_Num][_Index].RewardValue1 , Constant.Instance.userGold.Self ) ;
			break ;
		case 1 :
			Constant.Instance.UpdateUser( Constant.Instance.userBP.Self , Constant.Instance.userM.Self , Constant.Instance.userGold.Self + TableMgr.dailyQuest_InfoList[_Num][_Index].RewardValue1 ) ;
			break ;
		default :
			Constant.Instance.UpdateItem( TableMgr.dailyQuest_InfoList[_Num][_Index].RewardType1 , Constant.Instance.userItems[TableMgr.dailyQuest_InfoList[_Num][_Index].RewardType1]	+ TableMgr.dailyQuest_InfoList[_Num][_Index].RewardValue1 ) ;
			break ;
		}
		
		// 일퀘 클리어 순서 무관
		{
			// Apart from this quest's own reward, every claim calls UpdateDailyQuestNow(4, 1) when
			// slot 4's current quest has QuestType 23. This holds whichever slot was claimed.
			if( TableMgr.dailyQuest_InfoList[4][Constant.Instance.dailyQuestNum[4]].QuestType == 23 ) {
				Constant.Instance.UpdateDailyQuestNow( 4 , 1 ) ;
			}
		}
		
		// 보상완료 체크
		Constant.Instance.dailyQuestClear[_Num] = true ;
		
		// The cleared flag is set before saving, so the claim is persisted and the redrawn row
		// shows the claimed state.
		TableMgr.SaveForEncrypt( true ) ;
		
		Quest.Instance.Click_DailyQuest() ;
		TagMgr.MainUIMgr.CreatePopup( 28 ) ;
		#endregion
	}
}
