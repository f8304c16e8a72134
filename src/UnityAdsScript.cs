/*
 * Plays an ad when buttonAds is tapped and grants mana when the ad finishes. Awake reads the
 * object's tag and records in static flags whether this is the result or title screen. The static
 * result callback later reads those flags to pick the scene to reload. If no ad is ready, a noAds
 * notice shows for one second.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System;
using System.Collections;

public class UnityAdsScript : MonoBehaviour 
{

	public GameObject buttonAds;
	public GameObject dialogMana;
	/// <summary>
	/// Static so the static HandleShowResult can read them; the most recently awakened instance
	/// sets them for all.
	/// </summary>
	private static bool isResultScreen;
	private static bool isTitleScreen;
	public GameObject buttonClose;
	public GameObject noAds;
	// Use this for initialization
	void Awake () {
		if(this.gameObject.tag == "manaResult"){
			isResultScreen = true;
			isTitleScreen = false;
		}else if(this.gameObject.tag == "manaTitle"){
			isTitleScreen = true;
			isResultScreen = false;
		}else{
			isResultScreen = false;
			isTitleScreen = false;
		}

		string key = "YOUR_UNITY_ADS_GAME_ID";
		if (!Advertisement.isSupported) {
			return;
		} else if (!Advertisement.isInitialized && !String.IsNullOrEmpty(key)) {
			Advertisement.Initialize (key,false);
		}
	}
	void Start () {

	}
	// Update is called once per frame
	void Update () {
	}
	//Bat su kien chạm vào màn hình
    void OnEnable() {
        EasyTouch.On_TouchStart += On_TouchStart;
        EasyTouch.On_TouchDown += On_TouchDown;
        EasyTouch.On_TouchUp += On_TouchUp;
    }
    void OnDisable() {
        UnsubscribeEvent();
    }
    void OnDestroy() {
        UnsubscribeEvent();
    }
    private void UnsubscribeEvent() {
        // UnSubscribe to all events
        EasyTouch.On_TouchStart -= On_TouchStart;
        EasyTouch.On_TouchDown -= On_TouchDown;
        EasyTouch.On_TouchUp -= On_TouchUp;
    }
    //Chạm vào màn hình
    public void On_TouchStart(Gesture gesture) {
		if (gesture.pickedObject == buttonAds) {
			SoundControl.instance.PlaySoundButtonOK();
		}
    }
    // cham va di chuyen
    public void On_TouchDown(Gesture gesture) {
    }
	//Cham vao man hinh roi nhac the touch
	public void On_TouchUp(Gesture gesture) {
		if (gesture.pickedObject == buttonAds) {
			if (Advertisement.IsReady ()) {
				// Outside the result screen the mana dialog and its close button are hidden before
				// the ad plays, since every outcome there reloads a scene.
				if(!isResultScreen){
					if(dialogMana != null) {
						dialogMana.SetActive(false);
					}
					if(buttonClose != null){
						buttonClose.SetActive(false);
					}
				}
				ShowOptions options = new ShowOptions ();
				options.resultCallback = HandleShowResult;
				Advertisement.Show (null, options);
			} else {
				// The activeInHierarchy check keeps repeated taps from stacking HideAds coroutines
				// while the notice is up.
				if(!noAds.activeInHierarchy){
					noAds.SetActive(true);
					StartCoroutine(HideAds());
				}
			}
			
		}
	}
	IEnumerator HideAds(){
		yield return new WaitForSeconds(1f);
		noAds.SetActive(false);

	}

	static void HandleShowResult (ShowResult result)
	{
		switch (result) {
			case ShowResult.Finished:
				// A finished ad always adds timeStep of mana; only the result screen stays without
				// loading a scene, the others reload their own.
				if(isResultScreen){
					ManaScript.mana += ManaScript.timeStep;
				}else if(isTitleScreen){
					ManaScript.mana += ManaScript.timeStep;
					Application.LoadLevel("Title");
				}else{
					ManaScript.mana += ManaScript.timeStep;
					Application.LoadLevel("Town");
				}
				// Example: mana 2 and timeStep 1 give 3, stored under the same mana key TownScript
				// writes.
				PlayerPrefs.SetInt("mana" , ManaScript.mana);
				break;
			// Skipped and Failed grant nothing; they reload the title or town scene, and the
			// result screen stays as it is.
			case ShowResult.Skipped:
			if(isTitleScreen){
				Application.LoadLevel("Title");
			}
			else if(!isResultScreen){
				Application.LoadLevel("Town");
			}
				break;
			case ShowResult.Failed:
			if(isTitleScreen){
				Application.LoadLevel("Title");
			}
			else if(!isResultScreen){
				Application.LoadLevel("Town");
			}
				break;
			}
		}
}
