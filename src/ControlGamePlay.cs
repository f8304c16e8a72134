/*
 * Sets up the office work scene. Awake caches components and swaps the room's furniture sprites
 * and positions to match Common.levelNyanKo. On the very first play, recorded in the
 * firstPlayNyanKo pref, Start shows the help screen; otherwise it runs the StartGame coroutine,
 * which plays the intro and then starts the clock and the first question page. Tapping
 * objCancelHelp closes help and starts the same coroutine. Each frame, Update compares
 * LoadPage.score with Common.totalAnswer and shows the quota banner the first time the target is
 * met.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class ControlGamePlay : MonoBehaviour
{
    public GameObject animationStart;
    tk2dSpriteAnimator anim;
    public GameObject clock;
    private AnalogScript analogScript;
    public GameObject loadPage;
    private LoadPage scriptLoadPage;
    public GameObject objBan;
    public GameObject objCay;
    public GameObject objMayTinh;
    public GameObject objThungrac;
    public GameObject objVanPhong;
    public GameObject objHopButDen;
    public GameObject objTrue;
    public GameObject objFalse;
    public GameObject objHoanThanhChiTieu;

    public GameObject objHelpScreen;
    public GameObject objCancelHelp;

    tk2dSprite spriteBan;
    tk2dSprite spriteCay;
    tk2dSprite spriteMayTinh;
    tk2dSprite spriteThungRac;
    tk2dSprite spriteVanPhong;
    tk2dSprite spriteHopButDen;

    /// <summary>
    /// Holds the sprite collection loadImageRoom loaded for the current level; all six room sprites
    /// share it.
    /// </summary>
    tk2dSpriteCollectionData spriteNyankoCollection_1;

    DOTweenAnimation dtnAnim;
    Transform transformCay;
    Transform transformHopButDen;
    Transform transformMayTinh;

    /// <summary>
    /// Latches once the quota banner has been shown, so Update does not play it again.
    /// </summary>
    bool checkChiTieu;
    void Awake()
    {
        anim = animationStart.GetComponent<tk2dSpriteAnimator>();
        analogScript = clock.GetComponent<AnalogScript>();
        scriptLoadPage = loadPage.GetComponent<LoadPage>();
        dtnAnim = objHoanThanhChiTieu.GetComponent<DOTweenAnimation>();
        spriteBan = objBan.GetComponent<tk2dSprite>();
        spriteCay = objCay.GetComponent<tk2dSprite>();
        spriteMayTinh = objMayTinh.GetComponent<tk2dSprite>();
        spriteThungRac = objThungrac.GetComponent<tk2dSprite>();
        spriteVanPhong = objVanPhong.GetComponent<tk2dSprite>();
        spriteHopButDen = objHopButDen.GetComponent<tk2dSprite>();
        transformCay = objCay.transform;
        transformHopButDen = objHopButDen.transform;
        transformMayTinh = objMayTinh.transform;
        // Uses the sprite and transform fields assigned above, so it must stay after them.
        loadImageRoom(Common.levelNyanKo);
        objHelpScreen.SetActive(false);
        objCancelHelp.SetActive(false);
    }

    void loadImageRoom(int level)
    {
        // Each handled level loads a collection from Resources and assigns sprite ids from it.
        // Level 1, and any level outside 0 to 3, keeps the sprites set in the scene.
        switch (level) {
        case 0:
            spriteNyankoCollection_1 = Resources.Load("NyanKolevel_1", typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData;
            spriteBan.Collection = spriteNyankoCollection_1;
            spriteCay.Collection = spriteNyankoCollection_1;
            spriteMayTinh.Collection = spriteNyankoCollection_1;
            spriteThungRac.Collection = spriteNyankoCollection_1;
            spriteVanPhong.Collection = spriteNyankoCollection_1;
            spriteHopButDen.Collection = spriteNyankoCollection_1;
            spriteBan.spriteId = 4;
            spriteCay.spriteId = 5;
            spriteMayTinh.spriteId = 1;
            spriteThungRac.spriteId = 2;
            spriteVanPhong.spriteId = 0;
            spriteHopButDen.spriteId = 3;
            // Level 0 places the plant, the pen box and the computer. Levels 2 and 3 move only
            // some of these, so the rest keep their scene positions.
            transformCay.localPosition = new Vector3(-2.94f, -0.24f, 0);
            transformHopButDen.localPosition = new Vector3(-1.63f, 0.39f, 0);
            transformMayTinh.localPosition = new Vector3(1.67f, 0.66f, 0);
            break;
        case 1:
                break;
        case 2:
            spriteNyankoCollection_1 = Resources.Load("NyanKolevel_3", typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData;
            spriteBan.Collection = spriteNyankoCollection_1;
            spriteCay.Collection = spriteNyankoCollection_1;
            spriteMayTinh.Collection = spriteNyankoCollection_1;
            spriteThungRac.Collection = spriteNyankoCollection_1;
            spriteVanPhong.Collection = spriteNyankoCollection_1;
            spriteHopButDen.Collection = spriteNyankoCollection_1;
            spriteBan.spriteId = 5;
            spriteCay.spriteId = 4;
            spriteMayTinh.spriteId = 1;
            spriteThungRac.spriteId = 3;
            spriteVanPhong.spriteId = 0;
            spriteHopButDen.spriteId = 2;
            transformCay.localPosition = new Vector3(-2.94f, 0.24f, 0);
            break;
        case 3:
            spriteNyankoCollection_1 = Resources.Load("NyanKolevel_4", typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData;
            spriteBan.Collection = spriteNyankoCollection_1;
            spriteCay.Collection = spriteNyankoCollection_1;
            spriteMayTinh.Collection = spriteNyankoCollection_1;
            spriteThungRac.Collection = spriteNyankoCollection_1;
            spriteVanPhong.Collection = spriteNyankoCollection_1;
            spriteHopButDen.Collection = spriteNyankoCollection_1;
            spriteBan.spriteId = 5;
            spriteCay.spriteId = 0;
            spriteMayTinh.spriteId = 1;
            spriteThungRac.spriteId = 3;
            spriteVanPhong.spriteId = 2;
            spriteHopButDen.spriteId = 4;
            transformHopButDen.localPosition = new Vector3(-1.42f, 0.76f, 0);
            transformMayTinh.localPosition = new Vector3(1.67f, 0.64f, 0);
            transformCay.localPosition = new Vector3(-2.94f, 0.24f, 0);
            break;
        }
    }
    // Use this for initialization
    void Start()
    {
        SoundControl.instance.PlaySoundWork();
        System.Collections.Generic.List<Camera> cams = new System.Collections.Generic.List<Camera>();
        foreach (Camera cam in Camera.allCameras)
        {
            cams.Add(cam);
        }
        // With more than one camera, the one at index 1 of Camera.allCameras is destroyed at once
        // and the rest are kept.
        if (cams.Count > 1)
        {
            DestroyImmediate(cams[1].gameObject);
        }
		// Stays hidden until StartGame activates and plays it.
		animationStart.SetActive (false);
        // A stored 0 means first play. Writing 1 here makes help appear only once, and the game
        // then waits until help is dismissed.
        if (PlayerPrefs.GetInt("firstPlayNyanKo") == 0)
        {
            PlayerPrefs.SetInt("firstPlayNyanKo", 1);
            objHelpScreen.SetActive(true);
            objCancelHelp.SetActive(true); 
        }
        else {
            StartCoroutine("StartGame");
        }
        // Runs in both branches, so the result markers and the quota banner start hidden whether
        // or not help is shown.
        objTrue.SetActive(false);
        objFalse.SetActive(false);
        objHoanThanhChiTieu.SetActive(false);
        checkChiTieu = false;
    }

    /// <summary>
    /// Waits use scaled time: 1s pause, 1.5s of intro animation, then 1s pause. The clock and first
    /// page start about 3.5s after the call.
    /// </summary>
    IEnumerator StartGame() {
        yield return new WaitForSeconds(1f);
        animationStart.SetActive(true);
        anim.Play();
        yield return new WaitForSeconds(1.5f);
        animationStart.SetActive(false);
        yield return new WaitForSeconds(1f);
        analogScript.StartGame();
        scriptLoadPage.FirstLoad();
    }
    // Update is called once per frame
    void Update()
    {
        // At level 0 the target is 7, so the banner appears on the frame the score reaches 7 and
        // not again while this object lives.
        if (LoadPage.score >= Common.totalAnswer && !checkChiTieu)
        {
            objHoanThanhChiTieu.SetActive(true);
            dtnAnim.DOPlay();
            checkChiTieu = true;
        }
    }

    void OnEnable()
    {
        EasyTouch.On_TouchStart += On_TouchStart;
    }
    void OnDisable()
    {
        UnsubscribeEvent();
    }
    void OnDestroy()
    {
        UnsubscribeEvent();
    }

    private void UnsubscribeEvent()
    {
        EasyTouch.On_TouchStart -= On_TouchStart;
    }
  
    public void On_TouchStart(Gesture gesture) 
	{
        // Only the help close button reacts here. For first-time players this is where the game
        // starts, instead of in Start.
        if (gesture.pickedObject == objCancelHelp)
        {
            objHelpScreen.SetActive(false);
            objCancelHelp.SetActive(false);
            StartCoroutine("StartGame");
        }
	}
}
