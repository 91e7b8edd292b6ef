/*
 * Options screen: SetScreen redraws every label, on/off state and highlight from the values in
 * PrefsMgr each time the panel is enabled. The public handlers, wired to UI events, first write a
 * setting through PrefsMgr and then repaint only the controls they affect. Toggles use _Color[0]
 * for off and _Color[1] for on, with text entries 213 and 212.
 */
using UnityEngine;

public class Option : MonoBehaviour 
{
	/// <summary>
	/// Index 0 is the dim colour and index 1 the highlight colour; every toggle and graphics button
	/// in this class depends on that order.
	/// </summary>
	public Color[] _Color = { new Color( 63/255f, 63/255f, 63/255f), new Color( 81/255f, 96/255f, 45/255f)};
	
	public UILabel OPTIONLab;
	
	
	public UILabel LanguageNameLab;
	public UISprite LanguageSpr;
	public UILabel LanguageLab;
	
	public UILabel VivrationNameLab;
	public UISprite VivrationSpr;
	public UILabel VivrationLab;
	
	public UILabel VirtualPADNameLab;
	public UISprite VirtualPADSpr;
	public UILabel VirtualPADLab;
	
	public UILabel SensitiveNameLab;
	public UIScrollBar SensitiveBar;
	public UILabel SensitiveLab;
	
	public UILabel BGMNameLab;
	public UISprite BGMSpr;
	public UILabel BGMLab;
	
	public UILabel SoundEffectNameLab;
	public UISprite SoundEffectSpr;
	public UILabel SoundEffectLab;
	
	public UILabel GraphicsSetUpNameLab;
	public UISprite GraphicsSetUpBestSpr;
	public UILabel GraphicsSetUpBestLab;
	public UISprite GraphicsSetUpNorSpr;
	public UILabel GraphicsSetUpNorLab;
	public UISprite GraphicsSetUpLowSpr;
	public UILabel GraphicsSetUpLowLab;
	public UISprite GraphicsSetUpAutoSpr;
	public UILabel GraphicsSetUpAutoLab;
	
	public UILabel Version;
	
	public GameObject Sensitive;
	
	void OnEnable()
	{
		SetScreen();
	}
	
	void SetScreen()
	{
		OPTIONLab.text = TableMgr.Text_UIGetText(OPTIONLab, 60);
		
		LanguageNameLab.text = TableMgr.Text_UIGetText(LanguageNameLab, 61);
		VivrationNameLab.text = TableMgr.Text_UIGetText(VivrationNameLab, 62);
		BGMNameLab.text = TableMgr.Text_UIGetText(BGMNameLab, 63);
		SoundEffectNameLab.text = TableMgr.Text_UIGetText(SoundEffectNameLab, 64);
		GraphicsSetUpNameLab.text = TableMgr.Text_UIGetText(GraphicsSetUpNameLab, 66);
		VirtualPADNameLab.text = TableMgr.Text_UIGetText(VirtualPADNameLab, 173);
		
		LanguageLab.text = TableMgr.Text_UIGetText(LanguageLab, 67);
		
		GraphicsSetUpAutoLab.text = TableMgr.Text_UIGetText(GraphicsSetUpAutoLab, 72);
		GraphicsSetUpBestLab.text = TableMgr.Text_UIGetText(GraphicsSetUpBestLab, 68);
		GraphicsSetUpNorLab.text = TableMgr.Text_UIGetText(GraphicsSetUpNorLab, 69);
		GraphicsSetUpLowLab.text = TableMgr.Text_UIGetText(GraphicsSetUpLowLab, 70);
		
		// The virtual pad label is a text entry offset by the pad mode, so mode n shows entry 167
		// + n.
		VirtualPADLab.text = TableMgr.Text_UIGetText(VirtualPADLab, 167 + PrefsMgr._VirtualPAD);
		
		// A stored 0 counts as off; any other value counts as on.
		if(PrefsMgr._Vivration == 0)
		{
			VivrationLab.text = TableMgr.Text_UIGetText(VivrationLab, 213);
			VivrationSpr.color = _Color[0];
		}
		else 
		{
			VivrationLab.text = TableMgr.Text_UIGetText(VivrationLab, 212);
			VivrationSpr.color = _Color[1];
		}
		
		if(PrefsMgr._BGM == 0)
		{
			BGMLab.text = TableMgr.Text_UIGetText(BGMLab, 213);
			BGMSpr.color = _Color[0];
		}
		else 
		{
			BGMLab.text = TableMgr.Text_UIGetText(BGMLab, 212);
			BGMSpr.color = _Color[1];
		}
		
		if(PrefsMgr._FX == 0)
		{
			SoundEffectLab.text = TableMgr.Text_UIGetText(SoundEffectLab, 213);
			SoundEffectSpr.color = _Color[0];
		}
		else 
		{
			SoundEffectLab.text = TableMgr.Text_UIGetText(SoundEffectLab, 212);
			SoundEffectSpr.color = _Color[1];
		}
		
		// Only the saved quality's sprite is highlighted here; Auto highlights none.
		switch (PrefsMgr._Graphics) 
		{
		case (int)TextureQuality._Best :
			GraphicsSetUpBestSpr.color = _Color[1];
			break;
		case (int)TextureQuality._Nor :
			GraphicsSetUpNorSpr.color = _Color[1];
			break;
		case (int)TextureQuality._Low :
			GraphicsSetUpLowSpr.color = _Color[1];
			break;
		case (int)TextureQuality._Auto :
			break;
		}
		
		// The sensitivity row is shown only for the Fixed and Floating pad modes.
		switch (PrefsMgr._VirtualPAD) 
		{
		case (int)VPAD.Off:
			Sensitive.SetActive(false);
			break;
		case (int)VPAD.Fixed:
		case (int)VPAD.Floating:
			Sensitive.SetActive(true);
			SensitiveNameLab.text = TableMgr.Text_UIGetText(SensitiveNameLab, 184);
			// Maps a bar value of 0..1 to 200..400; for example, 0.5 gives 300.
			SensitiveLab.text = ((int)(SensitiveBar.value * 200) + 200).ToString();
			break;
		}
		SensitiveBar.value = PrefsMgr._Sensitive;
		
		Version.text = "ver " + Application.version;
	}
	
