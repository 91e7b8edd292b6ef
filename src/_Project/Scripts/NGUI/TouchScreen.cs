/*
 * Start screen shown before play begins. TouchScreen_CountStart, called by a tap or by Return,
 * hides the prompt and sets a deadline one real second ahead. Update then shows countStart until
 * that deadline passes. After that it deactivates this object, calibrates acceleration for pad
 * modes 0 and 1, and either opens the tutorial UI or starts the game through GameUIMgr. The
 * settings label is rewritten every frame to match the current pad mode.
 */
using UnityEngine;

public class TouchScreen : MonoBehaviour
{
    public GameObject bg;
    public GameObject touchScreen;
    public GameObject gyro_setting;
    public GameObject count3;
    public GameObject count2;
    public GameObject count1;
    public GameObject countStart;
    public UILabel settingLable;

    private float cs;
    private bool isStart;
    private string aniName = CameraCtl.ANI_START4;

    void Update()
    {
        if (gameObject.activeSelf && Input.GetKeyDown(KeyCode.Return))
        {
            TouchScreen_CountStart();
        }

        // Modes 0 and 1 share one text; any other value leaves the label as it was.
        switch (PrefsMgr._VirtualPAD)
        {
            case 0:
            case 1:
                settingLable.text = TableMgr.Text_UIGetText(settingLable, (int)TEXT_IDX_UI.UI112_GYROSETTING);
                break;
            case 2:
                settingLable.text = TableMgr.Text_UIGetText(settingLable, 183);
                break;
        }

        if (isStart)
        {
            countStart.SetActive(true);
            // realtimeSinceStartup ignores Time.timeScale, so the one-second wait, e.g. deadline =
            // now + 1, holds even if play is paused.
            if (countStart.activeSelf && cs < Time.realtimeSinceStartup)
            {
                countStart.SetActive(false);
                // Turning this object off stops Update, so this block runs once.
                gameObject.SetActive(false);
                switch (PrefsMgr._VirtualPAD)
                {
                    case 0:
                    case 1:
                        TagMgr.AirplaneCtl.InitAcceleration();
                        break;
                    case 2:
                        break;
                }

                if(MainUIMgr.isTutorial)
                {
                    TagMgr.GameUIMgr.touchScreen.SetActive(false);
                    TagMgr.GameUIMgr.inGame.SetActive(true);
                    TagMgr.GameUIMgr.tutorial.SetActive(true);
                }
                else
                {
                    TagMgr.GameUIMgr.TouchScreen_GameStar();
                    Time.timeScale = 1f;
                }
            }
        }
    }

    public void TouchScreen_CountStart()
    {
        if (Debug.isDebugBuild)
        {
            Debug.Log("TouchScreen_CountStart()");
        }
        // The guard keeps extra taps from pushing the deadline back; isStart is never cleared
        // here, so counting starts once per instance.
        if (!isStart)
        {
            Time.timeScale = 1f;
            touchScreen.SetActive(false);
            gyro_setting.SetActive(false);
            cs = Time.realtimeSinceStartup + 1f;
            isStart = true;
        }
    }
}
