/*
 * Exposes a UI Text slot for debug output and does nothing at start.
 */
using UnityEngine;

using System.Runtime.Serialization.Formatters.Binary;

public class ExistingDBScript : MonoBehaviour {
    public UnityEngine.UI.Text DebugText;
	// Use this for initialization
	void Start () {
	
	}
	
}
