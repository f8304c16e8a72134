/*
 * On iPad models, shows the mark object and sets the tk2d camera to fit height with a black clear
 * colour; on other devices it only hides mark.
 */
using UnityEngine;

public class MainCamera : MonoBehaviour {
	public GameObject mark;
	void Awake () {
		if(SystemInfo.deviceModel.Contains("iPad"))
		{
			if(mark != null){
				mark.SetActive(true);
			}
			GetComponent<tk2dCamera>().CurrentResolutionOverride.autoScaleMode = tk2dCameraResolutionOverride.AutoScaleMode.FitHeight;
			GetComponent<tk2dCamera>().ScreenCamera.clearFlags = CameraClearFlags.Color;
			GetComponent<tk2dCamera>().ScreenCamera.backgroundColor = Color.black;
		}else{
			if(mark != null){
				mark.SetActive(false);
			}
		}
	}
}
