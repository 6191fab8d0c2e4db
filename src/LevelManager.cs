/*
 * Sets up a bus-driving level after a short delay. It turns on the level chosen by the saved
 * number and reads its children for the start, the end point, the time limit and the stops. It
 * then puts the bus at the start. destination holds the current goal: first the first stop if
 * there is one, then the end point once StopDone has counted down every stop or SetCamForCar
 * switches to it.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour
{

    public int StopsCount;
    public GameObject Bus;
    public GameObject Levels;
    public GameObject StartPoint;
    public GameObject EndPoint;
    public int CurrentLevelNum;
    private GameObject CurrentLevelObject;
    public bool PickupLevel;
    private List<GameObject> objectsList;
    public List<GameObject> PassengersList;
    public GameObject briefingPanel;
    public GameObject TrafficText;
    TimerScript timer;
    public GameObject parkingImage;
    public GameObject CamPos;
    public GameObject currentCamTarget;
    public AudioSource EngineSound;
    [HideInInspector]
    public string gameoverTextGM;
    GameObject BGSound;
    public bool IsStopDone;
    public GameObject CamforCar;
    public List<GameObject> startPoints;
    public List<GameObject> EndPoints;
    /// <summary>
    /// index never changes, so StopDone removes the first entry of the stop list each time.
    /// </summary>
    private int index = 0;

    public GameObject destination;

    int PassengerDone = 0;
    float currentMin = 1000.0f;
    // Use this for initialization
    void Start()
    {
        StartCoroutine(SetLevelAssets());
    }
    /// <summary>
    /// Runs 0.45 s after Start so that objects found by name, such as GameManager and BGSound,
    /// already exist.
    /// </summary>
    IEnumerator SetLevelAssets()
    {
        yield return new WaitForSeconds(0.45f);
        if (GameObject.Find("BGSound"))
        { GameObject.Find("BGSound").GetComponent<AudioSource>().volume = GameObject.Find("BGSound").GetComponent<AudioSource>().volume / 3.0f; }
        timer = GameObject.Find("GameManager").GetComponent<TimerScript>();
        // Levels are numbered from 1 and default to 1. Level N is child N-1 of Levels, so level 3
        // uses child 2.
        CurrentLevelNum = PlayerPrefs.GetInt("LevelNumber", 1);
        PlayerPrefs.SetInt("CurrentLevel", this.CurrentLevelNum);
        PlayerPrefs.SetInt("LevelNumber", CurrentLevelNum);
        objectsList = new List<GameObject>();
        PassengersList = new List<GameObject>();
        CurrentLevelObject = Levels.transform.GetChild(CurrentLevelNum - 1).gameObject;
        print("level Number ?" + CurrentLevelObject.name);
        CurrentLevelObject.SetActive(true);
        // Child names set each role: START is the start and EndPoint is the end. A child tagged
        // time gives the countdown in seconds through its name. Each Stop adds a stop whose second
        // child is its passenger.
        foreach (Transform child in CurrentLevelObject.transform)
        {
            if (child.gameObject.name == "START")
            {
                StartPoint = child.gameObject;

                startPoints.Add(child.gameObject);
            }
            if (child.gameObject.name == "EndPoint")
            {
                EndPoint = child.gameObject;
                EndPoints.Add(child.gameObject);
                // On level 4 the end point stays hidden until SetCamForCar or the last StopDone
                // shows it.
                if (CurrentLevelNum == 4)
                {
                    EndPoint.SetActive(false);
                }
            }
            if (child.gameObject.tag == "time")
            {
                // The name must be an integer string such as 90, or int.Parse throws.
                timer.countDownSeconds = int.Parse(child.gameObject.name);
            }
            if (child.gameObject.name == "PickupLevel")
            {
                this.PickupLevel = true;
            }
            else
            {
                this.PickupLevel = false;
            }
            if (child.gameObject.name == "Stop")
            {
                this.StopsCount += 1;
                objectsList.Add(child.gameObject);
                PassengersList.Add(child.transform.GetChild(1).gameObject);
            }
        }
        this.PickupLevel = true;

        if (StopsCount >= 1)
        {
            destination = objectsList[0];
        }
        else
        {
            destination = EndPoint;
        }
        Bus.transform.position = StartPoint.transform.position;
        Bus.transform.rotation = StartPoint.transform.rotation;
        // The bus's child 3 is the camera position and child 5 is the first camera target, so the
        // order of the bus's children matters.
        CamPos = Bus.transform.GetChild(3).gameObject;
        currentCamTarget = Bus.transform.GetChild(5).gameObject;

    }

    public void SetCamForCar()
    {
        CamforCar.SetActive(true);
        Bus.GetComponent<Rigidbody>().isKinematic = false;
        // Hides children 2 and 3 of the current destination and removes its minimap marker before
        // switching to the end point.
        destination.transform.GetChild(2).gameObject.SetActive(false);
        destination.transform.GetChild(3).gameObject.SetActive(false);
        destination.GetComponent<bl_MiniMapItem>().DestroyItem(true);

        EndPoint.SetActive(true);
        destination = EndPoint;
        IsStopDone = true;
    }
    public void StopDone()
    {
        // With 3 stops, the first and second calls each remove the first stop in the list. The
        // third call reaches 0, shows the end point and makes it the destination.
        --StopsCount; ++PassengerDone;

        if (StopsCount > 0)
        {
            objectsList.RemoveAt(index);
            currentMin = 1000;
            print("objectListCount ? " + objectsList.Count);
        }
        else
        {
            EndPoint.SetActive(true);
            destination = EndPoint;
        }
    }
    public void ChangeCamTarget()
    {
        currentCamTarget = (currentCamTarget == CamPos) ? Bus : CamPos;
    }
}
