/*
 * Runs a timed round on a clock face. After StartGame, a self-restarting coroutine moves the
 * second hand one tick per interval, and a one-second repeating check counts toward timeMilestone.
 * Five seconds before the milestone, the check starts a countdown that ends the round as a win or
 * a loss. When Update sees a qualifying right-answer streak, ChangeLevel lengthens the interval
 * and recomputes the milestone from the ticks left. Static Common flags carry game-over, countdown
 * and result state between scripts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using DG.Tweening;

public class AnalogScript : MonoBehaviour {
    public static int hour;
    public static int minute;
    public static int second;

    

    public GameObject hourLine;
    public GameObject secondLine;
    public GameObject door;
    public GameObject coutDown;
    private tk2dSprite spriteDoor;
    private tk2dSpriteAnimator animCountDown;

    public GameObject numProcess;
    public GameObject numReach;
    public GameObject taptrung;
    public GameObject bangthongBao;
    public GameObject cat;
    public GameObject chongsach;
    public GameObject hoanThanhChiTieu;
    float timeSetDoorColor;
    public GameObject win;
    public GameObject lose;
    public GameObject loadPage;

    //room
    public GameObject room;

    private Color color;

    private int t
    {
        get;
        set;
    }

    /// <summary>
    /// Seconds between second-hand ticks; ChangeSecond reads it again at every restart.
    /// </summary>
    private float time
    {
        get;
        set;
    }

    private int timeAlert
    {
        get;
        set;
    }

    /// <summary>
    /// Seconds from the last reset until time is up; the countdown starts five seconds before it.
    /// </summary>
    public int timeMilestone
    {
        get;
        set;
    }

	void Awake () {
        timeSetDoorColor = 0;

        hour = 7;
        // Zero duration places the hour hand at once, at 7 × 30 = 210 degrees clockwise.
        hourLine.transform.DORotate(new Vector3(0, 0, -hour * 30), 0);

        t = System.DateTime.Now.Second + 1;
        second = 0;
        // This is the level-0 interval, 46/35 seconds, so 35 ticks take exactly the 46-second
        // milestone set below.
        time = 1.3142858f;

        timeMilestone = 46;

        spriteDoor = door.GetComponent<tk2dSprite>();
        animCountDown = coutDown.GetComponent<tk2dSpriteAnimator>();
        Common.win = true;
    }
    bool gameover;
    // Use this for initialization
    void Start()
    {
        
        timeAlert = 0;
        coutDown.SetActive(false);
        Common.runCountDown = false;

        gameover = false;
    }

    public void StartGame()
    {
        StartCoroutine(ChangeSecond(time));

        // The first CheckTime runs at once, so timeAlert reaches milestone − 5 after milestone − 6
        // seconds; with 46 that is at 40 seconds.
        InvokeRepeating("CheckTime", 0f, 1f);
    }

    private void CheckTime()
    {
        timeAlert++;

        int timeRunCountDown = timeMilestone - 5;

        // Equality fires this once; with DEBUGQuestion set, the count goes on and no countdown
        // starts.
        if (timeAlert == timeRunCountDown && !Common.DEBUGQuestion)
        {
            StartCoroutine("RunCountDown");
            CancelInvoke("CheckTime");
        }
    }

    /// <summary>
    /// Counts five to one a second apart, then after two more seconds hides the round's UI. It
    /// shows win if LoadPage.score has reached Common.totalAnswer and lose otherwise, stores the
    /// result in Common.win, then disables this object.
    /// </summary>
    IEnumerator RunCountDown()
    {
        // Set first so Update stops calling ChangeLevel while the countdown runs.
        Common.runCountDown = true;
        coutDown.SetActive(true);
        animCountDown.Play("AnimFive");
        yield return new WaitForSeconds(1f);
        animCountDown.Play("AnimFour");
        yield return new WaitForSeconds(1f);
        animCountDown.Play("AnimThree");
        yield return new WaitForSeconds(1f);
        animCountDown.Play("AnimTwo");
        yield return new WaitForSeconds(1f);
        animCountDown.Play("AnimOne");
        yield return new WaitForSeconds(1f);
        StopCoroutine("ChangeSecond");

        coutDown.SetActive(false);
        yield return new WaitForSeconds(1f);
        SoundControl.instance.PlaySoundTimeUp();
        yield return new WaitForSeconds(1f);
        Time.timeScale = 0;
        HideGameObject();
        if (LoadPage.score >= Common.totalAnswer)
        {
            Common.win = true;
            win.SetActive(true);
            SoundControl.instance.PlaySoundBGWin();
        }
        else
        {
            Common.win = false;
            lose.SetActive(true);
            SoundControl.instance.PlaySoundBGLose();
        }
        Time.timeScale = 1;
        gameObject.SetActive(false);
    }

    public void HideGameObject()
    {
        if (hoanThanhChiTieu.activeInHierarchy)
        {
            hoanThanhChiTieu.SetActive(false);           
        }
        loadPage.SetActive(false);
        numProcess.SetActive(false);
        numReach.SetActive(false);
        taptrung.SetActive(false);
        bangthongBao.SetActive(false);
        cat.SetActive(false);
        chongsach.SetActive(false);
    }

    public void ChangeLevel(int level)
    {     
        // Intervals are (46 + 9 × level) / 35 seconds; a level outside 0–3 keeps the current
        // interval but still resets the milestone.
        switch (level)
        {
            case 0:
                time = 1.3142858f;
                break;

            case 1:
                time = 1.5714285f;
                break;

            case 2:
                time = 1.8285714f;
                break;

            case 3:
                time = 2.0857143f;
                break;
        }
        ChangeMilesStone();
    }

    private void ChangeMilesStone()
    {
        // Ticks left before the hand reaches 35, times the interval, give the seconds left; e.g.
        // level 1 at second 10 gives (int)(25 × 1.5714285) = 39.
        int x = (35 - second);

        timeMilestone = (int)(x * time);

        // A floor of 6 keeps milestone − 5 at least 1, which CheckTime reaches on its next tick,
        // even when second is at or past 35.
        if (timeMilestone < 6)
        {
            timeMilestone = 6;
        }

        timeAlert = 0;
    }

    IEnumerator ChangeSecond(float timeStart)
    {
        // Each run advances one tick, waits, then starts a fresh coroutine with the current time,
        // so a new interval applies from the next tick.
        second++;      

        if (second == 20)
        {
            spriteDoor.spriteId = 16;
        }

        if (second == 30)
        {
            spriteDoor.spriteId = 15;
        }

        secondLine.transform.DORotate(new Vector3(0, 0, -second * 6), 0);
        yield return new WaitForSeconds(timeStart);
        StartCoroutine(ChangeSecond(time));
    }
    
    // Update is called once per frame
    void Update()
    {
        // The local flag makes StopAllCoroutines and CancelInvoke run once rather than every frame.
        if (Common.gameOver && !gameover)
        {
            gameover = true;
            StopAllCoroutines();
            CancelInvoke("CheckTime");
        }
        // A right answer sets CHANGE_TIME; streaks of 3, 5 and 10 raise the concentration to 1, 2
        // and 3, which shows the bar and, unless the countdown runs, slows the clock.
        if (Common.CHANGE_TIME)
        {
            Common.CHANGE_TIME = false;
            // Only streaks of exactly 3, 5 or 10 give index 1–3, so a streak of 5 gives level 2; a
            // streak of 0 gives 0 and any other count −1, and both are skipped.
            int level = Array.IndexOf(new int[] { 0, 3, 5, 10 }, Common.numberCorrectContinuous);
            if (level > 0)
            {
                Common.levelConcentrate = level;
                GameObject.FindWithTag("ConcentrateBar").GetComponent<ConcentrateBarControl>().SetBar();
                if (!Common.runCountDown)
                {
                    ChangeLevel(level);
                }
            }
        }
    }
}
