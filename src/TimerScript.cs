/*
 * Runs the level-3 countdown while GameManagerCar is InGame, shows it as mm:ss:cc in
 * countDownText, and fails the level once the shown minutes and seconds both read 00.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimerScript : MonoBehaviour {

	public Text countDownText;
	float milliSeconds = 100f;
	public float countDownSeconds;
	private LevelManager levelmanager;


    // Use this for initialization
    void Awake () {
		 levelmanager = GameObject.Find ("LevelsPositions").GetComponent<LevelManager> ();
    }
	
	void FixedUpdate () {
		if (gameObject.GetComponent<GameManagerCar>().gameState == GameManagerCar.GameState.InGame &&  levelmanager.CurrentLevelNum == 3) {
			countDownSeconds -= Time.deltaTime;

			float minutes = Mathf.Floor (countDownSeconds / 60);
			// Seconds are rounded, not floored: with 119.6 s left, minutes is 1 and seconds is 60,
			// which the check below turns into "59".
			float seconds = Mathf.RoundToInt (countDownSeconds % 60);

			// The hundredths counter is separate from countDownSeconds. It drops by 200 ×
			// deltaTime per step, which is 4 at a 0.02 s step, and wraps to 99 once it falls below
			// 4.
			if (milliSeconds < 4) {
				milliSeconds = 99f;
			}
			milliSeconds -= Time.deltaTime * 100;
			milliSeconds -= Time.deltaTime * 100;

				string minutesString = string.Empty;
				string secondsString = string.Empty;
				string milliSecondsString = string.Empty;
			if(minutes < 10)
				{
					minutesString = "0" + minutes.ToString();
				}else{
					minutesString = minutes.ToString();
				}
			if(seconds < 10)
				{
					secondsString = "0" + Mathf.RoundToInt(seconds).ToString();
				}
			else{
					secondsString = seconds.ToString();
				}

				if (seconds == 60) {
					secondsString = "59";
				}

			if (milliSeconds < 10) {
				milliSecondsString = "0" + Mathf.RoundToInt(milliSeconds).ToString();
			} 
			else {
				milliSecondsString = Mathf.RoundToInt(milliSeconds).ToString();
			}

			countDownText.text = minutesString + ":" + secondsString + ":" + milliSecondsString;	//format in minutes/seconds/milliseconds
			// Because seconds are rounded, the display reaches "00:00" with under half a second
			// left, and that is when the level fails.
			if (minutesString == "00" && secondsString == "00") {
				print ("LEVEL FAILED b/c time.");
				GetComponent<GameManagerCar> ().LevelFail ();
			}

		}
	}
}
