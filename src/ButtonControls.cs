/*
 * Handlers for pause, restart, main menu, level select and closing the objective panel. Pausing
 * sets Time.timeScale to 0 and turns off the GameManager audio and the camera's listener.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonControls : MonoBehaviour {

	public GameObject pauseContainer;
	public GameObject gameUIContainer;
	public GameObject loadingImage;
	public GameObject objectiveContainer;

	public void TogglePauseScreen(bool isPaused) {
		print(isPaused);
		if (isPaused)
			Time.timeScale = 0;
		else
			Time.timeScale = 1;

		// Each lookup is checked first, so a scene without a GameManager or Main Camera still
		// pauses.
		if (GameObject.Find("GameManager"))
			GameObject.Find("GameManager").GetComponent<AudioSource>().enabled = !isPaused;

		if (GameObject.Find("Main Camera"))
			GameObject.Find("Main Camera").GetComponent<AudioListener>().enabled = !isPaused;
		
		pauseContainer.SetActive(isPaused);
		gameUIContainer.SetActive(!isPaused);
	}

	public void Restart() {
		loadingImage.SetActive(true);
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
	}

	public void LoadMenu() {
		if (GameObject.Find("SoundManager"))
			GameObject.Find ("SoundManager").GetComponent<AudioSource> ().Play ();

		SceneManager.LoadScene("MainMenu");
	}

	public void NextLevel() {
		SceneManager.LoadScene("LevelSelect");
	}

	/// <summary>
	/// Sets the time scale to 1 directly, whatever state TogglePauseScreen left it in.
	/// </summary>
	public void OkPressed() {
		objectiveContainer.SetActive(false);
		gameUIContainer.SetActive(true);
		Time.timeScale = 1;
	}
}
