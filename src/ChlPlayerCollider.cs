/*
 * Fails the level through UIController as soon as this object's trigger touches a collider tagged
 * waterLayer, logging the tag and name of each hit.
 */
using UnityEngine;

public class ChlPlayerCollider : MonoBehaviour
{

    private GameScript gameScript;
    private UIController uicontroller;
    // Use this for initialization
    void Start()
    {
        gameScript = GameObject.Find("GameScript").GetComponent<GameScript>();
        uicontroller = GameObject.Find("UIController").GetComponent<UIController>();
    }


    void OnTriggerEnter(Collider col)
    {
        print("ObjectTAG" + col.tag + "ColObject" + col.name);
        if (col.tag == "waterLayer")
        {
            print("LevelFAIL");
            uicontroller.LevelFail();
        }
    }

}
