/*
 * Applies one theme index to the skybox material, fog colour and terrain tint taken from three
 * parallel arrays, and logs instead when the index is out of range.
 */
using UnityEngine;

public class SkyBoxMgr : SingletonGO<SkyBoxMgr>
{
  public Material[] Objects;
  public Color[] FogColors;
  public Color[] TerrainColors;

  public void Create(int objectIdx)
  {
    // Only Objects is bounds-checked, so FogColors and TerrainColors need at least as many
    // entries.
    if (objectIdx < Objects.Length && objectIdx > -1)
    {
      RenderSettings.skybox = Objects[objectIdx];
      RenderSettings.fogColor = FogColors[objectIdx];

      if (TagMgr.TerrainCtl != null)
      {
        TagMgr.TerrainCtl.ChangeColor(TerrainColors[objectIdx]);
      }
      else
      {
        Debug.Log("ERROR!! TERRAIN COLOR CHANGE");
      }
    }
    else
    {
      Debug.Log("SkyBoxMgr Create Idx Error!:: " + objectIdx);
    }
  }
}
