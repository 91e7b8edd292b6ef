/*
 * Tints every cloud renderer under this object. Start registers the instance in TagMgr, and
 * SetCloudColor caches the child renderers on first use, then sets each material's _TintColor to
 * the main-menu or store color.
 */
using UnityEngine;

public class MSCloudCtl : MonoBehaviour {

    Renderer[] rend;
    
    public Color mainColor = new Color32(120,120,120,90);
    public Color storeColor = new Color32(103,88,68,52);

    void Start () {
        TagMgr.MSCloudCtl = this;
    }
    
    public void SetCloudColor( bool isMainMenu)
    {
        if( rend == null)
        {
            rend = gameObject.GetComponentsInChildren<Renderer>();
        }
        for( int i = 0; i < rend.Length; i++)
        {
            rend[i].material.SetColor("_TintColor", isMainMenu ? mainColor : storeColor );
        }
    }
}
