/*
 * Each late frame eases this object toward the screen position of the airplane's fire point.
 */
using UnityEngine;

public class Ami : MonoBehaviour {

	private float		damping = 1 ;

	// Use this for initialization
	void Start ()
	{
		TagMgr.Ami = this;
	}

	void LateUpdate ()
	{
		Vector3 pos = TagMgr.GameUICam.WorldToScreenPoint(TagMgr.AirplaneCtl.w1_plane_dy_fire01.position);
		Debug.Log(pos);
		// Shifts y so it is measured from the top edge: y minus Screen.height.
		pos = new Vector3( pos.x, -(Screen.height - pos.y), 0);



		// The lerp factor is deltaTime times damping.
		transform.localPosition = Vector3.Lerp (transform.localPosition, pos, Time.deltaTime * damping);
	}
}
