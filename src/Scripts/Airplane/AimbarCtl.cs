/*
 * Tints every child renderer of the aim bar and sets its size. When active it uses endColor at 1.5
 * times the scale captured in Start, and when inactive it uses startColor at that scale.
 */
using UnityEngine;

public class AimbarCtl : MonoBehaviour {

    public Color startColor = new Color32(255, 255, 255, 196);
	public Color endColor = new Color32(255, 0, 0, 196);
	
	private Renderer[] rend;
	private float s;

	//------------//
	void Start () 
    {
		TagMgr.AimbarCtl = this;

		// The original scale is captured once, so repeated calls never compound. For example, 2
		// becomes 3 and never 4.5.
		s = transform.localScale.x;
		
		rend = gameObject.GetComponentsInChildren<Renderer>();

		SetAimColor( true );
	}

	public void SetAimColor( bool isActive )
	{
		// Fetched lazily in case SetAimColor runs before Start.
		if(rend == null)
			rend = gameObject.GetComponentsInChildren<Renderer>();

		for(int ix =0; ix < rend.Length; ++ix)
			rend[ix].material.SetColor("_TintColor", isActive? endColor: startColor);

		if(isActive) this.transform.localScale = new Vector3( s * 1.5f, s * 1.5f, s * 1.5f );
		else this.transform.localScale = new Vector3( s, s, s );
	}

}
