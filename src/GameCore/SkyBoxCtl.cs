/*
 * Each frame, copies the airplane's x and y rotation here, with zero roll.
 */
using UnityEngine;

public class SkyBoxCtl : MonoBehaviour
{
  public int tableIndex = -1;

  void Update()
  {
    transform.rotation = Quaternion.Euler(TagMgr.AirplaneCtl.m_vRot.x, TagMgr.AirplaneCtl.m_vRot.y, 0);
  }
}
