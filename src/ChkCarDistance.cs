/*
 * Once a second, shows the car enter button when the player is on foot within 6 units of the car,
 * or is in the car and its Rigidbody speed is under 3, and hides it otherwise.
 */
using UnityEngine;
using System.Collections;

public class ChkCarDistance : MonoBehaviour
{

    private GameScript GS;
    private UIController uicontroller;
    // Use this for initialization
    void Start()
    {
        GS = GameObject.Find("GameScript").GetComponent<GameScript>();
        uicontroller = GameObject.Find("UIController").GetComponent<UIController>();
        StartCoroutine(ChkCarToPlayerDistance());
    }

    IEnumerator ChkCarToPlayerDistance()
    {
        yield return new WaitForSeconds(1);
        if (((Vector3.Distance(GS.Player.transform.position, GS.PlayerCar.transform.position) < 6f) && (!GS.isEnterdIntoCar)) || ((GS.PlayerCar.GetComponent<Rigidbody>().velocity.magnitude < 3f) && (GS.isEnterdIntoCar)))
        {
            uicontroller.BtnCarEnter.SetActive(true);
        }
        else
        {
            uicontroller.BtnCarEnter.SetActive(false);
        }


        // Restarting itself keeps the check running once a second.
        StartCoroutine(ChkCarToPlayerDistance());

    }
}
