/*
 * Runs a debug panel on the title screen. While the panel is shown it turns off the title buttons'
 * colliders and handles EasyTouch taps itself. Taps can fill mana, add fixed amounts of money,
 * wipe saved progress, pick a question group or close the panel. Every accepted tap sets canTouch
 * false and starts a one-second punch tween whose OnComplete calls ResetTouch, so only one button
 * acts per second. Money and progress live in static Common fields and are written to PlayerPrefs
 * under the same keys ControlPrefabsData reads at startup.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class ControlDebug : MonoBehaviour
{
    /// <summary>
    /// Scene references set in the Inspector. Each is compared by identity with
    /// gesture.pickedObject, so a button responds only when EasyTouch reports that exact object as
    /// picked.
    /// </summary>
    public GameObject btnFullmana;
    public GameObject btn10;
    public GameObject btn100;
    public GameObject btn1000;
    public GameObject btn10000;
    public GameObject btnExit;
    public GameObject backGround;
    public GameObject btnReset;

    /// <summary>
    /// Question group buttons, which pass the group numbers 1 to 10 to ControlButtonAnswer.
    /// </summary>
    public GameObject btnGroupOne;
    public GameObject btnGroupTwo;
    public GameObject btnGroupThree;
    public GameObject btnGroupFour;
    public GameObject btnGroupFive;
    public GameObject btnGroupSix;
    public GameObject btnGroupSeven;
    public GameObject btnGroupEight;
    public GameObject btnGroupNine;
    public GameObject btnGroupTen;

	public GameObject btnStart;
	public GameObject btnHelp;
	public GameObject btnTown;
    public GameObject btnShowDebug;
    /// <summary>
    /// Colliders of the title screen buttons, cached in Awake so that OnEnable and OnDisable can
    /// switch them without looking them up again.
    /// </summary>
    private BoxCollider2D boxBtnStart;
    private BoxCollider2D boxBtnHelp;
    private BoxCollider2D boxBtnTown;
    private BoxCollider2D boxBtnDebug;
    private TitleScript titleScript;
    /// <summary>
    /// Tap gate: false from an accepted tap until that tap's punch tween finishes and ResetTouch
    /// sets it back.
    /// </summary>
    private bool canTouch;
    void Awake()
    {
        // Awake runs before OnEnable, so these colliders are cached by the time DisableBoxcollider
        // uses them.
        titleScript = backGround.GetComponent<TitleScript>();
        boxBtnStart = btnStart.GetComponent<BoxCollider2D>();
        boxBtnDebug = btnShowDebug.GetComponent<BoxCollider2D>();
        boxBtnHelp = btnHelp.GetComponent<BoxCollider2D>();
        boxBtnTown = btnTown.GetComponent<BoxCollider2D>();
    }
	// Use this for initialization
	void Start () 
	{
        SoundControl.instance.PlaySoundBGTitle();
        // Opens the gate for the first tap. The field starts false, so taps that arrive between
        // OnEnable and Start are ignored.
        canTouch = true;
	}
    void OnEnable()
    {
        // Turns off the title buttons so that taps on the panel do not also reach the title menu
        // underneath.
        DisableBoxcollider();
        EasyTouch.On_TouchStart += On_TouchStart;
        EasyTouch.On_TouchDown += On_TouchDown;
        EasyTouch.On_TouchUp += On_TouchUp;
    }
    void OnDisable()
    {
        // Restores the title buttons whenever the panel is hidden, including when the exit button
        // calls SetActive(false).
        EnableBoxcollider();
        UnsubscribeEvent();
    }
    void OnDestroy()
    {
        // Removing a handler that is not subscribed does nothing for a C# event, so unsubscribing
        // in both OnDisable and OnDestroy is harmless.
        UnsubscribeEvent();
    }

    private void UnsubscribeEvent()
    {
        EasyTouch.On_TouchStart -= On_TouchStart;
        EasyTouch.On_TouchDown -= On_TouchDown;
        EasyTouch.On_TouchUp -= On_TouchUp;
    }

    void ResetTouch() {
        canTouch = true;
    }

    void DisableBoxcollider()
    {
        boxBtnDebug.enabled = false;
        boxBtnHelp.enabled = false;
        boxBtnTown.enabled = false;
        boxBtnStart.enabled = false;
    }

    void EnableBoxcollider()
    {
        boxBtnDebug.enabled = true;
        boxBtnHelp.enabled = true;
        boxBtnTown.enabled = true;
        boxBtnStart.enabled = true;
    }

    public void On_TouchStart(Gesture gesture) 
	{
        // Ignores every tap while an earlier button's tween is still running.
        if (canTouch)
        {
            // This is a separate if, not part of the else-if chain. After the panel closes, the
            // rest of the method still runs, including the salary cap and save below.
            if (gesture.pickedObject == btnExit)
            {
                SoundControl.instance.PlaySoundButtonOK();
                Common.DEBUG = false;
                titleScript.SetActiveImobile();
                // Deactivating the panel triggers OnDisable, which re-enables the title colliders
                // and unsubscribes this handler.
                gameObject.SetActive(false);
                canTouch = true;
            }
            if (gesture.pickedObject == btnFullmana)
            {
                SoundControl.instance.PlaySoundButtonOK();
                // Punches the button 0.02 units on x for one second with 10 vibrations; OnComplete
                // reopens the gate.
                btnFullmana.transform.DOPunchPosition(new Vector3(0.02f, 0, 0), 1f, 10, 1, false).OnComplete(ResetTouch);
                ManaScript.mana = 60;
                canTouch = false;
            }
            else if (gesture.pickedObject == btn10)
            {
                SoundControl.instance.PlaySoundButtonOK();
                btn10.transform.DOPunchPosition(new Vector3(0.02f, 0, 0), 1f, 10, 1, false).OnComplete(ResetTouch);
                Common.salery = Common.salery + 10;
                canTouch = false;
            }
            else if (gesture.pickedObject == btn100)
            {
                SoundControl.instance.PlaySoundButtonOK();
                btn100.transform.DOPunchPosition(new Vector3(0.02f, 0, 0), 1f, 10, 1, false).OnComplete(ResetTouch);
                Common.salery = Common.salery + 100;
                canTouch = false;
            }
            else if (gesture.pickedObject == btn1000)
            {
                SoundControl.instance.PlaySoundButtonOK();
                btn1000.transform.DOPunchPosition(new Vector3(0.02f, 0, 0), 1f, 10, 1, false).OnComplete(ResetTouch); 
                Common.salery = Common.salery + 1000;
                canTouch = false;
            }
            else if (gesture.pickedObject == btn10000)
            {
                SoundControl.instance.PlaySoundButtonOK();
                btn10000.transform.DOPunchPosition(new Vector3(0.02f, 0, 0), 1f, 10, 1, false).OnComplete(ResetTouch);
                Common.salery = Common.salery + 10000;
                canTouch = false;
            }
            // Caps the balance: 995000 plus the 10000 button gives 1005000, which is stored as
            // 999999. Like the save below, this runs for every accepted tap, not only for the
            // money buttons.
            if (Common.salery >= 999999)
            {
                Common.salery = 999999;
            }
            PlayerPrefs.SetInt("SaleryNyanKo", Common.salery);
            // Reset zeroes the saved salary, database flag, level and level-up salary. It then
            // reloads the Common fields from those keys so memory matches storage.
            if (gesture.pickedObject == btnReset) {
                SoundControl.instance.PlaySoundButtonOK();
                PlayerPrefs.SetInt("SaleryNyanKo", 0);
                PlayerPrefs.SetInt("CreateDBNyanKo", 0);
                PlayerPrefs.SetInt("levelNyanKo", 0);
                PlayerPrefs.SetInt("SaleryNyanKoUpLevel", 0);
                Common.saleryUpLevel = PlayerPrefs.GetInt("SaleryNyanKoUpLevel");
                Common.salery = PlayerPrefs.GetInt("SaleryNyanKo");
                Common.levelNyanKo = PlayerPrefs.GetInt("levelNyanKo");
                // Uses the same level table as ControlPrefabsData. After a reset the level is 0,
                // so this always takes case 0 and sets totalAnswer to 7 and luongCoBan to 1.
                switch (Common.levelNyanKo) {
                case 0:
                    Common.totalAnswer = 7;
                    Common.luongCoBan = 1;
                    break;
                case 1:
                    Common.totalAnswer = 12;
                    Common.luongCoBan = 5;
                    break;
                case 2:
                    Common.totalAnswer = 15;
                    Common.luongCoBan = 10;
                    break;
                case 3:
                    Common.totalAnswer = 17;
                    Common.luongCoBan = 40;
                    break;
                }
                btnReset.transform.DOPunchPosition(new Vector3(0.02f, 0, 0), 1f, 10, 1).OnComplete(ResetTouch);
                canTouch = false;
            }
            else if (gesture.pickedObject == btnGroupOne)
            {
                SoundControl.instance.PlaySoundButtonOK();

                // The group branches do not close the gate themselves; ControlButtonAnswer sets
                // canTouch false and starts the tween.
                ControlButtonAnswer(1, btnGroupOne);
            }
            else if (gesture.pickedObject == btnGroupTwo)
            {
                SoundControl.instance.PlaySoundButtonOK();
                ControlButtonAnswer(2, btnGroupTwo);
            }
            else if (gesture.pickedObject == btnGroupThree)
            {
                SoundControl.instance.PlaySoundButtonOK();
                ControlButtonAnswer(3, btnGroupThree);
            }
            else if (gesture.pickedObject == btnGroupFour)
            {
                SoundControl.instance.PlaySoundButtonOK();
                ControlButtonAnswer(4, btnGroupFour);
            }
            else if (gesture.pickedObject == btnGroupFive)
            {
                SoundControl.instance.PlaySoundButtonOK();
                ControlButtonAnswer(5, btnGroupFive);
            }
            else if (gesture.pickedObject == btnGroupSix)
            {
                SoundControl.instance.PlaySoundButtonOK();
                ControlButtonAnswer(6, btnGroupSix);
            }
            else if (gesture.pickedObject == btnGroupSeven)
            {
                SoundControl.instance.PlaySoundButtonOK();
                ControlButtonAnswer(7, btnGroupSeven);
            }
            else if (gesture.pickedObject == btnGroupEight)
            {
                SoundControl.instance.PlaySoundButtonOK();
                ControlButtonAnswer(8, btnGroupEight);
            }
            else if (gesture.pickedObject == btnGroupNine)
            {
                SoundControl.instance.PlaySoundButtonOK();
                ControlButtonAnswer(9, btnGroupNine);
            }
            else if (gesture.pickedObject == btnGroupTen)
            {
                SoundControl.instance.PlaySoundButtonOK();
                ControlButtonAnswer(10, btnGroupTen);
            }
        }
	}

    /// <summary>
    /// Flags Common.DEBUGQuestion, saves the chosen group under GroupQuestion and copies it into
    /// Common. It then runs the same punch-and-gate step as the other buttons. ControlPrefabsData
    /// adds one to the stored GroupQuestion whenever its Start runs, wrapping past 10 back to 1.
    /// </summary>
    void ControlButtonAnswer(int group, GameObject thisButton)
    {
        Common.DEBUGQuestion = true;
        PlayerPrefs.SetInt("GroupQuestion", group);
        Common.groupQuestion = group;
        thisButton.transform.DOPunchPosition(new Vector3(0.02f, 0, 0), 1f, 10, 1).OnComplete(ResetTouch);
        canTouch = false;
    }

    /// <summary>
    /// Empty handlers, subscribed and unsubscribed together with On_TouchStart.
    /// </summary>
    public void On_TouchDown(Gesture gesture)
    {
    }

    public void On_TouchUp(Gesture gesture)
    {
    }
	// Update is called once per frame
	void Update () 
	{

    }

}
