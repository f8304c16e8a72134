using UnityEngine;

/// <summary>
/// Rocks the object back and forth: direction flips every second at 20 degrees per second, about a
/// 20 degree swing.
/// </summary>
public class ControlEffecWinner : MonoBehaviour {
    float speed;
	// Use this for initialization
	void Start () {
        InvokeRepeating("Change", 1f, 1f);
        speed = 10f;
	}
	void  Change(){
        speed = -speed;
	}
	// Update is called once per frame
	void Update () {
        transform.Rotate(0, 0, speed * Time.deltaTime * 2);
	}

}
