using UnityEngine;

public class GameText : MonoBehaviour {
	// target text label
	public UILabel textLable;
	
	private float DeleteTimeBackup;
	
	public float DeleteTime = 3f;
	
	public int TextIdx = 111;
		
	
	// Use this for initialization
	void Start () {		
		DeleteTimeBackup = DeleteTime;
		
		// A negative TextIdx keeps the label's existing text.
		if(0 <= TextIdx)
		{
			textLable.text = TableMgr.Text_UIGetText(textLable, TextIdx);			
		}
	}
	
	// Update is called once per frame
	void LateUpdate () {
		DeleteTime -= Time.deltaTime;
		if(DeleteTime < 0.0f)
		{
			// Resets the timer so the object can be re-enabled and run the full DeleteTime again.
			DeleteTime = DeleteTimeBackup;
			gameObject.SetActive(false);
		}
	}
}
