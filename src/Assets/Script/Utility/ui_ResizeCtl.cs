using UnityEngine;

public class ui_ResizeCtl : MonoBehaviour  {

	
	private Camera uiCam;

	/// <summary>
	//스크린이 16:9비율이 아닐경우 조정하여 어떤 비율로도 항상 어두겨가 없게함.
	/// </summary>
	void ResetSize ()
	{

		if (null == uiCam) 
      	 {
			TagMgr.GameUICam = uiCam = gameObject.GetComponentInChildren<Camera>();
			
	      }
		

		// Gives 16·height / (9·width): 1920x1080 yields 1.0, and 1024x768 yields about 1.33. This
		// runs every frame, so screen size changes are picked up.
		uiCam.orthographicSize = Screen.height / (Screen.width / 16f)/ 9f;

	}
	
	void Awake () 
	{
		ResetSize ();
		
	}

	// Update is called once per frame
	void LateUpdate () {

		ResetSize ();
		
	}
}
