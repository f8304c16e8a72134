/*
 * Drives a title screen. Awake restores or seeds a saved rank string, starts the intro and looping
 * cloud tweens, rescales the corner buttons by the object's own local scale and caches their
 * colliders. Touch-start events pick a button and store its code in numOfButton. The start and
 * help buttons then go through the WaitAnimButton coroutine, while the town and share buttons run
 * a punch tween whose completion calls ButtonEnd. canTouch gates input while a delay or animation
 * runs, and ManageButton switches the main buttons, the close button and the ad view together.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;
using System.Text;
using UnityEngine.UI;


public class TitleScript : MonoBehaviour {
	
	/// <summary>
	/// Buttons are matched by reference against the touched object, so each field must hold the
	/// exact object that carries the collider.
	/// </summary>
	public GameObject buttonSound,buttonStart,buttonHelp,buttonTown,buttonTwitter,buttonFace,buttonLine,buttonClose,dialogNotConnect,
	helpScreen,dialogMana,nyankoTitle,cloud1,cloud2,btnDebug,showDebug;
	/// <summary>
	/// The sprites on these objects are faded to black before the work scene activates.
	/// </summary>
	public List<GameObject> listObject;
	private List<tk2dSprite> listSprite;
	public ShareFBScript shareFBScript;
	/// <summary>
	/// The object's local scale at Awake, used as a layout factor for button positions and sizes.
	/// </summary>
	private Vector3 scale;
	/// <summary>
	/// False while a button delay or tween is pending; both touch handlers ignore input then.
	/// </summary>
	private bool canTouch;
	private tk2dSprite sprite;
	public Texture2D imageToShare;
	private string textShare,positionNyanko;
	/// <summary>
	/// numOfButton holds the code of the last pressed button: 1 sound, 2 start, 3 help, 4 town, 5
	/// to 7 share, 8 close, and -1 before any press. WaitAnimButton and ButtonEnd read it later.
	/// </summary>
	private int growUpSpeed,numOfButton;
	public Camera tk2dcamera;	
	public GameObject loading;
	private Transform transLoading;
	public TextMesh textInstallApp;
	public GameObject diaglogInstallApp;
	public WebViewScript imobileAds;

	/// <summary>
	/// Cached so ManageButton can switch hit-testing on all buttons at once without repeated
	/// lookups.
	/// </summary>
	private BoxCollider2D boxSound, boxStart, boxHelp, boxTwitter, boxLine, boxFace, boxDebug, boxTown;
	public TextMesh textQC;
	private void Awake () {
		numOfButton = -1;
		// On first run the default rank is stored, so later share texts always have a value.
		if(!PlayerPrefs.HasKey("chucVu")){
			positionNyanko = Common.POSITION_ASSISTANT;
			PlayerPrefs.SetString ("chucVu",positionNyanko);
		} else {
		positionNyanko = PlayerPrefs.GetString("chucVu");
		}
		sprite = GetComponent<tk2dSprite> ();
		canTouch = true;
		scale = gameObject.transform.localScale;
		// Tween targets are multiplied by scale, so with scale.y of 0.5 the title drops to y 2.
		nyankoTitle.transform.DOMoveY (4f * scale.y, 0.7f).SetEase(Ease.InOutBounce);
		cloud1.transform.DOMoveX (-5f * scale.x, 9.0f).SetEase (Ease.Linear).SetLoops (-1);
		cloud2.transform.DOMoveX (-5f * scale.x, 10.0f).SetEase (Ease.Linear).SetLoops (-1);
		buttonClose.SetActive (false);
		dialogMana.SetActive (false);
		helpScreen.SetActive (false);
		diaglogInstallApp.SetActive (false);
		// Positions are scaled component-wise, so a button at (3, 4) with scale (0.5, 0.5) ends at
		// (1.5, 2).
		buttonSound.transform.position = Vector3.Scale (buttonSound.transform.position, scale);
		buttonFace.transform.position = Vector3.Scale (buttonFace.transform.position, scale);
		buttonTwitter.transform.position = Vector3.Scale (buttonTwitter.transform.position, scale);
		buttonLine.transform.position = Vector3.Scale (buttonLine.transform.position, scale);

		boxSound = buttonSound.GetComponent<BoxCollider2D> ();
		boxStart = buttonStart.GetComponent<BoxCollider2D> ();
		boxHelp = buttonHelp.GetComponent<BoxCollider2D> ();
		boxTown = buttonTown.GetComponent<BoxCollider2D> ();
		boxTwitter = buttonTwitter.GetComponent<BoxCollider2D> ();
		boxFace = buttonFace.GetComponent<BoxCollider2D> ();
		boxLine = buttonLine.GetComponent<BoxCollider2D> ();
		boxDebug = btnDebug.GetComponent<BoxCollider2D> ();

		// Both axes use scale.x, so the buttons keep their proportions even when the object's x
		// and y scales differ.
		buttonSound.transform.localScale = new Vector2(scale.x, scale.x);
		buttonFace.transform.localScale = new Vector2(scale.x, scale.x);
		buttonTwitter.transform.localScale = new Vector2(scale.x, scale.x);
		buttonLine.transform.localScale = new Vector2(scale.x, scale.x);
		buttonClose.transform.localScale = new Vector2(scale.x, scale.x);

		textInstallApp.GetComponent<Renderer>().sortingLayerName = "Dialog";
		textInstallApp.GetComponent<Renderer>().sortingOrder = 3;

		textQC.GetComponent<Renderer>().sortingLayerName = "Component";
		textQC.GetComponent<Renderer>().sortingOrder = 4;


		// Index i in listSprite matches listObject; an object without a tk2dSprite adds a null
		// entry.
		listSprite = new List<tk2dSprite>();
		for(int i = 0; i < listObject.Count;i++){
			listSprite.Add(listObject[i].GetComponent<tk2dSprite>());
		}
		transLoading = loading.transform;
		// Integer math gives the saved town count times 10, so 3 towns gives 30, shown as a
		// percent in share texts; a missing key gives 0.
		growUpSpeed = PlayerPrefs.GetInt ("numOfTownHave") *100/10;
    }

	/// <summary>
	/// Runs after a start or help press; the half-second wait lets the button animation play while
	/// canTouch stays false.
	/// </summary>
	IEnumerator WaitAnimButton () {
		canTouch = false;
		yield return new WaitForSeconds (0.5f);
		switch(numOfButton){
			case 2:
			imobileAds.Show (false);
			// Only timeStep of mana or more starts a session; less opens the mana dialog instead.
			if(ManaScript.mana >= ManaScript.timeStep){
                    if (textQC.gameObject.activeSelf)
                    {
                        textQC.gameObject.SetActive(false);
                    }
                    // Mana is spent and saved before the load begins.
                    ManaScript.mana -= ManaScript.timeStep;
				PlayerPrefs.SetInt ("mana", ManaScript.mana);
				AsyncOperation async = Application.LoadLevelAsync("WorkScene");
				// Holds the loaded scene back so the fade to black can run first. Activation is
				// released once the fade is over.
				async.allowSceneActivation = false;
				// Each sprite's fade completion calls Loading, so it runs once per sprite in the
				// list.
				foreach(tk2dSprite sprite in listSprite){
					sprite.DOColor (Color.black, 0.25f).OnComplete(Loading);
				}
				// Matches the 0.25 second fade, so the scene activates once the sprites are black.
				yield return new WaitForSeconds (0.25f);
				async.allowSceneActivation = true;
			}
			else {
                    if (!textQC.gameObject.activeSelf)
                    {
                        textQC.gameObject.SetActive(true);
                    }
                    // Moves the close button onto the mana dialog; each dialog uses its own offset
                    // multiplied by scale.
                    buttonClose.transform.position = Vector3.Scale(new Vector2(2.72f, 3.67f), scale);
				dialogMana.SetActive(true);
				// Blocks the main buttons and shows the close button, which is the way back
				// through On_TouchUp.
				ManageButton(false);
				
			}
			canTouch = true;
			break;
			case 3:
            buttonClose.transform.position = Vector3.Scale(new Vector2(2.83f, 4.67f), scale);
			ManageButton (false);
			helpScreen.SetActive (true);
			canTouch = true;
			break;
		}
	}

	/// <summary>
	/// Picks the sound button sprite from the saved sound state, then starts the title music.
	/// </summary>
	private void  Start () {
		if(!SoundControl.soundOff)
		{
			buttonSound.GetComponent<tk2dSprite> ().spriteId = sprite.GetSpriteIdByName ("title_btn_sound");
		} else {
			buttonSound.GetComponent<tk2dSprite> ().spriteId = sprite.GetSpriteIdByName ("title_btn_sound_off");
		}
		SoundControl.instance.PlaySoundBGTitle ();
		Common.quitgame = false;
		Common.DEBUG = false;
		SoundControl.instance.SoundOff(SoundControl.soundOff);
		// Camera.allCameras is copied to a list; when more than one camera exists, the first one
		// found is destroyed at once and the rest are kept.
		List<Camera> allCameras = new List<Camera>();
		foreach(Camera cam in Camera.allCameras) {
			allCameras.Add(cam);
		}

		if(allCameras.Count > 1){
			DestroyImmediate(allCameras[0].gameObject);
		}
		Common.DEBUGQuestion = false;
    }

	private void Update () {
		// The back key only closes the help screen; the other dialogs need the close button.
		if (Input.GetKeyDown(KeyCode.Escape)){
			if(helpScreen.activeSelf){
				helpScreen.SetActive (false);
				ManageButton (true);
			}
		}
	}

	/// <summary>
	/// OnDisable and OnDestroy both remove these handlers; removing a handler that is already gone
	/// does nothing for C# events.
	/// </summary>
	private void OnEnable(){
		EasyTouch.On_TouchStart += On_TouchStart;
		EasyTouch.On_TouchDown += On_TouchDown;
		EasyTouch.On_TouchUp += On_TouchUp;
	}
	 
	private void OnDisable () {
		UnsubscribeEvent();
	}
	
	private void OnDestroy () {
		UnsubscribeEvent();
	}

	private void UnsubscribeEvent () {
		EasyTouch.On_TouchStart -= On_TouchStart;
		EasyTouch.On_TouchDown -= On_TouchDown;
		EasyTouch.On_TouchUp -= On_TouchUp;
	}

    public void SetActiveImobile()
    {
        imobileAds.Show(true);
    }

	/// <summary>
	/// Acts on press. Start and help block input at once, while town and share block it in
	/// ButtonStart when their tween begins, and ButtonEnd then acts on the choice.
	/// </summary>
	public void On_TouchStart (Gesture gesture){
		if(canTouch && !Common.DEBUG){
			// Setting Common.DEBUG makes both handlers ignore every later touch until the flag is
			// reset.
			if(gesture.pickedObject == btnDebug){
				showDebug.SetActive (true);
				Common.DEBUG = true;
				imobileAds.Show (false);
			} else if( gesture.pickedObject == buttonSound ){
				numOfButton = 1;
			} else if( gesture.pickedObject == buttonStart ){
				canTouch = false;
				SoundControl.instance.PlaySoundButtonOK();
				numOfButton = 2;
				buttonStart.GetComponent <tk2dSpriteAnimator>().Play();
				StartCoroutine(WaitAnimButton());
			} else if( gesture.pickedObject == buttonHelp ){
				canTouch = false;
				SoundControl.instance.PlaySoundButtonOK();
				numOfButton = 3;
				StartCoroutine(WaitAnimButton());
				buttonHelp.GetComponent <tk2dSpriteAnimator>().Play();
			} else if( gesture.pickedObject == buttonTown ){
				SoundControl.instance.PlaySoundButtonOK();
				numOfButton = 4;
				// Shakes 5 degrees for 1 second with 20 vibrations before ButtonEnd runs.
				buttonTown.transform.DOPunchRotation(new Vector3(0,0,5),1,20,1).OnStart(ButtonStart).OnComplete(ButtonEnd);
			} else if( gesture.pickedObject == buttonTwitter ){
				SoundControl.instance.PlaySoundButtonOK();
				numOfButton = 5;
				buttonTwitter.transform.DOPunchPosition(new Vector3(0.02f,0,0),1,10,1,false).OnStart(ButtonStart).OnComplete(ButtonEnd);
			} else if( gesture.pickedObject == buttonFace ){
				SoundControl.instance.PlaySoundButtonOK();
				numOfButton = 6;
				buttonFace.transform.DOPunchPosition(new Vector3(0.02f,0,0),1,10,1,false).OnStart(ButtonStart).OnComplete(ButtonEnd);
			} else if( gesture.pickedObject == buttonLine ){
				SoundControl.instance.PlaySoundButtonOK();
				numOfButton = 7;
				buttonLine.transform.DOPunchPosition(new Vector3(0.02f,0,0),1,10,1,false).OnStart(ButtonStart).OnComplete(ButtonEnd);
			} else if( gesture.pickedObject == buttonClose ){
				SoundControl.instance.PlaySoundButtonCancle();
				numOfButton = 8;
				// Shrinks the button to 90 percent on press; On_TouchUp restores full size.
				buttonClose.transform.DOScale(new Vector2(0.9f * scale.x,0.9f * scale.x),0.5f);
			}
		}
	}
	
	public void On_TouchDown(Gesture gesture){
	}

	/// <summary>
	/// Only the sound and close buttons act on release; the other branches are empty because their
	/// work happens on press.
	/// </summary>
	public void On_TouchUp(Gesture gesture){
		if(canTouch && !Common.DEBUG){
			if( gesture.pickedObject == buttonSound ){
				// Flips the shared flag, then passes it to SoundControl so the audio follows the
				// icon.
				if(SoundControl.soundOff)
				{
					SoundControl.soundOff = false;
					buttonSound.GetComponent<tk2dSprite> ().spriteId = sprite.GetSpriteIdByName ("title_btn_sound");
				} else {
					SoundControl.soundOff = true;
					buttonSound.GetComponent<tk2dSprite> ().spriteId = sprite.GetSpriteIdByName ("title_btn_sound_off");
				}
				SoundControl.instance.SoundOff(SoundControl.soundOff);
			} else if( gesture.pickedObject == buttonStart ){
			} else if( gesture.pickedObject == buttonHelp ){
			} else if( gesture.pickedObject == buttonTown ){
			} else if( gesture.pickedObject == buttonTwitter ){
			} else if( gesture.pickedObject == buttonFace ){
			} else if( gesture.pickedObject == buttonLine ){
			} else if( gesture.pickedObject == buttonClose ){
                buttonClose.transform.DOScale(new Vector2(scale.x,scale.x),0.5f);
				// Only the first open dialog in this order is hidden before the main buttons come
				// back.
				if(helpScreen.activeSelf){
					helpScreen.SetActive (false);
				} else if(dialogMana.activeSelf){
					dialogMana.SetActive (false);
				} else if(dialogNotConnect.activeSelf){
					dialogNotConnect.SetActive (false);
				} else if (diaglogInstallApp.activeSelf){
					diaglogInstallApp.SetActive (false);
				}
				ManageButton (true);
			}
		}
	}

	/// <summary>
	/// Passing false disables all main button colliders and shows the close button; passing true
	/// does the reverse and shows the ad view again.
	/// </summary>
	public void ManageButton(bool isActive){
		boxSound.enabled = isActive;
		boxStart.enabled = isActive;
		boxHelp.enabled = isActive;
		boxTown.enabled = isActive;
		boxTwitter.enabled = isActive;
		boxFace.enabled = isActive;
		boxLine.enabled = isActive;
		boxDebug.enabled = isActive;
		buttonClose.SetActive (!isActive);
		imobileAds.Show (isActive);
	}

	/// <summary>
	/// Called by OnStart when the punch tween begins, blocking input for the animation.
	/// </summary>
	private void ButtonStart(){
		canTouch = false;
	}
	
	/// <summary>
	/// Called when the tween completes; it restores input before acting on numOfButton.
	/// </summary>
	private void ButtonEnd(){
		canTouch = true;
		switch (numOfButton) {
			case 4:
			imobileAds.Show (false);
                if (textQC.gameObject.activeSelf)
                {
                    textQC.gameObject.SetActive(false);
                }
                // The camera object is destroyed before the town scene loads.
                DestroyImmediate(tk2dcamera.gameObject);
			Application.LoadLevel("SceneLoadTown");
			break;
			case 5:
			// Sharing here needs both the app installed and a connection. A missing app opens the
			// install dialog, and a missing connection opens the not-connected dialog.
			if(CheckAppInstalled.AppInstalled ("twitter")){
				if(shareFBScript.HasConnection()){
					textShare = "【にゃんこ係長】私の役職は"+ positionNyanko +"です。タウン開拓率"+ growUpSpeed +"%！#にゃんこ係長 #gamestudio";
					SPShareUtility.TwitterShare(textShare, imageToShare);
			}
			else {
				buttonClose.transform.position = Vector3.Scale(new Vector2(2.72f, 0.83f), scale);
				dialogNotConnect.SetActive(true);
				ManageButton(false);
			}
			} else {
				textInstallApp.text = "Twitter \n アプリはまだ設定されていません";
				buttonClose.transform.position = Vector3.Scale(new Vector2(2.74f, 0.83f), scale);
				diaglogInstallApp.SetActive(true);
				ManageButton(false);
			}
			break;
			case 6:
			// This path checks only the connection, not an installed app.
			if(shareFBScript.HasConnection()){
				shareFBScript.linkPictureShare = "http://games.example/nyanko/nyanko.png";
				shareFBScript.linkShare = "http://games.example/nyanko/nyanko.html";
				shareFBScript.linkNameShare = "【にゃんこ係長】私の役職は"+ positionNyanko +"です。タウン開拓率"+ growUpSpeed +"%！";
				shareFBScript.linkDescriptionShare = "GAME NYANKO";
				shareFBScript.ShareFB ();
			}
			else {
				buttonClose.transform.position = Vector3.Scale(new Vector2(2.72f, 0.83f), scale);
				dialogNotConnect.SetActive(true);
				ManageButton(false);
			}
			break;
			case 7:
			if(CheckAppInstalled.AppInstalled ("line")){
				if(shareFBScript.HasConnection()){
					textShare = "                       【にゃんこ係長】私の役職は"+ positionNyanko +"です。タウン開拓率"+ growUpSpeed +"%！";
				SPShareUtility.LineShare(textShare, null);
			} else {
				buttonClose.transform.position = Vector3.Scale(new Vector2(2.72f, 0.83f), scale);
				dialogNotConnect.SetActive(true);
				ManageButton(false);
			}
			} else {
				textInstallApp.text = "Line \n アプリはまだ設定されていません";
				buttonClose.transform.position = Vector3.Scale(new Vector2(2.74f, 0.83f), scale);
				diaglogInstallApp.SetActive(true);
				ManageButton(false);
			}
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Shows the loading object and snaps it to its parent's origin.
	/// </summary>
	private void Loading(){
		loading.SetActive (true);
        transLoading.localPosition = Vector3.zero;
	}
}
