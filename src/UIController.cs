/*
 * Controls the in-game UI: success and failure popups, pause and resume, and scene loads from the
 * result and pause screens. HideUI records which HUD, car or on-foot, should come back in
 * GameUIObject, and ShowUI restores it, so the two work as a pair. Both result flows disable the
 * player car's ChkCarDistance and then show the popup and an interstitial after 1.5 s. Button
 * handlers play the tap sound only when BtnSound is 1, and every scene load resets Time.timeScale,
 * which pausing sets to 0.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class UIController : MonoBehaviour {

	public GameObject InGameUI;
	public GameObject LevelSuccessPopup;
	public GameObject FailPopup;
	public GameObject PausePanel;
	public GameObject Loading;
	public GameObject carUI;
	public bool ChangeCamera;
	AudioSource btnTap;

	public GameObject ObjectiveImage;
	public GameObject[] Joysticks;
	public GameObject HintImage;
	public GameObject BriefImage;
	public GameObject blackBG;
	public GameObject BtnCarEnter;
	public GameObject handImage;
	public GameObject MiniMap;
	public GameObject enemyCount;
	/// <summary>
	/// The HUD picked by the last HideUI call; ShowUI reactivates this object.
	/// </summary>
	public GameObject GameUIObject;

	// Use this for initialization
	void Start () {
		btnTap = GameObject.Find ("BtnTap").GetComponent<AudioSource> ();
	}

	public void ChangeCameraBtn()
	{
		ChangeCamera = true;
	}

	public void HornSoundBtn()
	{
		if (PlayerPrefs.GetInt ("Sound", 1) == 1) {
			GameObject.Find ("HornSound").GetComponent<AudioSource> ().Play ();
		}
	}

	public void LevelComplete()
	{
		// Progress advances only when the level just beaten is the highest unlocked one:
		// UnlockedLevel 3 with CurrentLevel 3 becomes 4, while replaying level 2 changes nothing.
		if (PlayerPrefs.GetInt ("UnlockedLevel", 1) == PlayerPrefs.GetInt ("CurrentLevel", 0)) {
			// Increments are allowed up to and including 10, so the stored value can reach 11.
			if (PlayerPrefs.GetInt ("UnlockedLevel", 1) <= 10) {
				PlayerPrefs.SetInt ("UnlockedLevel", PlayerPrefs.GetInt ("UnlockedLevel", 1) + 1);
			}
		}


		if (GameObject.Find ("GameScript").GetComponent<GameScript> ().PlayerCar) {
			GameObject.Find ("GameScript").GetComponent<GameScript> ().PlayerCar.GetComponent<ChkCarDistance> ().enabled = false; ;
		}
		StartCoroutine (CompleteBool());
	}

	public void HideUI()
	{
		print("GetBool ?" + InGameUI.activeSelf);
		if (GameObject.Find ("GameScript").GetComponent<GameScript> ().isEnterdIntoCar) {
			GameUIObject = carUI;
		} else {
			GameUIObject = InGameUI;
		}

		InGameUI.SetActive (false);
		if (BtnCarEnter) {
			BtnCarEnter.SetActive (false);
		}
		if (carUI) {
			carUI.SetActive (false);
		}
		if (MiniMap) {
			MiniMap.GetComponent<Canvas> ().enabled = false;
		}
		// Only the first two joysticks are toggled, and only when the array holds at least two.
		if (Joysticks.Length > 1) {
			Joysticks [0].GetComponent<Image> ().enabled = false;
			Joysticks [1].GetComponent<Image> ().enabled = false;
		}
	}

	public void ShowUI()
	{
		if (MiniMap) {
			MiniMap.GetComponent<Canvas> ().enabled = true;
		}
		GameUIObject.SetActive (true);
		// Joystick images come back only for the on-foot HUD, not the car UI.
		if (GameUIObject == InGameUI) {
			if (Joysticks.Length > 1) {
				Joysticks [0].GetComponent<Image> ().enabled = true;
				Joysticks [1].GetComponent<Image> ().enabled = true;
			}
		}
	}

	IEnumerator CompleteBool()
	{
		// The HUD is hidden before the 1.5 s wait here, whereas FailBool hides it only after
		// showing its popup.
		HideUI();
		yield return new WaitForSeconds (1.5f);
		LevelSuccessPopup.SetActive (true);
        if (ConsoliAds.Instance)
            ConsoliAds.Instance.ShowInterstitial(4);
	}

	public void LevelFail()
	{
		if (GameObject.Find ("GameScript").GetComponent<GameScript> ().PlayerCar) {
			GameObject.Find ("GameScript").GetComponent<GameScript> ().PlayerCar.GetComponent<ChkCarDistance> ().enabled = false; ;
		}
		StartCoroutine (FailBool());
	}

	IEnumerator FailBool()
	{
		yield return new WaitForSeconds (1.5f);
		FailPopup.SetActive (true);
		HideUI();
        if (ConsoliAds.Instance)
            ConsoliAds.Instance.ShowInterstitial(5);
	}

	public void PauseBtnClicked()
	{
		if (PlayerPrefs.GetInt ("BtnSound") == 1)
			btnTap.Play ();
		// A time scale of 0 stalls scaled-time waits such as WaitForSeconds until Resume sets it
		// back to 1.
		Time.timeScale = 0;
		HideUI ();
		PausePanel.SetActive (true);

		// Every child of the panel's first child needs a TweenPosition; these are played forward
		// here and in reverse on resume.
		foreach(Transform ChildObj in PausePanel.transform.GetChild(0).transform)
		{
			ChildObj.GetComponent<TweenPosition> ().PlayForward ();
		}
        if(ConsoliAds.Instance)
        ConsoliAds.Instance.ShowInterstitial(3);

    }

	public void ResumeBtnClicked()
	{
		if (PlayerPrefs.GetInt ("BtnSound") == 1)
			btnTap.Play ();
		Time.timeScale = 1;

		foreach(Transform ChildObj in PausePanel.transform.GetChild(0).transform)
		{
			ChildObj.GetComponent<TweenPosition> ().PlayReverse ();
		}

		// ShowUI restores the HUD that HideUI stored when pause was pressed.
		EnablePauseUI ();
		// A GameManager object is optional; when one exists, its state is set back to InGame,
		// which TimerScript checks before counting down.
		if (GameObject.Find ("GameManager")) {
			GameObject.Find ("GameManager").GetComponent<GameManagerCar> ().gameState = GameManagerCar.GameState.InGame;
		}
	}
	void EnablePauseUI()
	{
		PausePanel.SetActive (false);
		ShowUI ();
	}

	public void RetryBtnClicked()
	{
		if (PlayerPrefs.GetInt ("BtnSound") == 1)
			btnTap.Play ();
		Time.timeScale = 1;
		// Reloads the current scene by its build index.
		ShowLoading (Application.loadedLevel);
	}

	public void BackToMMBtnClicked()
	{
		if (PlayerPrefs.GetInt ("BtnSound") == 1)
			btnTap.Play ();
		Time.timeScale = 1;
		ShowLoading (0);
	}

	public void BackToSelectionBtnClicked()
	{
		if (PlayerPrefs.GetInt ("BtnSound") == 1)
			btnTap.Play ();
		Time.timeScale = 1;
		// Setting MainMenuSC.backFromGame before loading scene 0 is the only difference from
		// BackToMMBtnClicked.
		MainMenuSC.backFromGame = true;
		ShowLoading (0);
	}
		
	void ShowLoading(int LevelToLoad)
	{
		// The loading overlay is switched on before the synchronous load call.
		Loading.SetActive (true);
		Application.LoadLevel (LevelToLoad);
	}
}
