using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
/// <summary>
/// Lose scene: waits, fades the listed sprites to black and loads the Result scene in the
/// background.
/// </summary>
public class ControlLose : MonoBehaviour
{
    public List<GameObject> listGameObject;
    private List<tk2dSprite> listSprite;
    public GameObject loading;
    private Transform transLoading;
    void Awake()
    {
        listSprite = new List<tk2dSprite>();
        for (int i = 0; i < listGameObject.Count; i++)
        {
            listSprite.Add(listGameObject[i].GetComponent<tk2dSprite>());
        }
        transLoading = loading.transform;
    }
    // Use this for initialization
    void Start()
    {
        StartCoroutine("MoveResult");
    }
    void Loading()
    {
        loading.SetActive(true);
        transLoading.localPosition = Vector3.zero;
    }
    IEnumerator MoveResult()
    {
        yield return new WaitForSeconds(2f);
        AsyncOperation async = Application.LoadLevelAsync("Result");
        // Activation is held back so the fade and loading indicator can run before the scene
        // switch.
        async.allowSceneActivation = false;
        foreach (tk2dSprite tk2d in listSprite)
        {
            // Loading is the completion callback of every fade, so it runs once per sprite; it is
            // idempotent.
            tk2d.DOColor(Color.black, 0.25f).OnComplete(Loading);
        }
        // Waits for the fades, so the loading indicator they show is hidden only at the switch.
        yield return new WaitForSeconds(0.25f);
        loading.SetActive(false);
        async.allowSceneActivation = true;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
