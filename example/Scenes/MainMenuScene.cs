using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        // The title menu: MainMenuSC and every object it uses, the music objects, the ad service and the loading screen.
        static void MainMenu()
        {
            // The ad SDK's object lives for the whole run, as the real one does: made once, kept across loads.
            if (!ConsoliAds.Instance)
                Object.DontDestroyOnLoad(Build.Obj("ConsoliAds", null, typeof(ConsoliAds)));

            Build.Obj("Main Camera", null, typeof(Camera), typeof(AudioListener)).Tagged("MainCamera").At(0, 1, -10);
            Build.Obj("BtnTap", null, typeof(AudioSource));
            // The music: MainMenuSC keeps BGSound across loads.
            GameObject bgSound = Build.Obj("BGSound", null, typeof(AudioSource));
            Build.Obj("SoundManager", null, typeof(AudioSource), typeof(SoundManager));

            var menu = Build.Obj("MainMenuSC", null, typeof(MainMenuSC)).GetComponent<MainMenuSC>();
            var off = new Texture2D(64, 64) { name = "SoundOff" };
            var on = new Texture2D(64, 64) { name = "SoundOn" };
            menu.SoundText = new Texture[] { off, on };

            // The title animation: logo and the three main buttons slide in when the menu opens.
            menu.logo = Slide(Build.Ui("logo"), 0, 600, 0, 250, true);
            string[] names = { "PlayBtn", "RateBtn", "MoreGameBtn", "Button3", "BackBtn" };
            menu.buttons = new GameObject[5];
            for (int i = 0; i < 3; i++)
                menu.buttons[i] = Slide(Build.Ui(names[i]), -900, 50 - 100 * i, 0, 50 - 100 * i, true);
            menu.buttons[3] = Slide(Build.Ui(names[3]), -900, -250, 0, -250, false);
            // buttons[4] is the back button: it slides in with the level panel and out on back.
            menu.buttons[4] = Slide(Build.Ui(names[4]), -900, 300, -550, 300, false);

            menu.SoundBtn = Build.Ui("SoundBtn", null, typeof(RawImage));
            menu.MusicBtn = Build.Ui("MusicBtn", null, typeof(RawImage));
            menu.PrivacyBtn = Build.Ui("PrivacyBtn");
            menu.BtnSettings = Build.Ui("BtnSettings");
            menu.Loading = Build.Ui("Loading").Off();
            menu.BGSound = bgSound;

            menu.LevelSelection = Slide(Build.Ui("LevelSelection"), 0, -800, 0, 0, false);
            menu.LevelBtnParent = Build.Ui("LevelBtnParent", menu.LevelSelection);
            for (int i = 1; i <= 10; i++)
                Build.Ui("LevelBtn" + i, menu.LevelBtnParent, typeof(Button));

            // The intro: studio content, then the piranha logo, over a black background.
            menu.ContentImage = Build.Ui("ContentImage", null, typeof(Image)).Off();
            Build.Ui("Text", menu.ContentImage, typeof(Text));
            menu.piranhaAnimation = Build.Ui("piranhaAnimation").Off();
            Build.Ui("Image", menu.piranhaAnimation, typeof(Image));
            menu.blackBG = Build.Ui("blackBG", null, typeof(Image)).Off();

            menu.FeedBackPopup = Build.Ui("FeedBackPopup");
            menu.FeedBackPopup.transform.localScale = Vector3.zero;
            var popup = menu.FeedBackPopup.Tween<TweenScale>();
            popup.from = Vector3.zero;
            popup.to = Vector3.one;

            // The settings panel: three check boxes, each with its check mark as child 0.
            menu.SettingsBG = Build.Ui("SettingsBG").Off();
            foreach (string box in new[] { "BGM", "SFX", "Graphics" })
                Build.Ui("Check", Build.Ui(box, menu.SettingsBG));

            // The first-launch loading screen, played by an animation whose events call LoadingTimer.
            GameObject screen = Build.Ui("LoadingScreen");
            var timer = Build.Ui("LoadingTimer", screen, typeof(AudioSource), typeof(LoadingTimer)).GetComponent<LoadingTimer>();
            timer.SoundObj = Build.Obj("SoundObj", null, typeof(AudioSource)).Off();
            timer.Sound = new AudioClip { name = "Sound" };
        }

        // A UI object at `from` with a TweenPosition to `to`: playing now (the title animation) or waiting for a script.
        static GameObject Slide(GameObject go, float fromX, float fromY, float toX, float toY, bool playing)
        {
            var tween = playing ? go.AddComponent<TweenPosition>() : go.Tween<TweenPosition>();
            tween.from = new Vector3(fromX, fromY, 0);
            tween.to = new Vector3(toX, toY, 0);
            go.transform.localPosition = tween.from;
            return go;
        }

        // The prison mode screen: LevelSelectManager with its tap sound; no locks here.
        static void ModeSelection()
        {
            Build.Obj("LevelSelectManager", null, typeof(AudioSource), typeof(LevelSelectManager))
                .GetComponent<LevelSelectManager>().isLevelSelect = false;
        }

        // The prison level screen: level 1 is always open; levelBtns[i] is level i+2, hidden until unlocked,
        // and lock i (child i of the first child of "Locks") covers it.
        static void LevelSelect()
        {
            var manager = Build.Obj("LevelSelectManager", null, typeof(AudioSource), typeof(LevelSelectManager))
                .GetComponent<LevelSelectManager>();
            manager.levelBtns = new Button[9];
            GameObject locks = Build.Ui("LockIcons", Build.Ui("Locks"));
            for (int i = 0; i < 9; i++)
            {
                manager.levelBtns[i] = Build.Ui("LevelBtn" + (i + 2), null, typeof(Button)).Off().GetComponent<Button>();
                Build.Ui("Lock" + (i + 2), locks, typeof(Image));
            }
            manager.loadingImage = Build.Ui("LoadingImage", null, typeof(Image)).Off();
        }
    }
}
