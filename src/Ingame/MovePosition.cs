/*
 * On Awake, if asked, moves the object down onto the nearest terrain hit by a ray cast from 2000
 * units above it.
 */
using UnityEngine;

public class MovePosition : MonoBehaviour
{
  public bool _FindGround;

  public MovePosition next;

  void Awake()
  {
    if (_FindGround)
    {
      transform.position = GetHeigth();
    }
  }

  Vector3 GetHeigth()
  {
    var hits = Physics.RaycastAll(transform.position + new Vector3(0f, 2000f, 0f), Vector3.down);
    // RaycastAll returns hits in no set order; sorting by distance makes the first terrain match
    // the highest surface.
    System.Array.Sort(hits, (a, b) => a.distance.CompareTo(b.distance));

    for (int i = 0; i < hits.Length; i++)
    {
      if (TagMgr.isTerrain(hits[i].transform.gameObject.tag))
      {
        return hits[i].point;
      }
    }

    return transform.position;
  }
}
