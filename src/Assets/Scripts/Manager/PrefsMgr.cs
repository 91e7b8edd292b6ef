/*
 * Keeps game options in static fields that mirror Unity PlayerPrefs. Each setter updates its field
 * and writes the same key at once, so the fields and storage stay in step. LoadPrefs restores the
 * options through those setters. When a key is absent it uses a default, which the setter then
 * stores. Friend invites form a list kept only for the day it was saved on.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PrefsMgr : MonoBehaviour {

    public enum Language
    {
        /// <summary>
        /// Values start at 1 and are saved as these integers, so inserting or reordering members
        /// changes what stored numbers mean.
        /// </summary>
        Korean = 1,
        English,    
        Spanish,    //스페인
        Portuguese, //포르투갈
        Russian,    // 러시아
        French,     // 프랑스
        German,     // 독일
        Italian,    // 이탈리아
        Turkish,    // 터키
        Indonesian, // 인도네시아
        Japanese,
        Thai,    // 태국
        Chinese,    // 중국
        Vietnamese, // 베트남
        Hindi,  // 힌디어
        
        Count
    };

    public static List<Language>	_LanguageList = new List<Language>();
	
	// Options Preferences Data
	public static Language	_Language;
	public static float		_BGM;
	public static float		_FX;
	public static int		_Vivration;
	public static int		_Graphics;
	public static int		_VirtualPAD;
	public static float		_Sensitive;
	public static int		_Camp;
	public static int		_Rating;
	public static uint		_ShowAD;
	
	// Invite Friend
	public static int		_InviteCnt;
	public static List<string>	_InviteFirend = new List<string>();
	// Save Day
	public static string	_InviteDate;

	// ========================================================================

	// Set Preferences Data Method --------------------------------------------
	public static void SetLanguage( Language _Sel )
	{
		_Language = _Sel;
		PlayerPrefs.SetInt( "Language", (int)_Language );
    }

	public static void SetFighter( int _Num ){
		PlayerPrefs.SetInt( "Fighter", _Num );
    }

	public static void SetBGM( float _Volumn )
	{
		_BGM = _Volumn;
		PlayerPrefs.SetFloat( "BGM", _BGM );
    }

    // Generic 버튼 사운드와 같은 이펙트용
	public static void SetFX( float _Volumn ){
		_FX = _Volumn;
		// Also sets NGUI's global sound volume, so loading or changing FX affects UI sounds
		// immediately.
		NGUITools.soundVolume = _Volumn;
		PlayerPrefs.SetFloat( "FX", _FX );
    }

	public static void SetVivration( int _OnOff ){
		_Vivration = _OnOff;
		PlayerPrefs.SetInt( "Vivration", _Vivration );
	}
	
	public static void SetGraphic( int _Num ){
		_Graphics = _Num;
		PlayerPrefs.SetInt( "Graphics", _Graphics );
	}
	
	public static void SetVirtualPAD( int _Num ){
		_VirtualPAD = _Num;
		PlayerPrefs.SetInt( "virtualPAD", _VirtualPAD );
	}
	
	public static void SetSensitive( float _Num ){
		_Sensitive = _Num;
		PlayerPrefs.SetFloat( "Sensitive", _Sensitive );
	}
	
	public static void SetCamp( int _Num ){
		_Camp = _Num;
		PlayerPrefs.SetInt( "Camp", _Camp );
	}

	public static void SetRating( int _Num ){
		_Rating = _Num;
		PlayerPrefs.SetInt( "Rating", _Rating );
	}

	public static void SetShowAD( uint _Num ){
		_ShowAD = _Num;
		// Saved as a float; LoadPrefs reads it back with GetFloat and casts to uint, so both sides
		// must keep matching types.
		PlayerPrefs.SetFloat( "ShowAD", _ShowAD );
	}
	
	public static void SetInviteFriend( string _Friend ){
		_InviteCnt ++;
		// Month and day only, two digits each, so March 5 gives "0305"; LoadPrefs compares against
		// this stamp.
		_InviteDate = string.Format("{0:D2}{1:D2}", DateTime.Now.Month, DateTime.Now.Day);
		_InviteFirend.Add( _Friend );
		
		PlayerPrefs.SetInt( "InviteCnt", _InviteCnt );
		PlayerPrefs.SetString( "InviteDate", _InviteDate );
		
		// Rewrites the whole list as names each followed by '|', e.g. "a|b|".
		string	_Temp = string.Empty;
		for( int i = 0; i < _InviteFirend.Count; i ++ ){
			_Temp = _Temp + _InviteFirend[i] + "|";
		}
		PlayerPrefs.SetString( "InviteFriend", _Temp );
	}
	
	// ========================================================================
	public static void LoadPrefs(){

        // 선택단말 번호
		MainPivot.selectIdx = PlayerPrefs.GetInt( "Fighter" );

        // 언어
		if( PlayerPrefs.HasKey( "Language" ) ) {
			SetLanguage( (Language)PlayerPrefs.GetInt( "Language" ) );
        }
		else {
			// With no saved language the default is Japanese; going through the setter also stores
			// it, as with the other defaults below.
			SetLanguage( Language.Japanese );
		}

        // BGM
		if( PlayerPrefs.HasKey( "BGM" ) ) {
			SetBGM( PlayerPrefs.GetFloat( "BGM" ) );
        }
		else {
			SetBGM( 1 );
		}

        // FX
		if( PlayerPrefs.HasKey( "FX" ) ) {
			SetFX( PlayerPrefs.GetFloat( "FX" ) );
        }
		else {
			SetFX( 1 );
		}

        // 진동
		if( PlayerPrefs.HasKey( "Vivration" ) ) {
			SetVivration( PlayerPrefs.GetInt( "Vivration" ) );
        }
		else {
			SetVivration( 1 );
		}

        // 그래픽
		if( PlayerPrefs.HasKey( "Graphics" ) ) {
			SetGraphic( PlayerPrefs.GetInt( "Graphics" ) );
		}
		else {
			SetGraphic( 1 );
		}

        // 가상 버튼
		if( PlayerPrefs.HasKey( "virtualPAD" ) ) {
			SetVirtualPAD( PlayerPrefs.GetInt( "virtualPAD" ) );
		}
		else {
			SetVirtualPAD( 0 );
		}

        // 감도
		if( PlayerPrefs.HasKey( "Sensitive" ) ) {
			SetSensitive( PlayerPrefs.GetFloat( "Sensitive" ) );
		}
		else {
			SetSensitive( 0.5f );
		}

        // 진영
		if( PlayerPrefs.HasKey( "Camp" ) ) {
			SetCamp( PlayerPrefs.GetInt( "Camp" ) );
		}
		else {
			SetCamp( 0 );
		}

        // 평점
		if( PlayerPrefs.HasKey( "Rating" ) ) {
			SetRating( PlayerPrefs.GetInt( "Rating" ) );
		}
		else {
			SetRating( 0 );
		}
		
		// 광고 본유저
		if( PlayerPrefs.HasKey( "ShowAD" ) ) {
			SetShowAD( (uint)PlayerPrefs.GetFloat( "ShowAD" ) );
		}
		else {
			SetShowAD( 0 );
		}
		
		// 초대 리스트 확인
		if( PlayerPrefs.HasKey( "InviteDate" ) ) {
			// Invite state is restored only when it was saved on today's month and day; on any
			// other day _InviteCnt and _InviteFirend keep their current values and the saved list
			// is ignored.
			if( PlayerPrefs.GetString( "InviteDate" ) == string.Format("{0:D2}{1:D2}",	DateTime.Now.Month, DateTime.Now.Day )) {
				_InviteCnt = PlayerPrefs.GetInt( "InviteCnt" );
				
				string	_Temp = PlayerPrefs.GetString( "InviteFriend" );
				// RemoveEmptyEntries drops the empty piece after the trailing '|', so "a|b|"
				// yields a and b.
				string[]	_InviteTemp = _Temp.Split( new char[]{'|'}, StringSplitOptions.RemoveEmptyEntries );
				for( int i = 0; i < _InviteTemp.Length; i ++ ){
					_InviteFirend.Add( _InviteTemp[i] );
				}
			}
		}
	}

}
