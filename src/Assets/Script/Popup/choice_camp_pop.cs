/*
 * Fills the camp-change popup's labels on Start with localized OK text and UI text id 124.
 */
using UnityEngine;

public class choice_camp_pop : MonoBehaviour {

	public UILabel changeCamp;
	public UILabel ok;

	// Use this for initialization
	public void Start () {

		ok.text = TableMgr.Text_UIGetText(ok,(int)TableMgr.eTEXT_UI.OK);
		changeCamp.text = TableMgr.Text_UIGetText(changeCamp,124);

	}
	

}
