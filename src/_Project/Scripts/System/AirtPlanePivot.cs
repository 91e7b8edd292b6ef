/*
 * Component that holds one integer index; the shown code gives it no behaviour.
 */
using UnityEngine;

public class AirtPlanePivot : MonoBehaviour
{
    public int index;
}
