/*
 * Sets a localized label and hides the Missioncomplete object once it has been active for
 * MissioncompleteDeleteTime seconds.
 */
using UnityEngine;

public class TouchMe : MonoBehaviour
{
    public UILabel label;
    public GameObject Missioncomplete;
    public float MissioncompleteDeleteTime = 3f;
    // Use this for initialization
    void Start ()
    {
        label.text = TableMgr.Text_UIGetText(label, 94);
    }

	void LateUpdate ()
    {
        if (Missioncomplete.activeSelf)
        {
            // Uses scaled time, so the countdown stops while timeScale is 0; the timer is not
            // reset, so a later activation is hidden on the next LateUpdate.
            MissioncompleteDeleteTime -= Time.deltaTime;
            if (MissioncompleteDeleteTime < 0)
            {
                Missioncomplete.SetActive(false);
            }
        }
	}
}
