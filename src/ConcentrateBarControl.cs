/*
 * Shows the concentration bar. SetBar lights the first Common.levelConcentrate segments, sets the
 * label's sprite and position for that level, and makes the label blink every half second.
 * SetBarZero stops the blinking and hides the label and every segment. The segment list is built
 * in Start, so SetBar needs Start to have run first.
 */
using UnityEngine;
using System.Collections.Generic;

public class ConcentrateBarControl : MonoBehaviour {
    public GameObject concentrateMedium;
    public GameObject concentrateHigh;
    public GameObject concentrateVeryHigh;
    public GameObject effectText;

    public List<GameObject> listValueBar;

    //color effect
    private tk2dSprite tkEffectText;

    /// <summary>
    /// Blink phase: AnimNhapNhay flips it and shows the label only while it is true.
    /// </summary>
    private bool vNhapNhay;

    void Awake()
    {
       
    }
	// Use this for initialization
	void Start () {
        listValueBar = new List<GameObject>();
        listValueBar.Add(concentrateMedium);
        listValueBar.Add(concentrateHigh);
        listValueBar.Add(concentrateVeryHigh);

        vNhapNhay = false;
	}

    private void AnimNhapNhay()
    {
        vNhapNhay = !vNhapNhay;
        if (vNhapNhay)
        {
            effectText.SetActive(true);            
        }
        else
        {
            effectText.SetActive(false);
        }
    }

    public void SetBar()
    {
        tkEffectText = effectText.GetComponent<tk2dSprite>();

        // Cancelling before each InvokeRepeating leaves a single blink timer however many segments
        // light up or however often SetBar runs; level 0 lights nothing and starts no blinking.
        for (int i = 0; i < Common.levelConcentrate; i++)
        {
            CancelInvoke("AnimNhapNhay");
            listValueBar[i].SetActive(true);
            effectText.SetActive(true);
            InvokeRepeating("AnimNhapNhay", 0, 0.5f);
        }

        // Levels outside 1–3 keep the previous sprite and position.
        switch (Common.levelConcentrate)
        {
            case 1:
                tkEffectText.spriteId = 36;
                effectText.transform.localPosition = new Vector3(-0.03f, -0.5f, 0);
                break;

            case 2:
                tkEffectText.spriteId = 35;
                effectText.transform.localPosition = new Vector3(-0.03f, -0.59f, 0);
                break;

            case 3:
                tkEffectText.spriteId = 5;
                effectText.transform.localPosition = new Vector3(-0.03f, -0.69f, 0);
                break;        
        }
    }

    public void SetBarZero()
    {
        CancelInvoke("AnimNhapNhay");
        effectText.SetActive(false);
        for (int i = 0; i < listValueBar.Count; i++)
        {
            listValueBar[i].SetActive(false);
        }
    }

}
