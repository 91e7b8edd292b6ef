/*
 * Builds a horizontal carousel of display-only airplane models, one child pivot per entry spaced
 * `range` apart, from the non-'X' positions of Constant.Instance.userAirplaneIdx filtered by user
 * group. SetLeft and SetRight move pivotCur within bounds and update the static selectIdx.
 * LateUpdate slides this object toward x = -pivotCur * range, toggles the edge cursor objects and,
 * in LOBBY mode, turns the current model by horizontal mouse drag. ReSet and LateUpdate do nothing
 * until TagMgr.AirplaneMgr is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainPivot : MonoBehaviour {
	public GameObject pivot;
	/// <summary>
	/// Only its length is read, as the model count; ReSet sizes it to idxs.Count.
	/// </summary>
	public int[] modelIdx;
	public GameObject[] curLeft;
	public GameObject[] curRight;
	private GameObject[] airplanes;
	private GameObject[] pivots;
	private AirtPlanePivot[] airPivot;
	[System.NonSerialized]
	public int pivotCur = 0;
    /// <summary>
    /// Static, so it outlives ReSet, which uses it to restore pivotCur to the same fighter.
    /// </summary>
    public static int selectIdx = 0;
	public static eTYPE type;
	
	/// <summary>
	/// Fighter table indices in table order; idxs[k] is the model under pivot k.
	/// </summary>
	private List<int> idxs;
	
	private float startx = 0f;
	private float updatex = 0f;
	
	/// <summary>
	/// Shared base rotation for the models; y is put back to -130 whenever the selection moves.
	/// </summary>
	private Vector3 rot = new Vector3(-10f, -130f, 0f);
	private Vector3 pos = new Vector3(0f, -0.5f, 3f);
	
    private float roatey = 0;
	
	public float range = 12f;

    public void InitCursor()
    {
		pivotCur = 0;
        selectIdx = 0;
        PrefsMgr.SetFighter(selectIdx);
    }

	public int GetTableIdx()
	{
        selectIdx = idxs[pivotCur];
		return idxs[pivotCur];
	}
	
	public void SetLeft()
	{
		// The model being left is turned back to the default facing before the cursor moves.
		rot.y = -130;
		airplanes[pivotCur].transform.localEulerAngles = new Vector3(rot.x, rot.y, rot.z);
		pivotCur--;
		
		// Clamped at the first model, so pressing left at 0 keeps 0.
		if(0 > pivotCur)
		{
			pivotCur = 0;
		}
        selectIdx = idxs[pivotCur];
    }
	
	public void SetRight()
	{
		rot.y = -130;
		airplanes[pivotCur].transform.localEulerAngles = new Vector3(rot.x, rot.y, rot.z);
		pivotCur++;
		
		// Clamped at the last model, e.g. with 3 models pivotCur stops at 2.
		if(modelIdx.Length - 1 < pivotCur)
		{
			pivotCur = modelIdx.Length - 1;
		}
        selectIdx = idxs[pivotCur];
    }
	
	// Use this for initialization
	void Start () {
		TagMgr.MainPivot = this;
		
		ReSet();
	}
	
	public void ReSet()
	{
        if (TagMgr.AirplaneMgr == null)
		{
			return;
		}
		
		char[] split = Constant.Instance.userAirplaneIdx.ToCharArray();
		idxs = new List<int>();
		
		for(int i = 0 ; i < split.Length ; i++)
		{
			// Character position i is used as the fighter table index; 'X' entries are skipped.
			if('X' != split[i])
			{
				// Only userGroup 1 or 2 filters by Group; any other value keeps every non-'X'
				// fighter.
				if(1 == Constant.Instance.userGroup)
				{
					if(TableMgr.fighter[i].Group != Constant.Instance.userGroup)
					{
						continue;
					}
				}
				else if(2 == Constant.Instance.userGroup)
				{
					if(TableMgr.fighter[i].Group != Constant.Instance.userGroup)
					{
						continue;
					}
				}
				
				idxs.Add(i);
			}
		}
		
		modelIdx = new int[idxs.Count];
		
		// If selectIdx is not among idxs, pivotCur keeps its previous value.
		for(int i = 0 ; i < idxs.Count ; i++)
		{
			if(selectIdx == idxs[i])
			{
				pivotCur = i;
			}
        }
		
		// A repeated ReSet first destroys the earlier models, pivots and pivot components.
		if(null != airplanes)
		{
			for(int i = 0 ; i < airplanes.Length ; i++)
			{
				DestroyObject(airplanes[i]);
                DestroyObject(pivots[i]);
                Destroy(airPivot[i]);
			}
			airplanes = null;
            pivots = null;
            airPivot = null;
		}
		
		airplanes = new GameObject[modelIdx.Length];
		pivots = new GameObject[modelIdx.Length];
		airPivot = new AirtPlanePivot[modelIdx.Length];
		for (int i = 0; i < modelIdx.Length; i++)
		{
			pivots[i] = Instantiate(pivot) as GameObject;
			pivots[i].transform.parent = transform;
			// e.g. with range 12, pivot 2 sits at local x = 24.
			pivots[i].transform.localPosition = Vector3.right * i * range;
			pivots[i].transform.localScale = Vector3.one;
			
			airPivot[i] = pivots[i].GetComponent<AirtPlanePivot>();
			airPivot[i].index = idxs[i];
			
			if(Debug.isDebugBuild)
			{
				Debug.Log("idxs[i]: " + idxs[i] + " modelIdx : " + modelIdx[i] + " TagMgr.AirplaneMgr: " + TagMgr.AirplaneMgr);
			}
			
			airplanes[i] = TagMgr.AirplaneMgr.Create(idxs[i], Vector3.zero, Quaternion.identity);
			
			if(null != airplanes[i])
			{
				AirplaneCtl ctl = airplanes[i].GetComponent<AirplaneCtl>();
				// propeller and w1_plane_dy_propeller are read with the same index j.
				for(int j = 0 ; j < ctl.propeller.Length ; j++)
				{
					if(ctl.propeller[j] != null)
					{
						ctl.propeller[j].gameObject.SetActive(true);
					}
					if(ctl.w1_plane_dy_propeller[j] != null)
					{
						ctl.w1_plane_dy_propeller[j].gameObject.SetActive(false);
					}
				}
				ctl.w1_plane_dy_fire01.gameObject.SetActive(false);
				ctl.w1_plane_dy_L_trail01.gameObject.SetActive(false);
				ctl.w1_plane_dy_R_trail01.gameObject.SetActive(false);
				
				// Gameplay components are removed so the model stays a still display piece.
				Destroy(ctl);
				Destroy(airplanes[i].GetComponent<Animation>());
				Destroy(airplanes[i].GetComponent<Rigidbody>());
				Destroy(airplanes[i].GetComponent<Collider>());
				
				airplanes[i].transform.parent = pivots[i].transform;
				airplanes[i].transform.localScale = Vector3.one;
				airplanes[i].transform.localPosition = pos;
				airplanes[i].transform.localRotation = Quaternion.Euler(rot);
			}
		}
	}
	
	private void SetActiveArray(ref GameObject[] list, bool active)
	{
		for(int i = 0 ; i < list.Length ; i++)
		{
			list[i].SetActive(active);
		}
	}
	
	void LateUpdate () {
        if (TagMgr.AirplaneMgr == null)
		{
			return;
		}
		
		// Right cursors are hidden on the last model, left cursors on the first.
		if(modelIdx.Length - 1 <= pivotCur)
		{
			SetActiveArray(ref curRight, false);
		}
		else
		{
			SetActiveArray(ref curRight, true);
		}
		
		if(0 >= pivotCur)
		{
			SetActiveArray(ref curLeft, false);
		}
		else
		{
			SetActiveArray(ref curLeft, true);
		}
		
		
		// Dragging sets roatey to press x minus current x, shown live; release folds it into
		// rot.y. Pressing at 400 and dragging to 300 turns the model +100 degrees.
		if(Input.GetMouseButtonDown(0))
		{
			startx = Input.mousePosition.x;
		}
		else if(Input.GetMouseButton(0))
		{
			updatex = Input.mousePosition.x;
			roatey = startx - updatex;
		}
		else if(Input.GetMouseButtonUp(0))
		{
			rot.y += roatey;
			startx = roatey = 0;
		}
		
		// Lerp factor deltaTime * 3 eases the slide rather than snapping.
		transform.position = Vector3.Lerp(transform.position, -Vector3.right * pivotCur * range , Time.deltaTime * 3f);
        // In LAB mode the drag angle is tracked but not applied to the model.
        if (type == eTYPE.LOBBY && airplanes[pivotCur] != null)
        {
            airplanes[pivotCur].transform.localEulerAngles = new Vector3(rot.x, rot.y + roatey, rot.z);
        }
    }
	
	public enum eTYPE
	{
		LOBBY,
		LAB,
	}
}