	/// <summary>
	/// Cycles to the next language in PrefsMgr._LanguageList and wraps to the start. If the current
	/// language is not found, FindLastIndex returns -1, so index 0 is chosen; with three languages
	/// and the current one at index 2, the result is 3, which wraps to 0. SetScreen then redraws
	/// every label in the new language.
	/// </summary>
	public void Language()
	{
		int nextLanguage = PrefsMgr._LanguageList.FindLastIndex(delegate( PrefsMgr.Language _Language ){ return _Language == PrefsMgr._Language; }) + 1;
		
		if(nextLanguage > (PrefsMgr._LanguageList.Count - 1))
		{
			nextLanguage = 0;
		}
		
		PrefsMgr.SetLanguage(PrefsMgr._LanguageList[nextLanguage]);
		
		SetScreen();
	}
	
	public void Vivration()
	{
		if(PrefsMgr._Vivration == 1)
		{
			PrefsMgr.SetVivration(0);
			VivrationLab.text = TableMgr.Text_UIGetText(VivrationLab, 213);
			VivrationSpr.color = _Color[0];
		}
		else
		{
			PrefsMgr.SetVivration(1);
			// Vibrates once when the setting is switched on, as feedback.
			TagMgr.SoundMgr.Vibrate();
			VivrationLab.text = TableMgr.Text_UIGetText(VivrationLab, 212);
			VivrationSpr.color = _Color[1];
		}
	}
	
	public void BGM()
	{
		if(PrefsMgr._BGM == 1)
		{
			PrefsMgr.SetBGM(0);
			TagMgr.SoundMgr.StopSoundBGMLoby();
			BGMLab.text = TableMgr.Text_UIGetText(BGMLab, 213);
			BGMSpr.color = _Color[0];
		}
		else
		{
			PrefsMgr.SetBGM(1);
			TagMgr.SoundMgr.PlaySoundBGMLoby();
			BGMLab.text = TableMgr.Text_UIGetText(BGMLab, 212);
			BGMSpr.color = _Color[1];
		}
	}
	
	public void SoundEffect()
	{
		if(PrefsMgr._FX == 1)
		{
			PrefsMgr.SetFX(0);
			SoundEffectLab.text = TableMgr.Text_UIGetText(SoundEffectLab, 213);
			SoundEffectSpr.color = _Color[0];
		}
		else
		{
			PrefsMgr.SetFX(1);
			TagMgr.SoundMgr.PlaySoundEff(SoundMgr.CLIP_024);
			SoundEffectLab.text = TableMgr.Text_UIGetText(SoundEffectLab, 212);
			SoundEffectSpr.color = _Color[1];
		}
	}
	
	/// <summary>
	/// The four graphics handlers pass 0, 1, 2 and 3 to SetGraphic and highlight at most one of the
	/// three sprites; Auto dims all three.
	/// </summary>
	public void GraphicsSetUpBest()
	{
		PrefsMgr.SetGraphic(0);
		GraphicsSetUpBestSpr.color = _Color[1];
		GraphicsSetUpNorSpr.color = _Color[0];
		GraphicsSetUpLowSpr.color = _Color[0];
	}
	
	public void GraphicsSetUpNor()
	{
		PrefsMgr.SetGraphic(1);
		GraphicsSetUpBestSpr.color = _Color[0];
		GraphicsSetUpNorSpr.color = _Color[1];
		GraphicsSetUpLowSpr.color = _Color[0];
	}
	
	public void GraphicsSetUpLow()
	{
		PrefsMgr.SetGraphic(2);
		GraphicsSetUpBestSpr.color = _Color[0];
		GraphicsSetUpNorSpr.color = _Color[0];
		GraphicsSetUpLowSpr.color = _Color[1];
	}
	
	public void GraphicsSetUpAuto()
	{
		PrefsMgr.SetGraphic(3);
		GraphicsSetUpBestSpr.color = _Color[0];
		GraphicsSetUpNorSpr.color = _Color[0];
		GraphicsSetUpLowSpr.color = _Color[0];
	}
	
	public void VirtualPAD()
	{
		// Hides this panel and opens the virtual pad setup screen in its place.
		gameObject.SetActive(false);
		VirtualPADSetting.Instance.Visible(true);
	}
	
	/// <summary>
	/// Saves the bar value first and then shows it on the same 200..400 scale as SetScreen.
	/// </summary>
	public void SensitiveChange()
	{
		PrefsMgr.SetSensitive(SensitiveBar.value);
		SensitiveLab.text = ((int)(SensitiveBar.value * 200) + 200).ToString();
	}
}
