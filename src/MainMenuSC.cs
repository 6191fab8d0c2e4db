/*
 * Runs the main menu scene. On the first menu start in a run of the app it plays a fade-in intro.
 * On every start it keeps a single background-music object, applies the saved sound setting and
 * starts loading scene 1 in the background with activation held back. Buttons move between the
 * main, mode and level-select screens by playing TweenPosition animations forward or in reverse,
 * with currentScreen tracking where the player is; canPressBack is cleared on each move and set
 * again 0.5 seconds after a tween's onFinished calls EnableBack. Choosing a level saves
 * LevelNumber, slides the level panel out, shows Loading and lets the preloaded scene activate
 * five seconds later, while the settings checkboxes write Sound and BtnSound to PlayerPrefs and
 * switch shadow quality.
 */
using System;
using System.Linq;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class MainMenuSC : MonoBehaviour
{
	public GameObject logo;
	public GameObject SoundBtn;
	public GameObject MusicBtn;
	/// <summary>
	/// Index 0 is the texture for sound off and index 1 for sound on.
	/// </summary>
	public Texture[] SoundText;
	AudioSource btnTap;
	/// <summary>
	/// Indices 0 to 2 are the main-menu buttons and index 4 is the back button, so the array needs
	/// at least five entries.
	/// </summary>
	public GameObject[] buttons;
	public GameObject Loading;
	public GameObject LevelSelection;
	public GameObject ContentImage;
	public GameObject piranhaAnimation;
	public GameObject blackBG;

	/// <summary>
	/// Being static, it survives scene reloads, so the intro and the shadow default run only on the
	/// first Start.
	/// </summary>
	static bool isFirstTimeApp;

	/// <summary>
	/// Starts at zero on each new menu instance, and ChkBgSoundPrefab adds one for each active
	/// object named BGSound.
	/// </summary>
	int bgCount;
	public GameObject PrivacyBtn;
	public GameObject BGSound;
	public GameObject FeedBackPopup;
	/// <summary>
	/// Takes the values Main, Modes or Levelselect, and BackBtnPressed branches on them.
	/// </summary>
	string currentScreen = "Main";
	int levelSelectedNumber;
	private bool canPressBack;

	/// <summary>
	/// Filled from the first ten children of LevelBtnParent by CheckUnlockedLevels.
	/// </summary>
	GameObject[] LevelButtons;
	int UnlockedLevel;
	public GameObject LevelBtnParent;

	/// <summary>
	/// Assigned as soon as Start calls StartLoading, so it is set before a level choice can reach
	/// ActivateScene1.
	/// </summary>
	AsyncOperation async1;



	/// <summary>
	/// A time of 0 sets the alpha at once; both the image and the Text in its first child fade
	/// together.
	/// </summary>
	void ImagesAnimations(int alpha, int time)
	{
		ContentImage.GetComponent<Image>().CrossFadeAlpha(alpha, time, false);
		ContentImage.transform.GetChild(0).GetComponent<Text>().CrossFadeAlpha(alpha, time, false);
	}
	/// <summary>
	/// Timeline: the content fades in over 2 s and holds until 3 s, then fades out over 2 s. The
	/// piranha image then appears at alpha 0, the content hides 0.5 s later while the image fades
	/// in over 1 s, and the black background goes away 4 s after that, about 9.5 s in all.
	/// </summary>
	IEnumerator FadeContentBG()
	{
		ContentImage.SetActive(true);
		blackBG.SetActive(true);

		// Alpha is set to 0 instantly first, so the 2-second fade-in starts from transparent.
		ImagesAnimations(0, 0);
		ImagesAnimations(1, 2);
		yield return new WaitForSeconds(3);
		ImagesAnimations(0, 2);
		yield return new WaitForSeconds(2);
		piranhaAnimation.SetActive(true);
		piranhaAnimation.transform.GetChild(0).GetComponent<Image>().CrossFadeAlpha(0, 0, false);
		yield return new WaitForSeconds(0.5f);
		ContentImage.SetActive(false);
		piranhaAnimation.transform.GetChild(0).GetComponent<Image>().CrossFadeAlpha(1, 1, false);
		yield return new WaitForSeconds(4);
		blackBG.SetActive(false);

	}

	/// <summary>
	/// After a reload, the music object kept from an earlier load and this scene's copy both exist;
	/// with a count above one, the copy in the BGSound field is destroyed.
	/// </summary>
	void ChkBgSoundPrefab()
	{
		GameObject[] allObjects = FindObjectsOfType<GameObject>();
		for (int i = 0; i < allObjects.Count(); i++)
		{
			if (allObjects[i].name == "BGSound")
			{
				bgCount++;
			}
		}
		if (bgCount > 1) { Destroy(BGSound); }
	}

	void Start()
	{
		if(!isFirstTimeApp)
		{
			StartCoroutine(FadeContentBG());
			// Later loads keep whatever shadow setting the Graphics checkbox chose.
			QualitySettings.shadows = ShadowQuality.All;
			isFirstTimeApp = true;
		}

		// Sound and button sound are on until the player turns them off; the level resets to 1 every
		// time the menu loads.
		PlayerPrefs.SetInt("Sound", PlayerPrefs.GetInt("Sound", 1));
		PlayerPrefs.SetInt("LevelNumber", 1);
		PlayerPrefs.SetInt("BtnSound", PlayerPrefs.GetInt("BtnSound", 1));
		LevelButtons = new GameObject[10];
		// WaitForSeconds and the tweens depend on timeScale, so it is reset to normal speed before
		// they run.
		Time.timeScale = 1;


		PlayerPrefs.SetInt("Sound", PlayerPrefs.GetInt("Sound", 1));

		// Needs an object named BtnTap with an AudioSource; each button plays it while BtnSound is
		// 1.
		btnTap = GameObject.Find("BtnTap").GetComponent<AudioSource>();

		ChkBgSoundPrefab();


		DontDestroyOnLoad(BGSound);


		if (GameObject.Find("BGSound"))
		{
			GameObject.Find("BGSound").GetComponent<AudioSource>().volume = 1f;
		}
		if (GameObject.Find("BGSound"))
		{
			GameObject.Find("BGSound").transform.position = GameObject.Find("Main Camera").transform.position;
		}



		// If the music is already playing, it is faded from 0.2 to 1 over 1.5 s rather than
		// restarted, and RemoveTweenVol later removes the fade component.
		if (PlayerPrefs.GetInt("Sound") == 1)
		{
			if (GameObject.Find("BGSound"))
			{
				if (!GameObject.Find("BGSound").GetComponent<AudioSource>().isPlaying)
				{
					GameObject.Find("BGSound").GetComponent<AudioSource>().Play();
				}
				else
				{
					GameObject.Find("BGSound").AddComponent<TweenVolume>();
					GameObject.Find("BGSound").GetComponent<TweenVolume>().from = 0.2f;
					GameObject.Find("BGSound").GetComponent<TweenVolume>().to = 1f;
					GameObject.Find("BGSound").GetComponent<TweenVolume>().duration = 1.5f;
					GameObject.Find("BGSound").GetComponent<TweenVolume>().PlayForward();

					StartCoroutine("RemoveTweenVol");
				}

				SoundBtn.GetComponent<RawImage>().texture = SoundText[1];
			}
		}
		else
		{
			SoundBtn.GetComponent<RawImage>().texture = SoundText[0];
			if (GameObject.Find("BGSound"))
			{
				GameObject.Find("BGSound").GetComponent<AudioSource>().Stop();
			}
		}

		canPressBack = false;


		// When backFromGame is set, the intro tweens are turned off and level selection opens at
		// once; the flag is cleared so the next load runs normally.
		if(backFromGame)
		{
			backFromGame = false;
			logo.GetComponent<TweenPosition>().enabled = false;
			buttons[0].GetComponent<TweenPosition>().enabled = false;
			buttons[1].GetComponent<TweenPosition>().enabled = false;
			buttons[2].GetComponent<TweenPosition>().enabled = false;
			buttons[2].GetComponent<TweenPosition>().onFinished.Add(new EventDelegate(this, "EnableBack"));
			ModeSelect(new GameObject("Medium"));
			BtnSettings.SetActive(false);
			PrivacyBtn.SetActive(false);
			MusicBtn.SetActive(false);
		}

		// Loading starts at once, so by the time a level is chosen only activation remains.
		StartLoading();

		// Counts menu starts, so the feedback popup opens on the 3rd, 6th, 9th start and so on.
		PlayerPrefs.SetInt("FeedbackCount", PlayerPrefs.GetInt("FeedbackCount", 0) + 1);
		if (PlayerPrefs.GetInt("FeedbackCount", 0) % 3 == 0)
		{
			FeedBackPopup.GetComponent<TweenScale>().PlayForward();

		}
	}

	/// <summary>
	/// Added to a tween's onFinished, so back is allowed 0.5 s after that tween ends.
	/// </summary>
	private void EnableBack()
	{
		Invoke("EnableBackwrtTime", 0.5f);
	}

	private void EnableBackwrtTime()
	{
		canPressBack = true;
	}

	/// <summary>
	/// Removes the TweenVolume added in Start, so a later Start can add a fresh one.
	/// </summary>
	IEnumerator RemoveTweenVol()
	{
		yield return new WaitForSeconds(1f);
		Destroy(GameObject.Find("BGSound").GetComponent<TweenVolume>());
	}


	/// <summary>
	/// Reverses the logo and main-button tweens, brings in the back button 1.3 s later and goes
	/// straight to level selection through ModeSelect.
	/// </summary>
	public void PlayBtnPressed()
	{
		print(canPressBack);
		canPressBack = false;

		if (PlayerPrefs.GetInt("BtnSound") == 1)
			btnTap.Play();
		if (GameObject.Find("BGSound"))
		{
			// DontDestroyOnLoad keeps only root objects, so the music object must have no parent.
			GameObject.Find("BGSound").transform.parent = null;
		}

		BtnSettings.SetActive(false);


		logo.GetComponent<TweenPosition>().PlayReverse();
		buttons[0].GetComponent<TweenPosition>().PlayReverse();
		buttons[1].GetComponent<TweenPosition>().PlayReverse();
		buttons[2].GetComponent<TweenPosition>().PlayReverse();
		buttons[2].GetComponent<TweenPosition>().onFinished.Add(new EventDelegate(this, "EnableBack"));
		StartCoroutine(BtnBackAnim());

		ModeSelect(new GameObject("Medium"));

		if (ConsoliAds.Instance)
		{
			ConsoliAds.Instance.ShowInterstitial(1);
		}
	}

	IEnumerator BtnBackAnim()
	{
		yield return new WaitForSeconds(1.3f);
		buttons[4].GetComponent<TweenPosition>().PlayForward();
		PrivacyBtn.SetActive(false);
		MusicBtn.SetActive(false);
	}

	public void RateBtnPressed()
	{
		if (PlayerPrefs.GetInt("BtnSound") == 1) btnTap.Play();
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
	}

	public void NotNowPressed()
	{
		FeedBackPopup.GetComponent<TweenScale>().PlayReverse();
	}

	public void BtnFeedBackCross()
	{
		FeedBackPopup.GetComponent<TweenScale>().PlayReverse();
	}

	public void MoreGameBtnPressed()
	{
		if (PlayerPrefs.GetInt("BtnSound") == 1) btnTap.Play();
		Application.OpenURL("https://play.google.com/store/apps/dev?id=DEVELOPER_ID");
	}

	/// <summary>
	/// Uses the same Sound key as the settings BGM checkbox, so both controls change one music
	/// state.
	/// </summary>
	public void SoundBtnPressed()
	{
		if (PlayerPrefs.GetInt("BtnSound") == 1) btnTap.Play();

		// A value of 1 means the sound is on, so a press turns it off: off texture, music stopped.
		if (PlayerPrefs.GetInt("Sound", 1) == 1)
		{
			PlayerPrefs.SetInt("Sound", 0);
			SoundBtn.GetComponent<RawImage>().texture = SoundText[0];
			if (GameObject.Find("BGSound")) { GameObject.Find("BGSound").GetComponent<AudioSource>().Stop(); }
		}
		else
		{
			PlayerPrefs.SetInt("Sound", 1);
			SoundBtn.GetComponent<RawImage>().texture = SoundText[1];
			if (GameObject.Find("BGSound")) { GameObject.Find("BGSound").GetComponent<AudioSource>().Play(); }
		}
	}

	/// <summary>
	/// Uses its own Music key; when it is off, the button is hidden by clearing its texture and
	/// setting its alpha to 0.
	/// </summary>
	public void MusicBtnPressed()
	{
		if (PlayerPrefs.GetInt("BtnSound") == 1) btnTap.Play();

		if (PlayerPrefs.GetInt("Music", 1) == 1)
		{
			PlayerPrefs.SetInt("Music", 0);
			MusicBtn.GetComponent<RawImage>().texture = null;
			MusicBtn.GetComponent<RawImage>().color = new Color(1, 1, 1, 0);
			if (GameObject.Find("BGSound")) { GameObject.Find("BGSound").GetComponent<AudioSource>().Stop(); }
		}
		else
		{
			PlayerPrefs.SetInt("Music", 1);
			MusicBtn.GetComponent<RawImage>().texture = SoundText[1];
			MusicBtn.GetComponent<RawImage>().color = new Color(1, 1, 1, 1);
			if (GameObject.Find("BGSound")) { GameObject.Find("BGSound").GetComponent<AudioSource>().Play(); }
		}
	}

	/// <summary>
	/// Blocks back for one second; for level it then slides in the level panel and back button and
	/// refreshes the unlocked levels, and back is enabled again when the panel tween finishes.
	/// </summary>
	IEnumerator EnableModes(string screen)
	{
		canPressBack = false;
		yield return new WaitForSeconds(1);
		if (screen == "mode")
		{
			canPressBack = false;
		}
		if (screen == "level")
		{
			if (ConsoliAds.Instance)
			{
				ConsoliAds.Instance.ShowInterstitial(1);
			}

			LevelSelection.GetComponent<TweenPosition>().PlayForward();
			LevelSelection.GetComponent<TweenPosition>().onFinished.Add(new EventDelegate(this, "EnableBack"));
			buttons[4].GetComponent<TweenPosition>().PlayForward();
			CheckUnlockedLevels("UnlockedLevel");
			canPressBack = false;
		}
	}

	/// <summary>
	/// Opens level selection whatever sender is passed.
	/// </summary>
	public void ModeSelect(GameObject sender)
	{
		canPressBack = false;

		print(canPressBack);
		if (PlayerPrefs.GetInt("BtnSound") == 1) btnTap.Play();

		currentScreen = "Levelselect";

		StartCoroutine("EnableModes", "level");

	}

	/// <summary>
	/// Saves the level under LevelNumber, hides the banner and back button and starts the exit
	/// tween, whose end leads to loading.
	/// </summary>
	public void LevelSelected(int levelNo)
	{
		if (ConsoliAds.Instance)
		{
			ConsoliAds.Instance.HideBanner();
		}
		if (PlayerPrefs.GetInt("BtnSound") == 1) btnTap.Play();

		buttons[4].GetComponent<TweenPosition>().PlayReverse();


		PlayerPrefs.SetInt("LevelNumber", levelNo);
		levelSelectedNumber = levelNo;

		EnablePlayer();


	}

	void EnablePlayer()
	{
		LevelSelection.GetComponent<TweenPosition>().PlayReverse();
		LevelSelection.GetComponent<TweenPosition>().onFinished.Add(new EventDelegate(this, "RemoveTween"));
	}

	/// <summary>
	/// Runs when the level panel's reverse tween finishes, so Loading appears only after the panel
	/// has left.
	/// </summary>
	public void RemoveTween()
	{
		print("inside");

		Loading.SetActive(true);
		StartCoroutine(loadingCountIncrement());
	}
	IEnumerator loadingCountIncrement()
	{
		yield return new WaitForSeconds(0f);
		StartCoroutine(ChangeLevel());
	}

	/// <summary>
	/// The Loading screen stays for five seconds before the preloaded scene may activate.
	/// </summary>
	IEnumerator ChangeLevel()
	{
		yield return new WaitForSeconds(5f);

		ActivateScene1();
	}

	/// <summary>
	/// Does nothing while canPressBack is false or while any active, enabled TweenPosition exists,
	/// so back cannot cut into an animation. From Levelselect it restores the main buttons and sets
	/// Modes; from Modes it returns to Main; from Main it does nothing.
	/// </summary>
	public void BackBtnPressed(GameObject backBtn)
	{
		if (!canPressBack) return;

		foreach (GameObject sceneObject in FindObjectsOfType(typeof(GameObject)))
		{
			if (sceneObject.GetComponent<TweenPosition>() && sceneObject.GetComponent<TweenPosition>().isActiveAndEnabled)
			{
				return;
			}
		}
		if (PlayerPrefs.GetInt("BtnSound") == 1) btnTap.Play();
		canPressBack = false;
		if (currentScreen == "Modes")
		{
			currentScreen = "Main";

			logo.GetComponent<TweenPosition>().PlayForward();
			for (int i = 0; i < 3; i++)
				buttons[i].GetComponent<TweenPosition>().PlayForward();
		


			buttons[2].GetComponent<TweenPosition>().onFinished.Add(new EventDelegate(this, "EnableBack"));
			backBtn.GetComponent<TweenPosition>().PlayReverse();
		}
		else if (currentScreen == "Levelselect")
		{
			currentScreen = "Modes";

			LevelSelection.GetComponent<TweenPosition>().PlayReverse();
			LevelSelection.GetComponent<TweenPosition>().onFinished.Add(new EventDelegate(this, "EnableBack"));
			for (int i = 0; i < 3; i++)
				buttons[i].GetComponent<TweenPosition>().PlayForward();
			logo.GetComponent<TweenPosition>().PlayForward();

			BtnSettings.SetActive(true);
			PrivacyBtn.SetActive(true);
			MusicBtn.SetActive(true);
			
			buttons[2].GetComponent<TweenPosition>().onFinished.Add(new EventDelegate(this, "EnableBack"));
			backBtn.GetComponent<TweenPosition>().PlayReverse();
		}
	}

	/// <summary>
	/// Reads the highest unlocked level, default 1, and enables buttons 1 to n; for example, 3
	/// makes children 0 to 2 interactable and 3 to 9 not. LevelBtnParent needs at least ten
	/// children.
	/// </summary>
	void CheckUnlockedLevels(string key)
	{
		UnlockedLevel = PlayerPrefs.GetInt(key, 1);
		print("unlocked levels?" + UnlockedLevel);
		for (int i = 0; i < 10; i++)
		{
			LevelButtons[i] = LevelBtnParent.transform.GetChild(i).gameObject;
			if (i + 1 <= UnlockedLevel)
			{
				LevelBtnParent.transform.GetChild(i).gameObject.GetComponent<Button>().interactable = true;
			}
			else
			{
				LevelBtnParent.transform.GetChild(i).gameObject.GetComponent<Button>().interactable=false;
			}

		}

	}

	public void StartLoading()
	{
		StartCoroutine(LoadMyScene1());
	}

	/// <summary>
	/// Loads build index 1 with activation held, so the load waits at the end until ActivateScene1
	/// sets allowSceneActivation.
	/// </summary>
	IEnumerator LoadMyScene1()
	{
		Debug.LogWarning("ASYNC LOAD STARTED - DO NOT EXIT PLAY MODE UNTIL SCENE LOADS... UNITY WILL CRASH");
		async1 = Application.LoadLevelAsync(1);
		async1.allowSceneActivation = false;

		yield return async1;
	}

	public void ActivateScene1()
	{
		async1.allowSceneActivation = true;
	}

	public void PricavyPolicyClick()
	{
		Application.OpenURL("http://www.studio.example/privacy.html");
	}

	#region Settings working

	public GameObject SettingsBG;
	public GameObject BtnSettings;
	bool isBGM;
	bool isSFX;
	bool isGraphics;

	/// <summary>
	/// With true it opens the panel and hides the main UI, and with false it does the reverse; the
	/// check marks are refreshed from the saved values each time.
	/// </summary>
	public void btnSettingsClicked(bool show)
	{
		SettingsBG.SetActive(show);
		HideUIMain(!show);
		SetCheckBoxesInit();
	}

	void HideUIMain(bool UIVisibility)
	{
		logo.SetActive(UIVisibility);
		buttons[0].gameObject.SetActive(UIVisibility);
		buttons[1].gameObject.SetActive(UIVisibility);
		buttons[2].gameObject.SetActive(UIVisibility);
		PrivacyBtn.SetActive(UIVisibility);
		BtnSettings.SetActive(UIVisibility);
	}

	/// <summary>
	/// Child n of SettingsBG is a checkbox whose first child is its check mark: 0 for BGM, 1 for
	/// SFX and 2 for Graphics, which is checked while shadows are All.
	/// </summary>
	void SetCheckBoxesInit()
	{
		isBGM = Convert.ToBoolean(PlayerPrefs.GetInt("Sound", 0));
		isSFX = Convert.ToBoolean(PlayerPrefs.GetInt("BtnSound", 0));
		isGraphics = QualitySettings.shadows != ShadowQuality.All;

		SettingsBG.transform.GetChild(0).GetChild(0).gameObject.SetActive(isBGM);
		SettingsBG.transform.GetChild(1).GetChild(0).gameObject.SetActive(isSFX);
		if(QualitySettings.shadows == ShadowQuality.All)
		{
			SettingsBG.transform.GetChild(2).GetChild(0).gameObject.SetActive(true);
		}
		else
		{
			SettingsBG.transform.GetChild(2).GetChild(0).gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// The sender's name picks which setting flips, and the check mark is its first child.
	/// </summary>
	public void BtnCheckBoxClicked(GameObject sender)
	{
		if (sender.name.Contains("BGM"))
		{
			// For BGM and SFX the check mark is shown when the flag is true, and the saved value
			// is the flag.
			isBGM = !isBGM;
			if (isBGM)
			{
				PlayerPrefs.SetInt("Sound", 1);
				if (GameObject.Find("BGSound")) { GameObject.Find("BGSound").GetComponent<AudioSource>().Play(); }
			}
			else
			{
				PlayerPrefs.SetInt("Sound", 0);
				if (GameObject.Find("BGSound")) { GameObject.Find("BGSound").GetComponent<AudioSource>().Stop(); }
			}
			sender.transform.GetChild(0).transform.gameObject.SetActive(isBGM);
		}
		if (sender.name.Contains("SFX"))
		{
			isSFX = !isSFX;
			if (isSFX)
			{
				PlayerPrefs.SetInt("BtnSound", 1);
			}
			else
			{
				PlayerPrefs.SetInt("BtnSound", 0);
			}
			sender.transform.GetChild(0).transform.gameObject.SetActive(isSFX);
		}
		if (sender.name.Contains("Graphics"))
		{
			// isGraphics is true while shadows are off; opening the settings reads it from the
			// current shadow setting.
			isGraphics = !isGraphics;
			if (isGraphics)
			{
				QualitySettings.shadows = ShadowQuality.Disable;
			}
			else
			{
				QualitySettings.shadows = ShadowQuality.All;
			}
			sender.transform.GetChild(0).transform.gameObject.SetActive(!isGraphics);
		}
	}

	/// <summary>
	/// Being static, a value set before the menu loads survives the load; Start reads it and clears
	/// it.
	/// </summary>
	public static bool backFromGame = false;

	#endregion

}
