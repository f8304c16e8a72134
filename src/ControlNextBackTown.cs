/*
 * Shows the next and back arrows by the town's world x position: next hides below 3, back hides
 * above 9.5, and both show between those values.
 */
using UnityEngine;

public class ControlNextBackTown : MonoBehaviour
{
    public GameObject next;
    public GameObject back;
    public GameObject town;
    private Transform transformTown;

    tk2dSprite tkNext;
    tk2dSprite tkBack;
    void Awake() {
        transformTown = town.transform;
    }
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (transformTown.position.x  < 3)
        {
            next.SetActive(false);
        }
        else
        {
            next.SetActive(true);
        }
        if (transformTown.position.x > 9.5)
        {
            back.SetActive(false);
        }
        else
        {
            back.SetActive(true);
        }
    }
}
