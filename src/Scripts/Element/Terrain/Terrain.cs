/*
 * Logs the name and tag of whatever enters the trigger, in debug builds only.
 */
using UnityEngine;

public class Terrain : MonoBehaviour 
{
	void OnTriggerEnter(Collider other)
	{
		if (Debug.isDebugBuild)
		{
			Debug.Log("OK Terrain COllison Name:" + other.transform.name);
			Debug.Log("OK Terrain COllison Tag:" + other.transform.tag);
		}
	}
}
