/*
 * Bobs this object up and down at 1.5 units per second. InvokeRepeating flips the direction every
 * 1.3 seconds, so each leg travels about 1.95 units.
 */
using UnityEngine;
using DG.Tweening;
public class ControlQue : MonoBehaviour {
    bool moveUp;
    Transform thisTransform;
	void Awake () {
        thisTransform = transform;
	}
	// Use this for initialization
	void Start () {    
        moveUp = true;
	}
    void OnEnable()
    {
        InvokeRepeating("Change", 0, 1.3f);
    }
	void Change()
	{
        moveUp = !moveUp;
	}
	// Update is called once per frame
	void Update () {
        if (moveUp) {
            thisTransform.Translate(Vector3.up * Time.deltaTime * 1.5f);
        }
        else{
            thisTransform.Translate(Vector3.down * Time.deltaTime * 1.5f);
        }
	}
}
