/*
 * Space pauses the game: it mutes sound, sets Time.timeScale to 0 and shows a quit dialog. Mouse
 * clicks on yes restore the time scale and quit; clicks on no resume time and sound and hide the
 * dialog.
 */
using UnityEngine;

public class ControlExitGame : MonoBehaviour
{
    public GameObject dialog;
    public GameObject yes;
    public GameObject no;
    void Start()
    {
        Common.quitgame = false;
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            SoundControl.instance.SoundOff(true);
            Time.timeScale = 0;
            dialog.SetActive(true);
        }
            if (Input.GetMouseButtonDown(0)) 
            {
                // A ray with zero direction hits whatever collider lies under the cursor's world
                // point. It still works while paused, because Update keeps running when timeScale
                // is 0.
                RaycastHit2D hit2D = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
                if (hit2D.collider != null)
                {
                    if(hit2D.transform.gameObject == yes)
                    {
                        Time.timeScale = 1;
                        Application.Quit();
                    }
                    else if(hit2D.transform.gameObject == no)
                    {
                        Time.timeScale = 1;
                        SoundControl.instance.SoundOff(false);
						dialog.SetActive (false);
                    }
                }
            }
    }
}
