/*
 * Call runs each inspector-assigned EventDelegate in calleventFunc, in array order.
 */
using UnityEngine;

public class EventSender : MonoBehaviour {

	[SerializeField] public EventDelegate[] calleventFunc = null;

	public void Call()
	{

		for (int i = 0; i< calleventFunc.Length ; i++)
		{
			calleventFunc[i].Execute();
		}
	}

}
