using UnityEngine;
using DG.Tweening;

/// <summary>
/// Result screen. It advances the question group and offers buttons to the work scene (spends mana)
/// or to the town.
/// </summary>
public class ResultScript : MonoBehaviour
{
    public GameObject buttonGoTown;
    public GameObject buttonGoTitle;
    int idButton;
    tk2dSprite sprite;
    tk2dSprite tk2dBtnTitle;
    bool canTouch;
    void Awake()
    {
        canTouch = true;
        sprite = GetComponent<tk2dSprite>();
        tk2dBtnTitle = buttonGoTitle.GetComponent<tk2dSprite>();
        // textMoney must be set in the inspector before Awake runs.
        renderText = textMoney.GetComponent<Renderer>();
        // A won session banks the pay shown on this screen before the other scripts read it, and the
        // level follows the rank bands of ControlProgressJob.
        if (Common.win)
        {
            Common.salery += (int)LoadPage.getSalery;
            Common.saleryUpLevel += (int)LoadPage.getSalery;
            Common.levelNyanKo = Common.saleryUpLevel <= 300 ? 0 : Common.saleryUpLevel <= 4000 ? 1 : Common.saleryUpLevel <= 15000 ? 2 : 3;
            PlayerPrefs.SetInt("SaleryNyanKo", Common.salery);
            PlayerPrefs.SetInt("SaleryNyanKoUpLevel", Common.saleryUpLevel);
            PlayerPrefs.SetInt("levelNyanKo", Common.levelNyanKo);
        }
    }
    void Update() {
        // The button looks hidden below timeStep of mana, the least TouchDone lets the player go on
        // with.
        if (ManaScript.mana < ManaScript.timeStep) {
            tk2dBtnTitle.spriteId = sprite.GetSpriteIdByName("btn_go_title_hide");
        } else {
            tk2dBtnTitle.spriteId = sprite.GetSpriteIdByName("btn_go_title_show");
        }
        if (Input.GetKeyDown(KeyCode.Escape)) {
            Application.LoadLevel("SceneLoad");
        }
    }
    void Start()
    {
        // bgm
        SoundControl.instance.PlaySoundBGResult();
        // Resets the time scale in case the game scene left it paused or scaled.
        Time.timeScale = 1;
        Common.quitgame = false;



        System.Collections.Generic.List<Camera> cams = new System.Collections.Generic.List<Camera>();

        foreach (Camera cam in Camera.allCameras) {
            cams.Add(cam);
        }

        // With more than one camera, the first one in Camera.allCameras is destroyed at once. This
        // assumes it is the one carried over from the previous scene.
        if (cams.Count > 1) {
            DestroyImmediate(cams[0].gameObject);
        }

        // Groups run from 1 to 10. After 10 comes 1, and the new value is saved for the next
        // session.
        Common.groupQuestion += 1;
        if (Common.groupQuestion > 10) {
            PlayerPrefs.SetInt("GroupQuestion", 1);
            Common.groupQuestion = 1;
        } else {
            PlayerPrefs.SetInt("GroupQuestion", Common.groupQuestion);
        }
    }
    public GameObject textMoney;
    Renderer renderText;
    TextMesh text;


    void OnEnable()
    {
        // Subscribe to the touch events
        EasyTouch.On_TouchStart += On_TouchStart;
        EasyTouch.On_TouchDown += On_TouchDown;
        EasyTouch.On_TouchUp += On_TouchUp;
    }

    void OnDisable()
    {
        // Unsubscribing on both disable and destroy is harmless, because removing a handler that
        // is not subscribed does nothing.
        UnsubscribeEvent();
    }

    void OnDestroy()
    {
        UnsubscribeEvent();
    }

    void UnsubscribeEvent()
    {
        EasyTouch.On_TouchStart -= On_TouchStart;
        EasyTouch.On_TouchDown -= On_TouchDown;
        EasyTouch.On_TouchUp -= On_TouchUp;
    }

    public void On_TouchStart(Gesture gesture)
    {
        if (canTouch) {
            if (gesture.pickedObject == buttonGoTitle)
            {
                SoundControl.instance.PlaySoundButtonOK();

                buttonGoTitle.transform.DOScale(0.9f,0.2f);
            }
            else if (gesture.pickedObject == buttonGoTown)
            {
                SoundControl.instance.PlaySoundButtonOK();
                buttonGoTown.transform.DOScale(0.9f, 0.2f);
            }
        }
      

      

    }
    public void On_TouchDown(Gesture gesture)
    {
        
    }
    public void On_TouchUp(Gesture gesture)
    {
        if (canTouch) {
            if (gesture.pickedObject == buttonGoTitle) {
                // canTouch is cleared at once, so only the first button released is acted on; it is
                // set again if the work scene cannot be paid for.
                canTouch = false;
                idButton = 1;
                buttonGoTitle.transform.DOScale(1, 0.2f).OnComplete(TouchDone);
            } else if (gesture.pickedObject == buttonGoTown) {

                canTouch = false;
                idButton = 2;
                buttonGoTown.transform.DOScale(1, 0.2f).OnComplete(TouchDone);

            }
        }

    }

    void TouchDone() {
        if (idButton == 1 && !Common.quitgame) {
            // A session needs timeStep of mana, so mana never goes below zero. The new value is
            // saved before the work scene loads.
            if (ManaScript.mana >= ManaScript.timeStep) {
                ManaScript.mana -= ManaScript.timeStep;
                PlayerPrefs.SetInt("mana", ManaScript.mana);
                Application.LoadLevel("WorkScene");
            } else {
                canTouch = true;
            }
        } else if (idButton == 2 && !Common.quitgame) {
            Application.LoadLevel("SceneLoadTown");
        }
    }
}
