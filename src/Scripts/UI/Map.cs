/*
 * Draws the in-game minimap. Init must run after the drop item and NPC lists are filled. It
 * creates the player marker m and, through the Add methods, one hidden marker per object under
 * mapbg, stored on that object's mark field. The Add methods can also be called alone for objects
 * added later. Every tenth unpaused frame, LateUpdate places each marker at world x/10 and -z/10.
 * It shows a marker only when the object is within Range of the airplane and the point falls
 * inside the isRange box. It then places and rotates the player marker. NPCs of class IDX16 get no
 * marker, and entries with a null mark are skipped in LateUpdate.
 */
using System;



using UnityEngine;

public class Map : MonoBehaviour
{

	public UISprite mapbg;
    public GameObject point1;// 아군
    public GameObject point2;// 적
    public GameObject point3;// 아이템
    public GameObject mark;
    public GameObject missionTarget; // mirssion target icon

    /// <summary>
    /// Cutoff in world units, measured with Vector3.Distance in full 3D, so height difference
    /// counts too.
    /// </summary>
    public float Range = 500f;

    /// <summary>
    /// Player marker created in Init. LateUpdate uses it without a null check, so Init must run
    /// before LateUpdate reaches its first frame count that is a multiple of ten.
    /// </summary>
    private GameObject m;

    /// <summary>
    /// Loop counter shared by every loop in Init and LateUpdate.
    /// </summary>
    private int i;

	/// <summary>
	/// Registering in Awake lets other scripts find TagMgr.Map during their own Start.
	/// </summary>
	private void Awake()
	{
		TagMgr.Map = this;
	}
    private void Start()
    {
        TagMgr.Map = this;
    }

    public void Init()
    {
        // Instantiating at the origin does not matter, because LateUpdate sets localPosition
        // before showing the marker.
        m = Instantiate(mark, Vector3.zero, Quaternion.identity) as GameObject;
        // Setting parent keeps the world transform, so localScale is reset to one to undo any
        // scale picked up from mapbg.
        m.transform.parent = mapbg.transform;
        m.transform.localScale = Vector3.one;
        m.SetActive(false);

        for (i = 0; i < TagMgr.DropItemMgr.dropItem.Count; i++)
        {
            AddDropItem(TagMgr.DropItemMgr.dropItem[i]);
        }
        for (i = 0; i < TagMgr.NPCMgr.npc0.Count; i++)
        {
            AddNpc0(TagMgr.NPCMgr.npc0[i]);
        }
        for (i = 0; i < TagMgr.NPCMgr.npc1.Count; i++)
        {
            AddNpc1(TagMgr.NPCMgr.npc1[i]);
        }
        for (i = 0; i < TagMgr.NPCMgr.npc2.Count; i++)
        {
            AddNpc2(TagMgr.NPCMgr.npc2[i]);
        }
    }

    public void AddDropItem(DropItemCtl d)
    {
        // Drop items always use the point3 prefab, with no class or group check.
        d.mark = Instantiate(point3, Vector3.zero, Quaternion.identity) as GameObject;
        d.mark.transform.parent = mapbg.transform;
        d.mark.transform.localScale = Vector3.one;
        d.mark.SetActive(false);
    }

    public void AddNpc0(NPCCtl n)
    {
		// IDX16 NPCs get no marker here, so their mark stays as it was.
		if (!n.isClass(NPCCtl.CLASS_IDX.IDX16)) 
		{
			// In npc0, mission targets (non-null icon) use missionTarget. All other npc0 entries
			// use point2, with no group comparison as in AddNpc1 and AddNpc2.
			if (n.icon != null) // mission target icon
			{
				n.mark = Instantiate( missionTarget, Vector3.zero, Quaternion.identity) as GameObject;
			}
			else
			{
				n.mark = Instantiate( point2, Vector3.zero, Quaternion.identity) as GameObject;
			}
			n.mark.transform.parent = mapbg.transform;
			n.mark.transform.localScale = Vector3.one;
			n.mark.SetActive(false);
		}
    }

    public void AddNpc1(NPCCtl n)
    {
		if (!n.isClass(NPCCtl.CLASS_IDX.IDX16)) 
		{
			if (n.icon != null) // mission target icon
			{
				n.mark = Instantiate( missionTarget, Vector3.zero, Quaternion.identity) as GameObject;
			}
			else
			{
				// An NPC whose table Group matches the player's fighter row gets point1, otherwise
				// point2.
				if (TableMgr.fighter[TagMgr.AirplaneCtl.tableIndex].Group == TableMgr.npc[n.tableIndex].Group)
				{
					n.mark = Instantiate( point1, Vector3.zero, Quaternion.identity) as GameObject;
				}
				else
				{
					n.mark = Instantiate( point2, Vector3.zero, Quaternion.identity) as GameObject;
				}
			}
			n.mark.transform.parent = mapbg.transform;
			n.mark.transform.localScale = Vector3.one;
			n.mark.SetActive(false);
		}
    }

    /// <summary>
    /// Same rules as AddNpc1, applied to entries of the npc2 list.
    /// </summary>
    public void AddNpc2(NPCCtl n)
    {
		if (!n.isClass(NPCCtl.CLASS_IDX.IDX16)) 
		{
			if (n.icon != null) // mission target icon
			{
				n.mark = Instantiate( missionTarget, Vector3.zero, Quaternion.identity) as GameObject;
			}
			else
			{
				if (TableMgr.fighter[TagMgr.AirplaneCtl.tableIndex].Group == TableMgr.npc[n.tableIndex].Group)
				{
					n.mark = Instantiate( point1, Vector3.zero, Quaternion.identity) as GameObject;
				}
				else
				{
					n.mark = Instantiate( point2, Vector3.zero, Quaternion.identity) as GameObject;
				}
			}
			n.mark.transform.parent = mapbg.transform;
			n.mark.transform.localScale = Vector3.one;
			n.mark.SetActive(false);
		}
    }

