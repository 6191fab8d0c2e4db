/*
 * Checks the title menu, its level panel, the settings panel, popups, the sound manager and the
 * loading screen, plus the mode and level select scenes. Each test loads scenes, advances time
 * with wait, writes prefs and sends messages through Host. Small helpers read an object's own
 * active flag, audio state, tween progress or button interactability by name. OpenLevelPanel
 * repeats the fixed sequence: load the menu, optionally set UnlockedLevel, press Play, then wait
 * for the panel tween. Wait lengths are chosen so that each assertion falls just before or just
 * after one of the menu's timed transitions.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    // Jobs M1-M9 (the title menu) and P1 (prison mode and level select), played through the host's commands.
    public class MainMenuTests : GameTest
    {
        /// <summary>
        /// Uses activeSelf, the object's own flag, so a child under an inactive parent still reads
        /// true here.
        /// </summary>
        static bool Active(string name)
        {
            return Obj(name).activeSelf;
        }

        static bool Playing(string name)
        {
            return Obj(name).GetComponent<AudioSource>().isPlaying;
        }

        // How far the object's tween has played toward its shown state (1) from its hidden one (0).
        static float Shown(string name)
        {
            return Obj(name).GetComponent<UITweener>().tweenFactor;
        }

        static bool Interactable(string name)
        {
            return Obj(name).GetComponent<Button>().interactable;
        }

        // The menu with the level panel in, after Play; 0 leaves UnlockedLevel unset.
        static void OpenLevelPanel(int unlocked)
        {
            // UnlockedLevel is written after the load and before Play, so the buttons read it when
            // the panel opens. M2 shows the panel still hidden 0.9 s after Play and in place by
            // 2.1 s, so 2.8 s covers the whole tween.
            Do("load MainMenu");
            Do("wait 1.1");
            if (unlocked > 0)
                Do("pref UnlockedLevel " + unlocked);
            Do("send MainMenuSC PlayBtnPressed");
            Do("wait 2.8");
        }

        [Fact]
        public void M1_StartResetsPrefsPlaysIntroPreloadsAndKeepsOneBGSound()
        {
            Do("load MainMenu");
            Do("wait 0.1");
            // Prefs were just cleared, yet all four keys read 1 after start. FeedbackCount 1 marks
            // this as the first menu load.
            Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { "Sound", "LevelNumber", "BtnSound", "FeedbackCount" }.Select(k => PlayerPrefs.GetInt(k)));
            Assert.True(Active("blackBG") && Active("ContentImage"));
            Assert.True(Playing("BGSound"));
            // The preload writes this marker to the console, which the base class captures into
            // Output.
            Assert.Contains("ASYNC LOAD STARTED", Output);
            // By 10.6 s after the load, the black background and the intro content are gone and
            // the piranha animation is up.
            Do("wait 10.5");
            Assert.False(Active("blackBG") || Active("ContentImage"));
            Assert.True(Active("piranhaAnimation"));
            Assert.Equal("MainMenu", Engine.ActiveSceneName);
            // Kept so the reload below can show that no second BGSound is created.
            GameObject music = Obj("BGSound");
            // Sound and button sound the player turned off stay off on the next load.
            Do("pref Sound 0");
            Do("pref BtnSound 0");
            Do("load MainMenu");
            Do("wait 0.1");
            // Single fails on zero or on two matches, so this proves that exactly one BGSound
            // exists and that it is the object from the first load.
            Assert.Same(music, Engine.AllObjects.Single(go => go.name == "BGSound"));
            Assert.Equal(new[] { 0, 0 }, new[] { "Sound", "BtnSound" }.Select(k => PlayerPrefs.GetInt(k)));
            Assert.False(Playing("BGSound"));
            Assert.Equal("SoundOff", Obj("SoundBtn").GetComponent<RawImage>().texture.name);
            Assert.False(Active("blackBG"));
            // FeedbackCount counts menu loads: 1 on the first load, 2 on this second one.
            Assert.Equal(2, PlayerPrefs.GetInt("FeedbackCount"));
        }

        [Fact]
        public void M2_PlayTweensInTheLevelPanelWithUnlockedLevelsInteractable()
        {
            Do("load MainMenu");
            Do("wait 1.1");
            Do("pref UnlockedLevel 3");
            Do("send MainMenuSC PlayBtnPressed");
            Do("wait 0.9");
            // 0.9 s after Play the panel tween has not moved. By 2.1 s the panel sits at the
            // origin and Back is fully shown.
            Assert.Equal(0f, Shown("LevelSelection"));
            Do("wait 1.2");
            Assert.Equal(Vector3.zero, Obj("LevelSelection").transform.localPosition);
            Assert.Equal(1f, Shown("BackBtn"));
            // The menu logs the unlocked count it read from the pref.
            Assert.Contains("unlocked levels?3", Output);
            // With UnlockedLevel 3, buttons 1 to 3 are interactable and 4 to 10 are not.
            Assert.Equal(new[] { true, true, true, false, false, false, false, false, false, false },
                Enumerable.Range(1, 10).Select(i => Interactable("LevelBtn" + i)));
        }

        [Fact]
        public void M3_ChoosingALevelSavesItShowsLoadingAndActivatesScene1()
        {
            OpenLevelPanel(3);
            // LevelNumber is written at once on selection, before any wait.
            Do("send MainMenuSC LevelSelected 2");
            Assert.Equal(2, PlayerPrefs.GetInt("LevelNumber"));
            Do("wait 1.1");
            // 1.1 s later the loading screen is up and the panel has tweened out.
            Assert.True(Active("Loading"));
            Assert.Equal(0f, Shown("LevelSelection"));
            // The scene switch falls between 5.9 s (1.1 + 4.8) and 6.2 s after selection: MainMenu
            // is still active at 5.9 s and MainGame at 6.2 s.
            Do("wait 4.8");
            Assert.Equal("MainMenu", Engine.ActiveSceneName);
            Do("wait 0.3");
            Assert.Equal("MainGame", Engine.ActiveSceneName);
            // The saved LevelNumber survives the scene change.
            Assert.Equal(2, PlayerPrefs.GetInt("LevelNumber"));
        }

        [Fact]
        public void M4_BackIsIgnoredWhileTweensRunThenLeavesLevelSelectThenModes()
        {
            Do("load MainMenu");
            Do("wait 1.1");
            Do("send MainMenuSC PlayBtnPressed");
            // This first Back, 0.5 s after Play, arrives while the tweens run and is ignored. 2.1
            // s later the panel is still fully shown.
            Do("wait 0.5");
            Do("send MainMenuSC BackBtnPressed BackBtn");
            Do("wait 2.1");
            Assert.Equal(1f, Shown("LevelSelection"));
            // Back now takes effect. The panel and Back tween out, and the logo and title buttons
            // return within 1.6 s.
            Do("send MainMenuSC BackBtnPressed BackBtn");
            Do("wait 1.6");
            Assert.Equal(0f, Shown("LevelSelection"));
            Assert.Equal(0f, Shown("BackBtn"));
            Assert.Equal(1f, Shown("logo"));
            Assert.True(Active("BtnSettings") && Active("PrivacyBtn") && Active("MusicBtn"));
            // The tap sound is stopped first, so isPlaying proves that this third Back played it
            // even when there is nothing left to go back from.
            Obj("BtnTap").GetComponent<AudioSource>().Stop();
            Do("send MainMenuSC BackBtnPressed BackBtn");
            Assert.True(Playing("BtnTap"));
        }

        [Fact]
        public void M5_SoundAndMusicButtonsSwitchPrefsTexturesAndMusic()
        {
            Do("load MainMenu");
            Do("wait 0.1");
            // Each press toggles the Sound pref, swaps the button texture between SoundOff and
            // SoundOn, and stops or starts BGSound.
            Do("send MainMenuSC SoundBtnPressed");
            Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
            Assert.Equal("SoundOff", Obj("SoundBtn").GetComponent<RawImage>().texture.name);
            Assert.False(Playing("BGSound"));
            Do("send MainMenuSC SoundBtnPressed");
            Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
            Assert.Equal("SoundOn", Obj("SoundBtn").GetComponent<RawImage>().texture.name);
            Assert.True(Playing("BGSound"));
            // The music button shows its off state through alpha 0 on its image. Turning it back
            // on shows the SoundOn texture and restarts BGSound.
            Do("send MainMenuSC MusicBtnPressed");
            Assert.Equal(0, PlayerPrefs.GetInt("Music"));
            Assert.Equal(0f, Obj("MusicBtn").GetComponent<RawImage>().color.a);
            Assert.False(Playing("BGSound"));
            Do("send MainMenuSC MusicBtnPressed");
            Assert.Equal(1, PlayerPrefs.GetInt("Music"));
            Assert.Equal("SoundOn", Obj("MusicBtn").GetComponent<RawImage>().texture.name);
            Assert.True(Playing("BGSound"));
        }

        [Fact]
        public void M6_SettingsPanelCheckBoxesSetPrefsMarksAndShadows()
        {
            Do("load MainMenu");
            Do("wait 1.1");
            // Opening settings hides the logo, Play and Settings buttons. All three checkmarks
            // start visible.
            Do("send MainMenuSC btnSettingsClicked true");
            Assert.True(Active("SettingsBG"));
            Assert.False(Active("logo") || Active("PlayBtn") || Active("BtnSettings"));
            Assert.True(Active("BGM/Check") && Active("SFX/Check") && Active("Graphics/Check"));
            // Each checkbox toggles one setting and hides its own Check child: BGM turns off Sound
            // and the music, SFX turns off BtnSound, and Graphics disables shadows.
            Do("send MainMenuSC BtnCheckBoxClicked BGM");
            Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
            Assert.False(Playing("BGSound") || Active("BGM/Check"));
            Do("send MainMenuSC BtnCheckBoxClicked SFX");
            Assert.Equal(0, PlayerPrefs.GetInt("BtnSound"));
            Assert.False(Active("SFX/Check"));
            Do("send MainMenuSC BtnCheckBoxClicked Graphics");
            Assert.Equal(ShadowQuality.Disable, QualitySettings.shadows);
            Assert.False(Active("Graphics/Check"));
            Do("send MainMenuSC btnSettingsClicked false");
            Assert.False(Active("SettingsBG"));
            Assert.True(Active("logo") && Active("PlayBtn") && Active("BtnSettings"));
        }

        [Theory]
        [InlineData("NotNowPressed")]
        [InlineData("BtnFeedBackCross")]
        public void M7_LinksOpenTheirUrlsAndThePopupTweensOut(string close)
        {
            // FeedbackCount 2 before the load makes this the third load, which is when the popup
            // is at full scale (see FeedbackPopupShowsOnlyOnEveryThirdMenuLoad).
            Do("pref FeedbackCount 2");
            Do("load MainMenu");
            Do("wait 1.1");
            Assert.Equal(Vector3.one, Obj("FeedBackPopup").transform.localScale);
            // Both close handlers scale the popup down to zero within 1.1 s.
            Do("send MainMenuSC " + close);
            Do("wait 1.1");
            Assert.Equal(Vector3.zero, Obj("FeedBackPopup").transform.localScale);
            // Each link handler writes OpenURL and its address to the captured console, and the
            // three assertions below match those addresses.
            Do("send MainMenuSC RateBtnPressed");
            Do("send MainMenuSC MoreGameBtnPressed");
            Do("send MainMenuSC PricavyPolicyClick");
            Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.game", Output);
            Assert.Contains("OpenURL https://play.google.com/store/apps/dev?id=DEVELOPER_ID", Output);
            Assert.Contains("OpenURL http://www.studio.example/privacy.html", Output);
        }

        [Fact]
        public void M8_SoundManagerPlaysAfter5sAndStaysSingleAcrossLoads()
        {
            Do("load MainMenu");
            // The sound manager starts playing between 4.9 s and 5.1 s after the menu loads.
            Do("wait 4.9");
            Assert.False(Playing("SoundManager"));
            Do("wait 0.2");
            Assert.True(Playing("SoundManager"));
            GameObject first = Obj("SoundManager");
            Do("load MainMenu");
            Do("wait 0.1");
            Do("load ModeSelection");
            Do("wait 0.1");
            // After two more loads, one of them of another scene, only the first SoundManager
            // object exists and it is still playing.
            Assert.Same(first, Engine.AllObjects.Single(go => go.name == "SoundManager"));
            Assert.True(Playing("SoundManager"));
        }

        [Fact]
        public void M9_LoadingScreenEventsPlaySoundsShowAdsAndLaterLoadsSkipIt()
        {
            Do("load MainMenu");
            Do("wait 0.1");
            // The loading screen shows on the first menu load, before any banner has been
            // requested.
            Assert.True(Active("LoadingScreen"));
            Assert.DoesNotContain("ShowBanner", Output);
            // Calls LoadingTimer's animation event handlers directly. Sound1 starts its audio,
            // Sound2 and SlowVolume leave the clip named Sound at volume 0.3, and Stop stops it.
            Do("send LoadingTimer Sound1");
            Assert.True(Playing("LoadingTimer"));
            Do("send LoadingTimer Sound2");
            Do("send LoadingTimer SlowVolume");
            AudioSource audio = Obj("LoadingTimer").GetComponent<AudioSource>();
            Assert.Equal("Sound", audio.clip.name);
            Assert.Equal(0.3f, audio.volume);
            Do("send LoadingTimer Stop");
            Assert.False(audio.isPlaying);
            // EndAnimation logs the banner, the interstitial and MenuCall1 in that order. Carriage
            // returns are removed so the match holds whatever line ending the console writes.
            Do("send LoadingTimer EndAnimation");
            Assert.Contains("ConsoliAds: ShowBanner BOTTOM_CENTER\nConsoliAds: ShowInterstitial LEVEL_START\nMenuCall1", Output.Replace("\r", ""));
            Assert.False(Active("LoadingScreen"));
            Assert.True(Active("SoundObj") && Playing("SoundObj"));
            // A second menu load skips the loading screen, yet the interstitial is logged a second
            // time, once per load.
            Do("load MainMenu");
            Do("wait 0.1");
            Assert.False(Active("LoadingScreen"));
            Assert.Equal(2, Output.Split("ShowInterstitial LEVEL_START").Length - 1);
        }

        [Fact]
        public void P1_ModeAndLevelSelectSaveChoicesOpenLocksAndLoadScenes()
        {
            // EasyUnlockedLevels 3 opens levels 2 and 3. Choosing Easy saves CurrentMode and loads
            // LevelSelect.
            Do("pref EasyUnlockedLevels 3");
            Do("load ModeSelection");
            Do("wait 0.02");
            Do("send LevelSelectManager ModeSelection Easy");
            Do("wait 0.02");
            Assert.Equal("LevelSelect", Engine.ActiveSceneName);
            Assert.Equal("Easy", PlayerPrefs.GetString("CurrentMode"));
            Do("wait 0.02");
            // Each LevelBtn n is active exactly when Lock n is not: buttons 2 and 3 are open and 4
            // is locked.
            Assert.True(Active("LevelBtn2") && Active("LevelBtn3") && !Active("LevelBtn4"));
            Assert.True(!Active("Lock2") && !Active("Lock3") && Active("Lock4"));
            Do("send LevelSelectManager BackToMode");
            Do("wait 0.02");
            Assert.Equal("ModeSelection", Engine.ActiveSceneName);
            Do("load LevelSelect");
            Do("wait 0.02");
            // SelectLevel saves the choice under the key level, not LevelNumber, and shows
            // LoadingImage before MainGame becomes active.
            Do("send LevelSelectManager SelectLevel 3");
            Assert.Equal(3, PlayerPrefs.GetInt("level"));
            Assert.True(Active("LoadingImage"));
            Do("wait 0.02");
            Assert.Equal("MainGame", Engine.ActiveSceneName);
            Do("load LevelSelect");
            Do("wait 0.02");
            // BackToMain returns to the title menu scene.
            Do("send LevelSelectManager BackToMain");
            Do("wait 0.02");
            Assert.Equal("MainMenu", Engine.ActiveSceneName);
        }

        // Rules the jobs rest on.

        [Fact]
        public void FeedbackPopupShowsOnlyOnEveryThirdMenuLoad()
        {
            // Six loads in a row, with prefs cleared only at the start of the test. FeedbackCount
            // climbs from 1 to 6, and the popup is at full scale on loads 3 and 6.
            var shown = Enumerable.Range(1, 6).Select(i =>
            {
                Do("load MainMenu");
                Do("wait 1.1");
                return Obj("FeedBackPopup").transform.localScale == Vector3.one;
            }).ToArray();
            Assert.Equal(new[] { false, false, true, false, false, true }, shown);
        }

        [Theory]
        [InlineData(0, 1)]
        [InlineData(10, 10)]
        public void LevelButtonsAreInteractableUpToUnlockedLevel(int pref, int open)
        {
            // With 0, UnlockedLevel is never written and only level 1 is interactable. With 10,
            // every button is.
            OpenLevelPanel(pref);
            Assert.Equal(open, Enumerable.Range(1, 10).Count(i => Interactable("LevelBtn" + i)));
        }

        [Fact]
        public void BackIsIgnoredWhileAnyPositionTweenRuns()
        {
            OpenLevelPanel(1);
            // A position tween on an unrelated button is started by hand. Back is refused while it
            // runs and accepted once it has ended 1.1 s later.
            Obj("Button3").GetComponent<TweenPosition>().PlayForward();
            Do("send MainMenuSC BackBtnPressed BackBtn");
            Do("wait 1.1");
            Assert.Equal(1f, Shown("LevelSelection"));
            Do("send MainMenuSC BackBtnPressed BackBtn");
            Do("wait 1.1");
            Assert.Equal(0f, Shown("LevelSelection"));
        }

        [Theory]
        [InlineData("Easy", 12, 9)]
        [InlineData("Hard", 0, 0)]
        public void LocksOpenPerModeUpToNine(string mode, int unlocked, int open)
        {
            // Locks follow the pref of the current mode. Hard ignores EasyUnlockedLevels and opens
            // none. Easy with 12 opens all nine buttons, 2 to 10, so a count above the number of
            // buttons is capped.
            Do("pref CurrentMode " + mode);
            Do("pref EasyUnlockedLevels " + unlocked);
            Do("load LevelSelect");
            Do("wait 0.02");
            // A button counts as open when it is active and its lock is not. The second count
            // checks that every other button shows the reverse, so no button is left half open.
            Assert.Equal(open, Enumerable.Range(2, 9).Count(i => Active("LevelBtn" + i) && !Active("Lock" + i)));
            Assert.Equal(9 - open, Enumerable.Range(2, 9).Count(i => !Active("LevelBtn" + i) && Active("Lock" + i)));
        }
    }
}
