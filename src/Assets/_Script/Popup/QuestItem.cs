/*
 * One row of the permanent quest list for quest _Num. SetItem formats the title and order text
 * with the quest's current level and target, shows progress toward that target, and picks the
 * claimed, claimable or in-progress state. Click_Reward pays the current reward, advances the
 * level with UpdateQuestLV, saves, and redraws the list through Quest.
 */
using UnityEngine;

public class QuestItem : MonoBehaviour {
	
	public int _Num ;
	
	public Transform	_NameBack ;
	public UILabel[]	_Label ;
	public UISprite		_SpriteItem ;
	public UIProgressBar	_ProgressBar ;
	
	public GameObject	_ButtonReward ;
	
	
	public void SetItem(int _Num){
		this._Num = _Num ;

		_Label[0].text = string.Format( TableMgr.Text_QuestTitleGetText( _Label[0] , TableMgr.quest_Info[_Num].QuestText ) , TableMgr.GetQuestLV(_Num) ) ;
		_Label[1].text = string.Format( TableMgr.Text_QuestOrderGetText( _Label[1] , TableMgr.quest_Info[_Num].QuestText ) , TableMgr.GetQuestMax(_Num) ) ;
		
		// Most quests measure questNow[_Num]. Quests 8, 9, 10 and 14 instead measure userM,
		// userGold, userBP and GetAirplaneCnt() directly.
		switch( _Num ) {
		default :
			_Label[2].text = string.Format( "{0:#,##0} / {1:#,##0}" , Constant.Instance.questNow[_Num] , TableMgr.GetQuestMax(_Num) ) ;
			_ProgressBar.value = Constant.Instance.questNow[_Num] / TableMgr.GetQuestMax(_Num) ;
			break ;
		case 8 :
			_Label[2].text = string.Format( "{0:#,##0} / {1:#,##0}" , Constant.Instance.userM.Self , TableMgr.GetQuestMax(_Num) ) ;
			_ProgressBar.value = (Constant.Instance.userM.Self) / TableMgr.GetQuestMax(_Num) ;
			break ;
		case 9 :
			_Label[2].text = string.Format( "{0:#,##0} / {1:#,##0}" , Constant.Instance.userGold.Self , TableMgr.GetQuestMax(_Num) ) ;
			_ProgressBar.value = (Constant.Instance.userGold.Self) / TableMgr.GetQuestMax(_Num) ;
			break ;
		case 10 :
			_Label[2].text = string.Format( "{0:#,##0} / {1:#,##0}" , Constant.Instance.userBP.Self , TableMgr.GetQuestMax(_Num) ) ;
			_ProgressBar.value = (Constant.Instance.userBP.Self) / TableMgr.GetQuestMax(_Num) ;
			break ;
		case 14 :
			_Label[2].text = string.Format( "{0:#,##0} / {1:#,##0}" , TableMgr.GetAirplaneCnt() , TableMgr.GetQuestMax(_Num) ) ;
			_ProgressBar.value = (TableMgr.GetAirplaneCnt()) / TableMgr.GetQuestMax(_Num) ;
			break ;
		}
				
		_Label[3].text = string.Format( "x {0:#,##0}" , TableMgr.GetRewardValue(_Num) ) ;
		_SpriteItem.spriteName = TableMgr.item_info[TableMgr.GetRewardType(_Num)].imageName ;
		
		if( _ProgressBar.value >= 1 ) {
			// With a full bar, a questLV equal to the table's QuestLV shows finished text with no
			// button. A lower questLV shows the reward button.
			if( Constant.Instance.questLV[_Num] == TableMgr.quest_Info[_Num].QuestLV ) {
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
		// Reward type 0 adds to userM and type 1 adds to userGold. Any other type is an item index
		// added to userItems.
		switch( TableMgr.GetRewardType(_Num) ) {
		case 0 :
			Constant.Instance.UpdateUser( Constant.Instance.userBP.Self , Constant.Instance.userM.Self + TableMgr.GetRewardValue(_Num) , Constant.Instance.userGold.Self ) ;
			break ;
		case 1 :
			Constant.Instance.UpdateUser( Constant.Instance.userBP.Self , Constant.Instance.userM.Self , Constant.Instance.userGold.Self + TableMgr.GetRewardValue(_Num) ) ;
			break ;
		default :
			Constant.Instance.UpdateItem( TableMgr.GetRewardType(_Num) , Constant.Instance.userItems[TableMgr.GetRewardType(_Num)]	+ TableMgr.GetRewardValue(_Num) ) ;
            break ;
		}
		// The reward is read before the level changes. Click_Quest then redraws the row with the
		// new level's target.
		Constant.Instance.UpdateQuestLV( _Num ) ;
		
		TableMgr.SaveForEncrypt( true ) ;
		
		Quest.Instance.Click_Quest();
		TagMgr.MainUIMgr.CreatePopup( 28 ) ;
	}
}