    /// <summary>
    /// Accepts local points strictly inside x 5..195 and y -195..-5. World (1000, _, 500) maps to
    /// (100, -50) and is shown; world x 2000 maps to 200 and is hidden.
    /// </summary>
    private bool isRange(Vector3 v)
    {
        if(v.x > 5 && v.x < 195 && v.y > -195 && v.y < -5)
        {
            return true;
        }

        return false;
    }

    void LateUpdate()
    {
        // While paused, markers keep their last position and visibility.
        if (TagMgr.GameMgr.isPause)
        {
            return;
        }
        // Refreshes only on frames whose count is a multiple of ten, about six times per second at
        // 60 fps.
        if (Time.frameCount % 10 != 0) return;

        for(i = 0; i < TagMgr.DropItemMgr.dropItem.Count; i++)
        {
            if (TagMgr.DropItemMgr.dropItem[i].mark != null)
            {
                // The range test comes first, so a far object is hidden even if its mapped point
                // would be inside the box.
                if (Range > Vector3.Distance(TagMgr.AirplaneCtl.transform.position, TagMgr.DropItemMgr.dropItem[i].transform.position) )
                {
                    // World (850, 30, 420) becomes local (85, -42, 0). The height y is dropped and
                    // z is negated so that north points up.
                    TagMgr.DropItemMgr.dropItem[i].mark.transform.localPosition = new Vector3(TagMgr.DropItemMgr.dropItem[i].transform.position.x / 10, -(TagMgr.DropItemMgr.dropItem[i].transform.position.z / 10), 0);
                    TagMgr.DropItemMgr.dropItem[i].mark.SetActive(isRange(TagMgr.DropItemMgr.dropItem[i].mark.transform.localPosition));
                }
                else
                {
                    TagMgr.DropItemMgr.dropItem[i].mark.SetActive(false);
                }
            }
        }
        for (i = 0; i < TagMgr.NPCMgr.npc0.Count; i++)
        {
            // NPC entries are null-checked before their mark. The drop item loop above checks only
            // the mark.
            if (TagMgr.NPCMgr.npc0[i] != null && TagMgr.NPCMgr.npc0[i].mark != null)
            {
                if (Range > Vector3.Distance(TagMgr.AirplaneCtl.transform.position, TagMgr.NPCMgr.npc0[i].transform.position) )
                {
                    TagMgr.NPCMgr.npc0[i].mark.transform.localPosition = new Vector3(TagMgr.NPCMgr.npc0[i].transform.position.x / 10, -(TagMgr.NPCMgr.npc0[i].transform.position.z / 10), 0);
                    TagMgr.NPCMgr.npc0[i].mark.SetActive(isRange(TagMgr.NPCMgr.npc0[i].mark.transform.localPosition));
                }
                else
                {
                    TagMgr.NPCMgr.npc0[i].mark.SetActive(false);
                }
            }
        }
        for (i = 0; i < TagMgr.NPCMgr.npc1.Count; i++)
        {
            if (TagMgr.NPCMgr.npc1[i] != null && TagMgr.NPCMgr.npc1[i].mark != null)
            {
                if (Range > Vector3.Distance(TagMgr.AirplaneCtl.transform.position, TagMgr.NPCMgr.npc1[i].transform.position) )
                {
                    TagMgr.NPCMgr.npc1[i].mark.transform.localPosition = new Vector3(TagMgr.NPCMgr.npc1[i].transform.position.x / 10, -(TagMgr.NPCMgr.npc1[i].transform.position.z / 10), 0);
                    TagMgr.NPCMgr.npc1[i].mark.SetActive(isRange(TagMgr.NPCMgr.npc1[i].mark.transform.localPosition));
                }
                else
                {
                    TagMgr.NPCMgr.npc1[i].mark.SetActive(false);
                }
            }
        }
        for (i = 0; i < TagMgr.NPCMgr.npc2.Count; i++)
        {

            if (TagMgr.NPCMgr.npc2[i] != null && TagMgr.NPCMgr.npc2[i].mark != null)
            {
                if (Range > Vector3.Distance(TagMgr.AirplaneCtl.transform.position, TagMgr.NPCMgr.npc2[i].transform.position) )
                {
                    TagMgr.NPCMgr.npc2[i].mark.transform.localPosition = new Vector3(TagMgr.NPCMgr.npc2[i].transform.position.x / 10, -(TagMgr.NPCMgr.npc2[i].transform.position.z / 10), 0);
                    TagMgr.NPCMgr.npc2[i].mark.SetActive(isRange(TagMgr.NPCMgr.npc2[i].mark.transform.localPosition));
                }
                else
                {
                    TagMgr.NPCMgr.npc2[i].mark.SetActive(false);
                }
            }
        }

        // The player marker has no range or box test. Its z rotation is yaw minus 180, so yaw 90
        // gives -90.
        m.SetActive(true);
        m.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, TagMgr.AirplaneCtl.transform.localEulerAngles.y - 180));
        m.transform.localPosition = new Vector3(TagMgr.AirplaneCtl.transform.position.x / 10, -(TagMgr.AirplaneCtl.transform.position.z / 10), 0);
    }
}
