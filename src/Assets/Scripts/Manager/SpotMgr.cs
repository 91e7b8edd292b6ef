/*
 * Declares SpotMgr as a ResourceManager over itself, adding no members.
 */
using UnityEngine;

public class SpotMgr : ResourceManager<SpotMgr> {

}
