/*
 * Registers the terrain and merges its children for static batching in Start. ChangeColor can set
 * _Color on all child renderers.
 */
using UnityEngine;

public class TerrainCtl : MonoBehaviour 
{
	[System.NonSerialized] private Renderer[] rend;


	public int	tableIndex = -1;		//	진입점 TerrainSet 인덱스


	//----------//
	void Start ()
	{
		TagMgr.TerrainCtl = this;

		StaticBatchingUtility.Combine( this.gameObject );
	}

	/// <summary>
	/// 지형지물 색상을 변경
	/// </summary>
	/// <param name="color"></param>
	public void ChangeColor( Color color )
	{
		// Renderers are gathered on the first ChangeColor and reused afterwards.
		if(rend == null)
			rend = this.gameObject.GetComponentsInChildren<Renderer>();

		for(int ix =0; ix < rend.Length; ++ix)
		{
			rend[ix].material.SetColor("_Color", color);
		}
	}

}
