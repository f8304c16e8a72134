using UnityEngine;

/// <summary>
/// control tea flag
/// </summary>
public class ControlTea : MonoBehaviour {
    Transform thisTransform; bool moveUp;

    void Awake() {
        thisTransform = transform;
    }
    void Start() {

    }

    void OnEnable() {
        // Flips immediately on enable, then every 1.5 seconds.
        InvokeRepeating("Change", 0, 1.5f);
    }

    void Change() {
        moveUp = !moveUp;
    }
    // Update is called once per frame
    void Update() {
        // One unit per second downward, along local axes by Translate's default.
        thisTransform.Translate(Vector3.down * Time.deltaTime);
    }
}
