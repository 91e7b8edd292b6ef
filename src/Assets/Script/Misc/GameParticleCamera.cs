using UnityEngine;

/// <summary>
/// Keeps particles turned the same way as the game camera.
/// </summary>
public class GameParticleCamera : MonoBehaviour {
	
	
	//============================
	//	변수
	//============================
		
	//---------core---------------
	public GameObject target;	
		
	//==========================
	//	FUNCTION
	//==========================
	
	// Use this for initialization
	void Start () 
	{
		target = TagMgr.CameraCtl.gameObject;
	}
	
	// Update is called once per frame
	void LateUpdate () 
	{
		if (target)
		{ 
			// This is done in LateUpdate so it follows camera moves made during Update.
			transform.rotation = target.transform.rotation;
		}
	}
}
