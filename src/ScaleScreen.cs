using UnityEngine;

public class ScaleScreen : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Scales against a 640x1136 layout, each axis independently; a 1280x2272 screen gives 2 on
		// both.
		Vector3 scaleScreen = new Vector3 (Screen.width / 640f, Screen.height / 1136f, 1f);
		transform.localPosition = Vector3.zero;
		transform.localScale = scaleScreen;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
