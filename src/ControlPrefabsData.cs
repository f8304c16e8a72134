/*
 * Seeds each saved key with 0 if it is missing. Loads salary, level-up salary, level and question
 * group into Common, then sets the answer target and base pay for the level.
 */
using UnityEngine;

public class ControlPrefabsData : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        if (!PlayerPrefs.HasKey("firstPlayNyanKo"))
        {
            PlayerPrefs.SetInt("firstPlayNyanKo", 0);
        }
        if (!PlayerPrefs.HasKey("SaleryNyanKo"))
        {
            PlayerPrefs.SetInt("SaleryNyanKo", 0);
        }
        if (!PlayerPrefs.HasKey("CreateDBNyanKo"))
        {
            PlayerPrefs.SetInt("CreateDBNyanKo", 0);
        }
        if (!PlayerPrefs.HasKey("levelNyanKo"))
        {
            PlayerPrefs.SetInt("levelNyanKo", 0);
        }
        if (!PlayerPrefs.HasKey("SaleryNyanKoUpLevel"))
        {
            PlayerPrefs.SetInt("SaleryNyanKoUpLevel", 0);
        }
        if (!PlayerPrefs.HasKey("GroupQuestion"))
        {
            PlayerPrefs.SetInt("GroupQuestion", 0);
        }
        Common.saleryUpLevel = PlayerPrefs.GetInt("SaleryNyanKoUpLevel");
        Common.salery = PlayerPrefs.GetInt("SaleryNyanKo");
        Common.levelNyanKo = PlayerPrefs.GetInt("levelNyanKo");
        Common.groupQuestion = PlayerPrefs.GetInt("GroupQuestion");
        // Advances the question group by one each time this runs, wrapping from 10 back to 1. A
        // fresh install reads 0 and gets group 1.
        Common.groupQuestion +=1;
        if(Common.groupQuestion > 10)
        {
            PlayerPrefs.SetInt("GroupQuestion",1);
            Common.groupQuestion = 1;
        }
        else
        {
            PlayerPrefs.SetInt("GroupQuestion",Common.groupQuestion);
        }
        // Levels outside 0 to 3 leave totalAnswer and luongCoBan unchanged.
        switch (Common.levelNyanKo) {
        case 0:
            Common.totalAnswer = 7;
            Common.luongCoBan = 1;
            break;
        case 1:
            Common.totalAnswer = 12;
            Common.luongCoBan = 5;
            break;
        case 2:
            Common.totalAnswer = 15;
            Common.luongCoBan = 10;
            break;
        case 3:
            Common.totalAnswer = 17;
            Common.luongCoBan = 40;
            break;
        }
    }
}
