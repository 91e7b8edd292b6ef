/*
 * Lets the player pick one of three virtual pad styles, numbered 0 to 2 and saved through
 * PrefsMgr, and fills the panel's labels from TableMgr text ids for that style. Visible(true)
 * builds the screen before showing it, the left and right buttons step the style with wrap-around
 * and rebuild the screen, and the submit button hands control back to the current scene's UI,
 * chosen by the loaded scene name.
 */
using UnityEngine;

public class VirtualPADSetting : MonoBehaviour {
	// We'll use the singleton pattern to retrieve our instance.
	private static VirtualPADSetting _Instance;
	public static VirtualPADSetting Instance{ get{ return _Instance; } }

	public GameObject _Visible;

	public UILabel[] _Label;
	public GameObject[] _Type;
	
	/// <summary>
	/// Setup the singleton instance.
	/// </summary>
    void Awake(){
		// GetComponent on this object returns this component, so each Awake overwrites the shared
		// instance.
		_Instance = GetComponent<VirtualPADSetting>();
	}

	/// <summary>
	/// Visible
	/// </summary>
	public void Visible(bool _OnOff){
		// SetScreen runs before activation so the labels are already filled when the panel
		// appears.
		if( _OnOff == true ) SetScreen();
		_Visible.SetActive( _OnOff );
	}

	private void SetScreen(){
		switch( Application.loadedLevelName ){
		case "MainUIScene":
			break;
		case "GameScene":
		case "GameScene_A_Tutorial":
		case "GameScene_C_Tutorial":
			TagMgr.GameUIMgr.npcHP.SetActive( false );
			break;
		}

		for( int i = 0; i < _Type.Length; ++i ){
			_Type[i].SetActive( false );
		}
		// Every style object is hidden first so only the chosen one shows; _Type needs at least
		// three entries for styles 0 to 2.
		_Type[ PrefsMgr._VirtualPAD ].SetActive( true );

		// The title text id is offset by the style, so style 2 reads id 169.
		_Label[0].text = TableMgr.Text_UIGetText( _Label[0], 167 + PrefsMgr._VirtualPAD );

		switch( PrefsMgr._VirtualPAD  ){			//仮想ボタンのスタイル選択
		case 0:
			//ラベル
			_Label[1].text = TableMgr.Text_UIGetText( _Label[1], 175 );		//連打
			_Label[2].text = TableMgr.Text_UIGetText( _Label[2], 174 );		//・スナイパー
			_Label[3].text = TableMgr.Text_UIGetText( _Label[3], 170 );		//右停止
			_Label[4].text = TableMgr.Text_UIGetText( _Label[4], 171 );		//左曲げ
			_Label[5].text = TableMgr.Text_UIGetText( _Label[5], 172 );		//右曲げ
			break;
		case 1:
			//ラベル
			_Label[1].text = TableMgr.Text_UIGetText( _Label[1], 179 );		//射撃・リロード
			_Label[2].text = TableMgr.Text_UIGetText( _Label[2], 182 );		//・アイテム
			_Label[3].text = TableMgr.Text_UIGetText( _Label[3], 176 );		//停止
			_Label[4].text = TableMgr.Text_UIGetText( _Label[4], 177 );		//左
			_Label[5].text = TableMgr.Text_UIGetText( _Label[5], 178 );		//右
			break;
		case 2:
			//ラベル
			_Label[1].text = TableMgr.Text_UIGetText( _Label[1], 181 );		//射撃
			_Label[2].text = TableMgr.Text_UIGetText( _Label[2], 182 );		//・アイテム
			_Label[3].text = TableMgr.Text_UIGetText( _Label[3], 180 );		//・リロード
			_Label[4].text = TableMgr.Text_UIGetText( _Label[4], 177 );		//左
			_Label[5].text = TableMgr.Text_UIGetText( _Label[5], 178 );		//右
			break;
		}
		_Label[6].text = TableMgr.Text_UIGetText( _Label[6], (int)TableMgr.eTEXT_UI.OK );
	}

	/// <summary>
	/// Slot
	/// </summary>
	public void Click_Submit(){
		switch( Application.loadedLevelName ){
		case "MainUIScene":
			TagMgr.MainUIMgr.Main_GoOption();
			Visible( false );
			break;
		case "GameScene":
		case "GameScene_A_Tutorial":
		case "GameScene_C_Tutorial":
			TagMgr.GameUIMgr.SettingButton();
			// Styles 0 and 1 go on to gyro re-setting, while style 2 calls InGame_Pause instead.
			switch( PrefsMgr._VirtualPAD ){
			case 0:
			case 1:
				TagMgr.GameUIMgr.Pause_GyroReSetting();
				break;
			case 2:
				TagMgr.GameUIMgr.InGame_Pause();
				break;
			}
			Visible( false );
			break;
		}
	}
	
	/// <summary>
	/// Slot
	/// </summary>
	public void Click_Right(){
		int select = PrefsMgr._VirtualPAD;
		// Steps forward with wrap-around: style 2 becomes 3, which resets to 0.
		if( ++select > 2 ){
			select = 0;
		}
		PrefsMgr.SetVirtualPAD( select );
		SetScreen();
	}
	
	/// <summary>
	/// Slot
	/// </summary>
	public void Click_Left(){
		int select = PrefsMgr._VirtualPAD;
		// Steps backward with wrap-around: style 0 becomes -1, which goes to 2.
		if( --select < 0 ){
			select = 2;
		}
		PrefsMgr.SetVirtualPAD( select );
		SetScreen();
	}
}
