/*
 * Turns a trigger zone into the level's parking end point. When a collider tagged Player or
 * Vehicle enters, a fill image is reset and shown. While it stays, the fill rises over two
 * seconds, and leaving resets and hides it. When the fill completes, the zone stops the vehicle
 * and hands off either to GameScript's objective text or, after a delay, to the level success
 * flow. The isDone flag makes that hand-off happen once, and Start finds its collaborators by
 * scene object name, so those objects must exist.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EndPointCollision : MonoBehaviour
{
    GameManagerCar GM;
    LevelManager LM;
    GameScript GScript;
    public GameObject parkingImage;
    bool isDone = false;
    float curr_time;
    UIController uiController;
    // Start is called before the first frame update
    void Start()
    {
        GM = GameObject.Find("GameManager").GetComponent<GameManagerCar>();
        LM = GameObject.Find("LevelsPositions").GetComponent<LevelManager>();
        GScript = GameObject.Find("GameScript").GetComponent<GameScript>();
        uiController = GameObject.Find("UIController").GetComponent<UIController>();
        // The image comes from GameManagerCar, so any value set in the Inspector is replaced here.
        parkingImage = GM.parkingImage;
    }
    private void OnTriggerEnter(Collider ColObj)
    {
        if (ColObj.tag == "Player" || ColObj.tag == "Vehicle")
        {
            print("Enter in endpoint");
            parkingImage.GetComponent<Image>().fillAmount = 0;

            parkingImage.SetActive(true);
        }
    }

    void StopCar()
    {
            // Both calls find "Vehicle Manager" by name: full reverse input plus the handbrake
            // bring the car to rest.
            GameObject.Find("Vehicle Manager").GetComponent<EVP.VehicleStandardInput>().reverseInput = 1;
            GameObject.Find("Vehicle Manager").GetComponent<EVP.VehicleStandardInput>().HandBrakeApplied();
    }
    void OnTriggerStay(Collider ColObj)
    {
        if (ColObj.tag == "Player" || ColObj.tag == "Vehicle")
        {
            if (isDone == false)
            {
                print("LEVELSUCESSSCHECKKK");
                // The fill is curr_time / 2, so one second inside gives 0.5. Completion runs on
                // the first stay frame after passing 2, and the clamp makes the final fill exactly
                // 1.
                if (curr_time <= 2)
                {
                    curr_time += Time.deltaTime;
                    parkingImage.GetComponent<Image>().fillAmount = curr_time / 2;

                }
                else
                {
                    curr_time = 2;
                    parkingImage.GetComponent<Image>().fillAmount = curr_time / 2;

                    parkingImage.SetActive(false);
                    // Nothing shown resets isDone, so leaving and re-entering still shows the
                    // image but never completes again.
                    isDone = true;
                    StopCar();
                    // This check uses GScript.levelNumber, while CheckLevelComplete tests
                    // LM.CurrentLevelNum.
                    if (GScript.levelNumber == 5 || GScript.levelNumber == 9)
                    {
                        uiController.HideUI();
                        GScript.StartCoroutine(GScript.EnableObjectiveTxt());


                    }
                    else
                        StartCoroutine(CheckLevelComplete());


                }
            }

        }

    }
    void OnTriggerExit(Collider colobj)
    {
        if (colobj.tag == "Player" || colobj.tag == "Vehicle")
        {
            curr_time = 0;
            parkingImage.GetComponent<Image>().fillAmount = 0;
            parkingImage.SetActive(false);

        }

    }
    IEnumerator CheckLevelComplete()
    {
        yield return new WaitForSeconds(2.5f);
        print("CurrentLEvel ?? "+LM.CurrentLevelNum);
        // The state is set to LevelSuccess before any branch, including the ones that only start
        // the objective text.
        GM.gameState = GameManagerCar.GameState.LevelSuccess;
        if (LM.CurrentLevelNum == 2)
        {
            
            GScript.StartCoroutine(GScript.EnableObjectiveTxt());

        }
        else if (LM.CurrentLevelNum == 9||LM.CurrentLevelNum ==10)
        {
            GScript.StartCoroutine(GScript.EnableObjectiveTxt());
        }
        else
        {
            
            GameObject.Find("UIController").GetComponent<UIController>().InGameUI.SetActive(false);
            GM.LevelSuccess();
        }
    }
}
