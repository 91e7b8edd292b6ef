/*
 * Declares the airplane manager as a ResourceManager specialized on its own type, adding nothing.
 */
using UnityEngine;

public class AirplaneMgr : ResourceManager<AirplaneMgr>
{
}
