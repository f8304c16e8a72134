using UnityEngine;

/// <summary>
/// Puts the loading text on the Component layer at order 3.
/// </summary>
public class txtLoading : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		GetComponent<Renderer>().sortingLayerName="Component";
		this.GetComponent<Renderer>().sortingOrder = 3;
	}

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
