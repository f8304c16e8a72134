/*
 * On scene start, opens tempDatabase.db through DataService and rebuilds its Town table, erasing
 * any stored towns.
 */
using UnityEngine;

using System.Runtime.Serialization.Formatters.Binary;

public class CreateDBScript : MonoBehaviour {
    public UnityEngine.UI.Text DebugText;
    private DataService ds;

	// Use this for initialization
	void Start () {
        StartSync();
	}

    private void StartSync()
    {
        ds = new DataService("tempDatabase.db");
        ds.CreateDB();
    }
}
