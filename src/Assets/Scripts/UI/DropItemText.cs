/*
 * Shows a label for deleteTime seconds, hiding it while the game is paused, then destroys its
 * object.
 */
using UnityEngine;

public class DropItemText : MonoBehaviour {

    public UILabel text;
    public float deleteTime = 1.5f;
    public void SetText(string t)
    {
        text.text = t;
    }


    void LateUpdate()
    {
        // The countdown uses scaled time, so it halts while Time.timeScale is zero.
        deleteTime -= Time.deltaTime;
        if (Time.timeScale == 0.0f)
        {
            text.gameObject.SetActive(false);
        }
        else
        {
            if (!text.gameObject.activeSelf)
            {
                text.gameObject.SetActive(true);
            }
        }
        if (deleteTime < 0f)
        {
            DestroyObject(gameObject);
        }
    }
}
