/*
 * Keeps level state and walks the player through checkpoints in name order. Awake reads the saved
 * level, sets damage values and enters InGame. Start swaps the vehicle for LevelManager's Bus and
 * collects the checkpoints. Only the current checkpoint is green, collidable and scaling.
 * ValidateCheckPoints hides it and arms the next. LevelSuccess and LevelFail freeze the vehicle
 * and pass control to UIController.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using EVP;

public class GameManagerCar : MonoBehaviour {

    public int CurrentLevel;
    public Text DamageText;
    public GameObject[] Levels;
    private Transform StartPoint;
    public int TotalDamage;
    public int DamageDone;
    Color GreenColor;
    Color GrayColor;
    UIController UIC;
    public int[] LevelWiseDamages;
    public enum GameState { None, InGame, LevelSuccess, Pause,LevelFail}
    public GameState gameState;
    public GameObject SelectedVehicle;
    public GameObject parkingImage;
    public GameObject[] CheckPoints;
    public int CheckPointCounts;
    public int CheckPointDone;
    void Awake() {
        CheckPointDone = 0;
        ColorUtility.TryParseHtmlString("#00B910B0", out GreenColor);
        ColorUtility.TryParseHtmlString("#FFFFFFB0", out GrayColor);
        UIC = FindObjectOfType<UIController>();
        // The saved level is 1-based with a default of 1, so a fresh save gives index 0.
        CurrentLevel = PlayerPrefs.GetInt("CurrentLevel", 1) - 1;
        SelectedVehicle = GameObject.FindGameObjectWithTag("Vehicle");
        TotalDamage = 10;
        DamageDone = TotalDamage;
        gameState = GameState.InGame;
    }
    void Start() {
        SelectedVehicle = GameObject.Find("LevelsPositions").GetComponent<LevelManager>().Bus;
        GetCheckPoints();


    }
    void GetCheckPoints()
    {
        // Sorting is by string name, so "CP10" comes before "CP2" unless the names are
        // zero-padded.
        CheckPoints = GameObject.FindGameObjectsWithTag("CheckPoints").OrderBy(go => go.name).ToArray();
        CheckPointCounts = CheckPoints.Length;
        print("count "+CheckPoints.Length);
        for (int i = 0; i < CheckPoints.Length; i++)
        {
            CheckPoints[i].GetComponent<MeshRenderer>().material.color = GrayColor;
            CheckPoints[i].GetComponent<BoxCollider>().enabled = false;
        }
        // CheckPointDone is still 0 from Awake, so at least one object tagged CheckPoints must
        // exist.
        CheckPoints[CheckPointDone].GetComponent<MeshRenderer>().material.color = GreenColor;
        CheckPoints[CheckPointDone].GetComponent<BoxCollider>().enabled = true;
        CheckPoints[CheckPointDone].GetComponent<TweenScale>().enabled = true;

    }
    public void ValidateCheckPoints()
    {
        // After the last checkpoint, CheckPointDone equals the count, so callers must not call
        // this again.
        CheckPoints[CheckPointDone].SetActive(false);
        CheckPointDone++;
        if (CheckPointDone < CheckPointCounts)
        {
            CheckPoints[CheckPointDone].GetComponent<MeshRenderer>().material.color = GreenColor;
            CheckPoints[CheckPointDone].GetComponent<BoxCollider>().enabled = true;
            CheckPoints[CheckPointDone].GetComponent<TweenScale>().enabled = true;
        }
        if (CheckPointDone == CheckPointCounts)
            print("CanSuccess");

    }
	// Update is called once per frame
	void Update () {
	}
    Vector3 Curretnvelocity;
    public void StopSeletedCar()
    {
        // Stopping twice overwrites the saved velocity with zero, so StartSeletedCar would then
        // restore zero.
        Curretnvelocity = SelectedVehicle.GetComponent<Rigidbody>().velocity;
        SelectedVehicle.GetComponent<Rigidbody>().velocity = Vector3.zero;
    }
    public void StartSeletedCar()
    {
        SelectedVehicle.GetComponent<Rigidbody>().velocity = Curretnvelocity;
    }

    /// <summary>
    /// Unlike LevelFail, this leaves gameState alone; EndPointCollision sets it before calling.
    /// </summary>
    public void LevelSuccess()
    {
        StopSeletedCar();
        UIC.LevelComplete();
    }
    public void LevelFail()
    {
        gameState = GameState.LevelFail;
        StopSeletedCar();
        UIC.LevelFail();
    }
}
