/*
 * Drives one quiz page: it tweens the page into and out of view and turns a tap on the answer
 * collider, or a swipe-out through MoveOut, into score, streak, pay and concentration changes kept
 * in static Common and LoadPage fields. A tap marks the page answered and, after 0.3 seconds, runs
 * the same exit as a swipe. The exit tween ends in NextQuestion, which asks the parent LoadPage
 * for the next question and resets the page. canMoveSwipe gates both paths: only ResetRotation and
 * SetStatus, the ends of the MovingForPath(0) and MovingFocusQuestion tweens, set it, while
 * MoveOut and NextQuestion clear it. The answer collider stays off from NextQuestion until
 * SetCollisionEnable turns it on again.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class PageControl : MonoBehaviour
{
    GameObject text;
    public GameObject collisionAnswer;
    GameObject parent;
    GameObject number;
    GameObject concentrateBar;
    GameObject clock;
    GameObject objTrue;
    GameObject objFalse;
    bool gameover;
    public GameObject conDau;
    LoadPage loadPage;
    ConcentrateBarControl concentrateBarControl;

    tk2dSprite tk2dPageControl;
    public bool canSwipe;
    Transform thisTransform;

    public bool correct;


    AnalogScript scriptClock;

    BoxCollider2D boxAnswer;
    bool answered;
    HandleQuestion handle;

    public int getRender { get; set; }
    public bool canMoveSwipe { get; set; }
    int result { get; set; }

    void Awake()
    {
        thisTransform = transform;
        // Only the first child is kept, because the loop breaks after one pass; with no children
        // text stays null.
        foreach (Transform child in transform)
        {
            text = child.gameObject;
            break;
        }
        concentrateBar = GameObject.FindWithTag("ConcentrateBar");
        concentrateBarControl = concentrateBar.GetComponent<ConcentrateBarControl>();
        tk2dPageControl = GetComponent<tk2dSprite>();
        // The static value is copied once at wake, so later changes to LoadPage.getRenderPage do
        // not reach this page.
        getRender = LoadPage.getRenderPage;

        clock = GameObject.FindWithTag("Clock");
        scriptClock = clock.GetComponent<AnalogScript>();
        handle = GetComponent<HandleQuestion>();
        objTrue = GameObject.FindWithTag("True");
        objFalse = GameObject.FindWithTag("False");

        boxAnswer = collisionAnswer.GetComponent<BoxCollider2D>();
    }

    public void SetCollisionEnable() {
        canSwipe = true;
        boxAnswer.enabled = true;
    }

    /// <summary>
    /// Path 0 turns the page back upright and then reopens swipes; paths 1 and 2 tilt it to 357 and
    /// 351 degrees over longer times and then switch this script off; any other value does nothing.
    /// </summary>
    public void MovingForPath(int numPath)
    {
        switch (numPath)
        {
            case 0:
                thisTransform.DOLocalRotate(new Vector3(0, 0, 0), 0.5f, RotateMode.Fast).SetEase(Ease.Linear).OnComplete(ResetRotation);
                break;
            case 1:
                thisTransform.DOLocalRotate(new Vector3(0, 0, 357f), 0.8f, RotateMode.Fast).SetEase(Ease.Linear).OnComplete(DisableScript);
                break;
            case 2:
                thisTransform.DOLocalRotate(new Vector3(0, 0, 351f), 1.1f, RotateMode.Fast).SetEase(Ease.Linear).OnComplete(DisableScript);
                break;
        }
    }

    void DisableScript()
    {
        enabled = false;
    }

    void ResetRotation()
    {

        // Once the tween ends, the angles are set to exactly zero, and only then can the page be
        // swiped.
        thisTransform.localEulerAngles = new Vector3(0, 0, 0);
        canMoveSwipe = true;
    }

    public void MovingFocusQuestion()
    {
        tk2dPageControl.spriteId = 0;
        thisTransform.DOLocalRotate(new Vector3(0, 0, 0), 0.1f);
        // The rotation and the move both take 0.1 seconds, but only the move's completion reopens
        // swipes.
        thisTransform.DOLocalMove(new Vector3(0, -4.3f, 0), 0.1f, false).SetEase(Ease.Linear).OnComplete(SetStatus);
    }

    void SetStatus()
    {
        canMoveSwipe = true;
    }

    public void MovingFocusQuestionTwo()
    {
        // Both tweens end in DisableScript, so this page's script turns off when the first of them
        // ends.
        thisTransform.DOLocalRotate(new Vector3(0, 0, 357f), 0.1f, RotateMode.Fast).SetEase(Ease.Linear).OnComplete(DisableScript);
        thisTransform.DOLocalMove(new Vector3(0, -4.3f, 0), 0.1f, false).SetEase(Ease.Linear).OnComplete(DisableScript);
    }
    void Start()
    {
        parent = transform.parent.gameObject;
        loadPage = parent.GetComponent<LoadPage>();
        answered = false;
        gameover = false;
        canMoveSwipe = false;
    }

    public void MoveOut()
    {
        // canMoveSwipe is cleared first, so further calls during the exit tween do nothing.
        if (canMoveSwipe)
        {
            canMoveSwipe = false;
            // A swipe is the opposite judgment of a tap: swiping away a page whose answer is
            // correct counts as a miss, and swiping away a wrong one counts as a pass.
            if (correct) {

                objFalse.SetActive(true);
               
                Common.numberCorrectContinuous = 0;

                Common.answerInCorrect++;

                // 集中時間中なら時間を元に戻す
                if (Common.levelConcentrate > 0 && Common.runCountDown == false)
                {
                    scriptClock.ChangeLevel(0);
                }
                // With the level at zero, the next paid answer earns the base rate in
                // CalculateSalery.
                Common.levelConcentrate = 0;
                concentrateBarControl.SetBarZero();
                // Pay drops by one base unit only while it is above the floor for the player's
                // level (1, 5, 10 and 40 for levels 0 to 3); at or below the floor it becomes 0.
                // At level 1, pay of 5 becomes 0 and pay of 6 becomes 6 minus luongCoBan. Levels
                // outside 0 to 3 leave pay unchanged.
                switch (Common.levelNyanKo)
                {
                    case 0:
                        if (LoadPage.getSalery > 1)
                        {
                            LoadPage.getSalery -= Common.luongCoBan;
                        }
                        else
                        {
                            LoadPage.getSalery = 0;
                        }
                        break;
                    case 1:
                        if (LoadPage.getSalery > 5)
                        {
                            LoadPage.getSalery -= Common.luongCoBan;
                        }
                        else
                        {
                            LoadPage.getSalery = 0;
                        }
                        break;
                    case 2:
                        if (LoadPage.getSalery > 10)
                        {
                            LoadPage.getSalery -= Common.luongCoBan;
                        }
                        else
                        {
                            LoadPage.getSalery = 0;
                        }
                        break;
                    case 3:
                        if (LoadPage.getSalery > 40)
                        {
                            LoadPage.getSalery -= Common.luongCoBan;
                        }
                        else
                        {
                            LoadPage.getSalery = 0;
                        }
                        break;
                }

                SoundControl.instance.PlaySoundInCorrect();
                //neu tra loi saikhi gameover dang chay thi
                if (Common.countGameOver >= 0) {
                    // Only a counter at zero or above advances; a negative value is left as it is.
                    Common.countGameOver++;
                }
            } else {

                SoundControl.instance.PlaySoundPass();
                Common.answerCorrect++;
                LoadPage.score++;
                objTrue.SetActive(true);
                Common.numberCorrectContinuous++;

                Common.CHANGE_TIME = true;

                // Streak counts of 2, 3, 5 and 10 earn no pay for that answer. A streak of 1 is
                // paid, 2 and 3 are not, 4 is paid and 5 is not.
                if (Common.numberCorrectContinuous == 2 || Common.numberCorrectContinuous == 3 ||
                    Common.numberCorrectContinuous == 5 || Common.numberCorrectContinuous == 10) {
                } else {
                    CalculateSalery(Common.levelConcentrate);
                }

            }
            // Both branches leave the page the same way, and canMoveSwipe is already false here.
            MoveOutCorrect();
        }
    }

    void MoveOutCorrect()
    {

        // localRotation is a quaternion, so z is a component between -1 and 1 rather than an
        // angle, and the duration stays near a quarter second: z = 0 gives 90 / 360 = 0.25 s.
        float duration = Mathf.Abs(90 - thisTransform.localRotation.z) / 360;

        thisTransform.DOLocalRotate(new Vector3(0, 0, 90), duration, RotateMode.Fast).SetEase(Ease.Linear).OnComplete(NextQuestion);
        // The answer count rises when the exit starts, not when NextQuestion runs.
        loadPage.countAnswer++;

    }

    public void MoveNextPage()
    {
        thisTransform.DOLocalRotate(new Vector3(0, 0, 351f), 0.5f, RotateMode.Fast).OnComplete(DisableScript);
        // The page swaps to sprite 27 at once, while the tilt to 351 degrees plays; when the tilt
        // ends, this script is switched off.
        tk2dPageControl.spriteId = 27;
    }

    public void ResetPosition() {
        // The same quaternion component is used here, so z = 0 gives a zero duration and a page
        // that is already upright settles at once.
        float duration = Mathf.Abs(thisTransform.localRotation.z) / 180;
        thisTransform.DOLocalRotate(new Vector3(0, 0, 0), duration, RotateMode.Fast);
    }

    /// <summary>
    /// Runs when the exit tween completes. It loads the next question and resets this page for
    /// reuse.
    /// </summary>
    void NextQuestion()
    {

        //set cau hoi tiep theo
        loadPage.setQuestion();

        // The per-answer mark is hidden again, and the collider stays off until
        // SetCollisionEnable, so the new question cannot be tapped early.
        conDau.SetActive(false);

        boxAnswer.enabled = false;
        answered = false;


        canMoveSwipe = false;
    }
    IEnumerator ChangePage()
    {
        yield return new WaitForSeconds(0.3f);
        // A game over during the wait keeps the page where it is.
        if (Common.gameOver)
        {
            yield break;
        }
        // This is reached only from a tap, so the tap path and the swipe path share the same exit
        // tween and countAnswer step.
        MoveOutCorrect();
    }
    /// <summary>
    /// Pay is scaled by concentration level: 1, 1.5, 2 and 3 times the base for levels 0 to 3, and
    /// nothing for other values. With a base of 10 at level 1, pay rises by 15.
    /// </summary>
    void CalculateSalery(int levelConcentrate) {
        switch (levelConcentrate) {
            case 0:
                LoadPage.getSalery += Common.luongCoBan;
                break;
            case 1:
                LoadPage.getSalery += (Common.luongCoBan * 1.5f);
                break;
            case 2:
                LoadPage.getSalery += (Common.luongCoBan * 2);
                break;
            case 3:
                LoadPage.getSalery += (Common.luongCoBan * 3);
                break;
        }
    }
    void Update()
    {
        // gameover
        if (Common.gameOver && !gameover)
        {
            // The latch makes StopAllCoroutines run once, which cancels a ChangePage still
            // waiting, so a game over during the delay leaves the page in place.
            gameover = true;
            StopAllCoroutines();
        }

        // answered is set once an answer is tapped. It blocks further taps until NextQuestion
        // clears it.
        if (Input.GetMouseButtonDown(0) && !answered)
        {
            // Define the raycast
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);

            // A tap counts only on this page's own answer collider, while swipes are open and the
            // game is not quitting.
            if (hit.collider != null && hit.transform.gameObject == collisionAnswer && canMoveSwipe && !Common.quitgame)
            {
                
                // A correct answer gets the same bookkeeping as a swiped pass, apart from the
                // sound.
                if (correct)
                {
                    
                    objTrue.SetActive(true);

                    SoundControl.instance.PlaySoundCorrect();
                    Common.answerCorrect++;
                    LoadPage.score++;
                    Common.numberCorrectContinuous++;
                    Common.CHANGE_TIME = true;

                    if (Common.numberCorrectContinuous == 2 || Common.numberCorrectContinuous == 3 ||
                        Common.numberCorrectContinuous == 5 || Common.numberCorrectContinuous == 10)
                    {
                    }
                    else
                    {
                        CalculateSalery(Common.levelConcentrate);
                    }
                }
                else
                {
                    // A wrong answer repeats the miss bookkeeping of MoveOut: the streak resets,
                    // concentration and the bar drop to zero, pay is cut and the game-over counter
                    // advances.
                    objFalse.SetActive(true);
                   

                    Common.numberCorrectContinuous = 0;
                    Common.answerInCorrect++;


                    // 集中時間中なら時間を元に戻す
                    if (Common.levelConcentrate > 0 && Common.runCountDown == false)
                    {
                        scriptClock.ChangeLevel(0);
                    }
                    Common.levelConcentrate = 0;
                    concentrateBarControl.SetBarZero();

                    switch (Common.levelNyanKo) {
                        case 0:
                            if (LoadPage.getSalery > 1){
                                LoadPage.getSalery -= Common.luongCoBan;
                            } else {
                                LoadPage.getSalery = 0;
                            }
                            break;
                        case 1:
                            if (LoadPage.getSalery > 5) {
                                LoadPage.getSalery -= Common.luongCoBan;
                            } else {
                                LoadPage.getSalery = 0;
                            }
                            break;
                        case 2:
                            if (LoadPage.getSalery > 10) {
                                LoadPage.getSalery -= Common.luongCoBan;
                            } else {
                                LoadPage.getSalery = 0;
                            }
                            break;
                        case 3:
                            if (LoadPage.getSalery > 40) {
                                LoadPage.getSalery -= Common.luongCoBan;
                            } else {
                                LoadPage.getSalery = 0;
                            }
                            break;
                    }

                    SoundControl.instance.PlaySoundInCorrect();
                    //neu tra loi saikhi gameover dang chay thi
                    if (Common.countGameOver >= 0)
                    {
                        Common.countGameOver++;
                    }
                }
                // The mark is shown for either result and stays until NextQuestion hides it.
                conDau.SetActive(true);

                // answered stays set through the delay and the exit tween, so a second tap cannot
                // score twice.
                answered = true;

                if (!Common.gameOver)
                {
                    // ChangePage waits 0.3 seconds and then runs MoveOutCorrect; if the game is
                    // already over, no exit is scheduled and the page stays.
                    StartCoroutine(ChangePage());
                }
                handle.enabled = false;
            }
        }
    }
}
