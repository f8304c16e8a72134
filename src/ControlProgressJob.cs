/*
 * Picks a position title from Common.saleryUpLevel and shrinks a white bar's y scale to show
 * progress within that band. Shows the title in the TextMesh and saves it to the chucVu pref on
 * destroy.
 */
using UnityEngine;

public class ControlProgressJob : MonoBehaviour
{
    public GameObject objProgressWhite;
    private string chucVu;
    public TextMesh textJob;
	void Awake () {
        textJob.GetComponent<Renderer>().sortingLayerName = "Component";
	}
	// Use this for initialization
	void Start ()
    {
        CalculateScale();
        textJob.text = "にゃんこ " + chucVu;
	}
    void CalculateScale()
    {
        float salary = Common.saleryUpLevel;
        if (salary <= 300f)
        {
            chucVu = Common.POSITION_ASSISTANT;
            float percent = (salary / 300f) * 100f;
            // Assistant band: 150 gives 50 percent and a scale of 0.96 − 0.14 = 0.82; 300 gives
            // 0.68.
            float scale = 0.96f - ((percent / 100) * 0.28f);
            objProgressWhite.transform.localScale = new Vector3(1f, scale, 1f);
        }
        else if (salary > 300f && salary <= 4000f)
        {
            chucVu = Common.POSITION_SECTION_HEAD;
            float percent = (salary / 4000f) * 100f;
            // The percent is taken of 4000, not of the band's width: 2000 gives 0.68 − 0.165 =
            // 0.515, and 4000 gives 0.35.
            float scale = 0.68f - ((percent / 100) * 0.33f);
            objProgressWhite.transform.localScale = new Vector3(1f, scale, 1f);
        }
        else if (salary > 4000f && salary <= 15000f)
        {
            chucVu = Common.POSITION_GENERAL_MANAGER;
            float percent = (salary / 15000f) * 100f;
            float scale = 0.35f - ((percent / 100) * 0.29f);
            objProgressWhite.transform.localScale = new Vector3(1f, scale, 1f);
        }
        else if (salary > 15000f)
        {
            chucVu = Common.POSITION_DIRECTOR;
            objProgressWhite.transform.localScale = new Vector3(1f, 0f, 1f);
        }
    }
    // Update is called once per frame
    void Update()
    {
    }
    void OnDestroy()
    {
        PlayerPrefs.SetString("chucVu", chucVu);
    }
}
