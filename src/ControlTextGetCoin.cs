using UnityEngine;

public class ControlTextGetCoin : MonoBehaviour
{
    TextMesh txt;
	void Awake () {
        GetComponent<Renderer>().sortingOrder = 4;
        txt = GetComponent<TextMesh>();

	}
	// Use this for initialization
	void Start () 
	{	
        if (Common.win == false)
        {
            txt.text = "0nyan";
        }
        else {
            // The earned salary is truncated toward zero for display; a loss always shows 0.
            txt.text = ((int)LoadPage.getSalery).ToString() + "nyan";
        }
	}
	// Update is called once per frame
	void Update () {
	
	}
}
