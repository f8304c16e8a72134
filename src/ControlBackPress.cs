/*
 * Pauses the game on the back key and shows a quit dialog, then reads taps on its yes and no
 * buttons. Yes advances the saved question group and loads SceneLoad; no resumes play.
 * Common.quitgame tells other scripts the dialog is up.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ControlBackPress : MonoBehaviour {
    public GameObject dialog;
    public GameObject yes;
    public GameObject no;
    bool click;
    // Use this for initialization
	void Start () {
        Common.quitgame = false;

        click = false;
	}
	
	// Update is called once per frame
	void Update () {	
        if (Input.GetKeyDown(KeyCode.Escape))
        {          
            // The pause sets timeScale to 0 and mutes the sound, which stops scaled timers and
            // coroutine waits until the player answers; both answers set both back.
            SoundControl.instance.SoundOff(true);
            Time.timeScale = 0;
            dialog.SetActive(true);
            Common.quitgame = true;
            click = true;
        }
        if(Input.GetMouseButtonDown(0) && click)
        {
            // A zero-length 2D raycast from the tap's world point returns the collider under it;
            // it is a query rather than a simulation step, so it still works while timeScale is 0.
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            if (hit.collider != null)
            {
                if (hit.transform.gameObject == yes)
                {
                    click = false;
                    Common.groupQuestion++;
                    // Groups run from 1 to 10 and wrap from 10 back to 1; PlayerPrefs keeps the
                    // value beyond the session.
                    if (Common.groupQuestion > 10)
                    {
                        PlayerPrefs.SetInt("GroupQuestion", 1);
                        Common.groupQuestion = 1;
                    }
                    else
                    {
                        PlayerPrefs.SetInt("GroupQuestion", Common.groupQuestion);
                    }
                    Time.timeScale = 1;
                    // Sound goes back to SoundControl.soundOff rather than being forced on as in
                    // the no branch.
                    SoundControl.instance.SoundOff(SoundControl.soundOff);
                    Application.LoadLevel("SceneLoad");
                }
                else if (hit.transform.gameObject == no)
                {            
                    Time.timeScale = 1;
                    SoundControl.instance.SoundOff(false);
                    Common.quitgame = false;
                    dialog.SetActive(false);                
                    // click stays true after no, so later taps are still checked.
                    click = true;
                }
            }
        }
	}
}
