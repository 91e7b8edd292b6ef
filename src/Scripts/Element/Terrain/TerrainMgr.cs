/*
 * Empty manager type; all behavior comes from ResourceManager<TerrainMgr>.
 */
using UnityEngine;
using SimpleXML;




public class TerrainMgr : ResourceManager<TerrainMgr>
{
	
}
