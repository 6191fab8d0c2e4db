/*
 * Drives the mode and level selection menus: each button handler plays the tap sound, stores the
 * choice in PlayerPrefs and loads the next scene. On the level-select screen, Start first fills
 * lockBtns from the scene and only then reveals the levels the current mode has unlocked, because
 * SetLevelLocks indexes that array.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelSelectManager : MonoBehaviour
{
	public Button[] levelBtns;
	public GameObject[] lockBtns;

	public GameObject loadingImage;

	AudioSource tapSound;
    public bool isLevelSelect = true;

	void Start()
	{
		tapSound = GetComponent<AudioSource>();

        if (isLevelSelect)
        {
            AssignLockButtons();
            SetLevelLocks();
        }
	}

	public void ModeSelection(string modeName)
	{
		PlayerPrefs.SetString("CurrentMode", modeName);
		tapSound.Play();
		SceneManager.LoadScene("LevelSelect");
	}
		
	public void SelectLevel(int levelNo)
	{
		tapSound.Play();
		PlayerPrefs.SetInt("level", levelNo);
		PlayerPrefs.Save();

		loadingImage.SetActive(true);
		SceneManager.LoadScene("MainGame");
	}

	public void BackToMode()
	{
		tapSound.Play();
		SceneManager.LoadScene("ModeSelection");
	}

	public void BackToMain()
	{
		tapSound.Play();
		SceneManager.LoadScene("MainMenu");
	}
		
	void SetLevelLocks()
	{
		// Unlock levels as Player finish them
		string currentMode = PlayerPrefs.GetString("CurrentMode", "Easy");
		print(currentMode);
		// With a saved count of 4, i runs from 0 to 2, so the first three level buttons are shown
		// and their locks hidden. The count is capped at 10, so at most nine entries are touched,
		// and the default of 1 touches none.
		int UnlockedLvl = PlayerPrefs.GetInt(currentMode + "UnlockedLevels", 1);
		print(UnlockedLvl);

		if (UnlockedLvl > 10)
			UnlockedLvl = 10;

		for(int i=0; i < UnlockedLvl -1; i++)
		{
			levelBtns[i].gameObject.SetActive(true);
			lockBtns[i].SetActive(false);
		}
	}

	void AssignLockButtons()
	{
		Transform locks = GameObject.Find("Locks").transform;
		lockBtns = new GameObject[9];

		int i = 0;
		foreach (Transform lockBtn in locks.GetChild(0))
		{
			lockBtns[i++] = lockBtn.gameObject;
		}
	}
}
