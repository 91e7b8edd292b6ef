/*
 * Fills tutorial labels from the text table, then runs a tutorial as a numbered state machine.
 * Every tip array is indexed by PrefsMgr._VirtualPAD, so each array needs an entry for every pad
 * mode in use. State 0 waits for TouchTutorial to hide the first tip and start the game. States 1
 * and 2 wait for NPCMgr.Move_SucConditionCur to reach 1 and then 5, and each of those shows a tip
 * and freezes time. States 3 to 5 each advance one tip on a tap or Return, and the last of them
 * hides the object and restores time. isTutorialActive lets other code ask whether a tip is
 * currently on screen.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour
{
    /// <summary>
    /// Each array is written at indices 0 to 2 in Start, so each needs at least three labels; the
    /// name gives the usual text id, though textIdx99[1] is filled from entry 174.
    /// </summary>
    public UILabel[] textIdx98;
    public UILabel[] textIdx99;
    public UILabel[] textIdx83;
    public UILabel[] textIdx101;
    public UILabel[] textIdx117;
    public UILabel textIdx118;
    public UILabel[] textIdx159;
    public UILabel[] textIdx160;
    public UILabel[] textIdx88;
    public UILabel[] textIdx92;
    public UILabel[] textIdx161;

    /// <summary>
    /// Each of these labels gets four text entries joined with " / ".
    /// </summary>
    public UILabel[] text;

    public GameObject[] tutorial_tip01;
    public GameObject[] tutorial_tip02;
    public GameObject[] tutorial_tip03;
    public GameObject[] tutorial_tip03_1;
    public GameObject tutorial_tip04;
    /// <summary>
    /// Runs 0 to 6; no branch handles 6, so the tutorial goes idle there.
    /// </summary>
    private int tutorial_state = 0;

    void Start()
    {
        textIdx98[0].text = TableMgr.Text_UIGetText(textIdx98[0], 98);
        textIdx98[1].text = TableMgr.Text_UIGetText(textIdx98[1], 98);
        textIdx98[2].text = TableMgr.Text_UIGetText(textIdx98[2], 98);

        textIdx99[0].text = TableMgr.Text_UIGetText(textIdx99[0], 99);
        textIdx99[1].text = TableMgr.Text_UIGetText(textIdx99[1], 174);
        textIdx99[2].text = TableMgr.Text_UIGetText(textIdx99[2], 99);

        textIdx83[0].text = TableMgr.Text_UIGetText(textIdx83[0], 83);
        textIdx101[0].text = TableMgr.Text_UIGetText(textIdx101[0], 101);
        textIdx117[0].text = TableMgr.Text_UIGetText(textIdx117[0], 117);

        textIdx83[1].text = TableMgr.Text_UIGetText(textIdx83[1], 83);
        textIdx101[1].text = TableMgr.Text_UIGetText(textIdx101[1], 101);
        textIdx117[1].text = TableMgr.Text_UIGetText(textIdx117[1], 117);
        
        textIdx83[2].text = TableMgr.Text_UIGetText(textIdx83[2], 83);
        textIdx101[2].text = TableMgr.Text_UIGetText(textIdx101[2], 101);
        textIdx117[2].text = TableMgr.Text_UIGetText(textIdx117[2], 117);

        textIdx118.text = TableMgr.Text_UIGetText(textIdx118, 118);
        textIdx159[0].text = TableMgr.Text_UIGetText(textIdx159[0], 159);
        textIdx160[0].text = TableMgr.Text_UIGetText(textIdx160[0], 160);

        textIdx159[1].text = TableMgr.Text_UIGetText(textIdx159[1], 159);
        textIdx160[1].text = TableMgr.Text_UIGetText(textIdx160[1], 160);

        textIdx159[2].text = TableMgr.Text_UIGetText(textIdx159[2], 159);
        textIdx160[2].text = TableMgr.Text_UIGetText(textIdx160[2], 160);
        
        textIdx88[0].text = TableMgr.Text_UIGetText(textIdx88[0], 88);
        textIdx92[0].text = TableMgr.Text_UIGetText(textIdx92[0], 92);
        textIdx161[0].text = TableMgr.Text_UIGetText(textIdx161[0], 161);

        textIdx88[1].text = TableMgr.Text_UIGetText(textIdx88[1], 88);
        textIdx92[1].text = TableMgr.Text_UIGetText(textIdx92[1], 92);
        textIdx161[1].text = TableMgr.Text_UIGetText(textIdx161[1], 161);

        textIdx88[2].text = TableMgr.Text_UIGetText(textIdx88[2], 88);
        textIdx92[2].text = TableMgr.Text_UIGetText(textIdx92[2], 92);
        textIdx161[2].text = TableMgr.Text_UIGetText(textIdx161[2], 161);
        

        text[0].text = string.Format("{0} / {1} / {2} / {3}", TableMgr.Text_UIGetText(text[0], 162), TableMgr.Text_UIGetText(text[0], 49), TableMgr.Text_UIGetText(text[0], 108), TableMgr.Text_UIGetText(text[0], 173));
        text[1].text = string.Format("{0} / {1} / {2} / {3}", TableMgr.Text_UIGetText(text[1], 162), TableMgr.Text_UIGetText(text[1], 49), TableMgr.Text_UIGetText(text[1], 108), TableMgr.Text_UIGetText(text[1], 173));
        text[2].text = string.Format("{0} / {1} / {2} / {3}", TableMgr.Text_UIGetText(text[2], 162), TableMgr.Text_UIGetText(text[2], 49), TableMgr.Text_UIGetText(text[2], 108), TableMgr.Text_UIGetText(text[2], 173));

        // Only the tips for the current pad mode are set here; tips for other modes keep their
        // scene state.
        tutorial_tip01[PrefsMgr._VirtualPAD].SetActive(true);
        tutorial_tip02[PrefsMgr._VirtualPAD].SetActive(false);
        tutorial_tip03[PrefsMgr._VirtualPAD].SetActive(false);
        tutorial_tip03_1[PrefsMgr._VirtualPAD].SetActive(false);
        tutorial_tip04.SetActive(false);
        // Hides itself once set up; TouchScreen turns GameUIMgr.tutorial back on in tutorial mode,
        // and Start does not run again then.
        gameObject.SetActive(false);
    }

    public bool isTutorialActive()
    {
        // True only in tutorial mode with at least one tip visible for the current pad mode.
        return MainUIMgr.isTutorial && (tutorial_tip01[PrefsMgr._VirtualPAD].activeSelf || tutorial_tip02[PrefsMgr._VirtualPAD].activeSelf || tutorial_tip03[PrefsMgr._VirtualPAD].activeSelf || tutorial_tip03_1[PrefsMgr._VirtualPAD].activeSelf || tutorial_tip04.activeSelf);
    }

    public void LateUpdate()
    {
        // Return is forwarded to TouchTutorial, which acts only in state 0.
        if (Input.GetKeyDown(KeyCode.Return))
        {
            TouchTutorial();
        }
        
        // The else-if chain runs at most one state per frame, so one tap cannot skip several tips.
        if (tutorial_state == 1)
        {
            if (TagMgr.NPCMgr.Move_SucConditionCur == 1)
            {
                tutorial_tip02[PrefsMgr._VirtualPAD].SetActive(true);
                // Freezing time pauses play while the tip shows; LateUpdate and input polling
                // still run, so a tap can dismiss it.
                Time.timeScale = 0f;
                tutorial_state = 2;
            }
        }
        else if (tutorial_state == 2)
        {
            // The dismiss check runs only while tip02 is visible; the condition-5 check below runs
            // every frame regardless.
            if (tutorial_tip02[PrefsMgr._VirtualPAD].activeSelf)
            {
                if (Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.Return))
                {
                    tutorial_tip02[PrefsMgr._VirtualPAD].SetActive(false);
                    Time.timeScale = 1f;
                }
            }

            if (TagMgr.NPCMgr.Move_SucConditionCur == 5)
            {
                tutorial_tip03[PrefsMgr._VirtualPAD].SetActive(true);
                Time.timeScale = 0f;
                tutorial_state = 3;
            }
        }
        else if (tutorial_state == 3)
        {
            if (Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.Return))
            {
                tutorial_tip03[PrefsMgr._VirtualPAD].SetActive(false);
                tutorial_tip03_1[PrefsMgr._VirtualPAD].SetActive(true);
                tutorial_state = 4;
            }
        }
        else if (tutorial_state == 4)
        {
            if (Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.Return))
            {
                tutorial_tip03_1[PrefsMgr._VirtualPAD].SetActive(false);
                tutorial_tip04.SetActive(true);
                tutorial_state = 5;
            }
        }
        else if (tutorial_state == 5)
        {
            if (Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.Return))
            {
                tutorial_tip04.SetActive(false);
                gameObject.SetActive(false);
                // Restores the time scale frozen when tip03 appeared.
                Time.timeScale = 1f;
                tutorial_state = 6;
            }
        }
    }

    /// <summary>
    /// Only state 0 reacts, so calls after the first are ignored.
    /// </summary>
    public void TouchTutorial()
    {
        if (tutorial_state == 0)
        {
            tutorial_tip01[PrefsMgr._VirtualPAD].SetActive(false);
            // Starts play the same way TouchScreen does outside tutorial mode.
            TagMgr.GameUIMgr.TouchScreen_GameStar();
            Time.timeScale = 1f;
            tutorial_state = 1;
        }
    }
}
