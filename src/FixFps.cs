/*
 * At load, caps the frame rate at 60 with vsync and anti-aliasing off and keeps the screen awake.
 * Shadows are trimmed at quality level 0 and widened at level 5.
 */
using UnityEngine;

public class FixFps : MonoBehaviour {

	BoxCollider2D boxCollider;
	// Use this for initialization
	void Awake () {
		Application.targetFrameRate = 60;
		QualitySettings.vSyncCount = 0;
		QualitySettings.antiAliasing = 0;
		if(QualitySettings.GetQualityLevel() == 0){
			QualitySettings.shadowCascades = 0;
			QualitySettings.shadowDistance = 15;
		} else if (QualitySettings.GetQualityLevel() == 5){
			QualitySettings.shadowCascades = 2;
			QualitySettings.shadowDistance = 70;
		}
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	
	void Start () {
	}
	void Update () {
	}
}
