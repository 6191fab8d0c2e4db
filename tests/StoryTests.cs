/*
 * Plays the story levels of MainGame, chosen through the LevelNumber pref. Tests press the OK
 * button of the briefing and objective panels, move the player and NPCs, feed input axes, and send
 * messages to GameScript, UIController and the player. Level loads the scene and presses OK a
 * given number of times without looking at the panel. Press instead waits until the panel is
 * centred and its button interactable. Run splits pipe-separated scripts and expands the kill and
 * ok shorthands, so a whole sequence fits in one string. Assertions read text panels, popups,
 * animator flags, prefs and AI state by object name.
 */
using System.Linq;
using Invector;
using Invector.CharacterController;
using PigeonCoopToolkit.Effects.Trails;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;

namespace Tests
{
    // The story levels of scene "MainGame" (jobs G1-G17 and L1), driven through the host's commands.
    public class StoryTests : GameTest
    {
        static void Level(int level, int clicks = 0)
        {
            Do("pref LevelNumber " + level);
            Run("load MainGame|wait 2");
            // Ok sends its clicks without waiting, so each one is exactly one BtnOkClicked call
            // whatever the panel shows. The parametrised BtnOkClicked tests rely on this to reach
            // a given step.
            Ok(clicks);
        }

        static void Ok(int clicks)
        {
            for (int i = 0; i < clicks; i++)
                Do("send GameScript BtnOkClicked");
        }

        // Host commands split by '|'; "kill" is an enemy's death as its onDead calls it.
        static void Run(string commands)
        {
            foreach (string command in commands.Split('|'))
                Do(command == "kill" ? "send GameScript ChkEnemiesDeathCount" : command == "ok" ? "send GameScript BtnOkClicked" : command);
        }

        // OK as the player presses it: once the open panel is in place and its button has turned interactable.
        static void Press(int times = 1)
        {
            for (int i = 0; i < times; i++)
            {
                // Waits in 0.1 s steps for up to 50 steps, or 5 s of game time, and then asserts.
                // A panel that never appears therefore fails here rather than at a later check.
                for (int tries = 0; tries < 50 && !OkShown(); tries++)
                    Do("wait 0.1");
                Assert.True(OkShown());
                Do("send GameScript BtnOkClicked");
            }
        }

        static bool OkShown()
        {
            Transform panel = Game.ObjectiveTextImage.transform;
            // A panel counts as shown only when it is active, back at its local origin after its
            // tween, and its child at index 1 has an interactable Button.
            return panel.gameObject.activeInHierarchy && panel.localPosition == Vector3.zero && panel.GetChild(1).GetComponent<Button>().interactable;
        }

        // Presses of the attack button: each hits the enemies in the player's reach.
        static void Attack(int presses)
        {
            for (int i = 0; i < presses; i++)
                Run("axis Attack 1|wait 0.1|axis Attack 0|wait 0.1");
        }

        static bool Active(string name) { return Obj(name).activeInHierarchy; }
        static string Text(string path) { return Obj(path).GetComponent<Text>().text; }
        static T Get<T>(string name) { return Obj(name).GetComponent<T>(); }
        static Vector3 Pos(string name) { return Obj(name).transform.position; }
        /// <summary>
        /// Looked up afresh on each use, so after a reload it returns the new scene's GameScript.
        /// </summary>
        static GameScript Game { get { return Get<GameScript>("GameScript"); } }
        static bool Anim(string name, string parameter) { return Get<Animator>(name).GetBool(parameter); }

        [Fact]
        public void G1_LevelStartPlacesPlayerAndTypesFirstLine()
        {
            // Level 5 places the player at levelPosition5 and the boss at the matching boss
            // position. At 1 s the black fade is partway, and the game UI and timer object are
            // off.
            Run("pref LevelNumber 5|load MainGame|wait 1");
            Assert.Equal(Pos("levelPosition5"), Pos("Player"));
            Assert.Equal(Pos("levelPosition5BossPosition"), Pos("level1Boss"));
            Assert.True(Active("level1Boss") && !Active("InGameUI") && !Active("EnableTimerObject"));
            Assert.InRange(Get<Image>("blackBG").alpha, 0.1f, 0.9f);
            // At 1.4 s the briefing is up but OK is not yet interactable. By 3 s the first line
            // has typed out, OK is enabled and the fade is gone.
            Do("wait 0.4");
            Assert.True(Active("BriefImage") && !Get<Button>("BriefImage/BtnOk").interactable);
            Do("wait 1.6");
            Assert.Equal("Find steeve for mission details.", Text("BriefImage/Text"));
            Assert.True(Get<Button>("BriefImage/BtnOk").interactable && !Active("blackBG"));
        }

        [Fact]
        public void G2_Level1IsPlayedThroughByWalkingAndFighting()
        {
            Level(1);
            Press();
            Assert.True(Active("InGameUI"));
            // At -30, 12 the player meets the first contact, whose dialogue takes three OKs.
            Run("wait 1|move Player -30 0 12|wait 0.1");
            Press(3);
            // At -35, -13 NavAgentMoveLevel1 is switched off, and 2 s later the objective line
            // appears.
            Run("wait 1|move Player -35 0 -13|wait 0.1");
            Assert.False(Active("NavAgentMoveLevel1"));
            Do("wait 2");
            Assert.StartsWith("Mark:They have been here", Text("ObjectiveImage/Text"));
            Press(3);
            // Two enemy groups, at -30, 29 and -27, 29, each fall to four attack presses. Two OKs
            // answer the message that follows.
            Do("move Player -30 0 29");
            Attack(4);
            Run("wait 2|move Player -27 0 29");
            Attack(4);
            Press(2);
            // Returning to -30, 12 gives the closing line. Two more OKs and 3.6 s bring the
            // success popup and no fail popup.
            Run("wait 1|move Player -30 0 12|wait 2");
            Assert.Equal("Good Job on killing, they were pawns for the game.", Text("ObjectiveImage/Text"));
            Press(2);
            Do("wait 3.6");
            Assert.True(Active("LevelSuccessPopup") && !Active("FailPopup"));
        }

        [Fact]
        public void G3_EnemyDeathsReopenBriefing()
        {
            Level(2);
            Press();
            Run("wait 1|move Player -30 0 12|wait 0.1");
            Press(3);
            // A fidget throw needs both the button, which starts the throw, and the ThrowObject
            // animation event sent to the player. Thrown at -45, 24, it kills L2Enemy1 within 1 s.
            Run("wait 1.5|move Player -45 0 24|send GameScript BtnFidgetThrow|send Player ThrowObject|wait 1");
            Assert.True(Get<v_AIController>("L2Enemy1").isDead);
            Run("wait 0.7|move Player -42 0 29");
            // L2Enemy2 survives three attack presses and dies on the fourth, which logs a death
            // count of 2.
            Attack(3);
            Assert.False(Get<v_AIController>("L2Enemy2").isDead);
            Attack(1);
            Assert.Contains("EnemyDied ? 2", Output);
            // The in-game UI is still up 1.8 s later and off at 2 s as the objective panel opens.
            // Its text is in place by 4 s.
            Do("wait 1.8");
            Assert.True(Active("InGameUI"));
            Do("wait 0.2");
            Assert.False(Active("InGameUI"));
            Do("wait 2");
            Assert.Equal("Great fight, proceed to next mission.", Text("ObjectiveImage/Text"));
        }

        [Fact]
        public void G4_MeetingSteeveThenPeterStopsThePlayerAndOpensTheObjective()
        {
            Level(6);
            Press();
            // Meeting Steeve at -105, 12 turns off the player's collider object, its controller
            // and the UI. His dialogue takes four OKs.
            Run("wait 1|move Player -105 0 12|wait 0.1");
            Assert.False(Active("PlayerCollider") || Get<vThirdPersonController>("Player").enabled || Active("InGameUI"));
            Press(4);
            // At -110, 24 Peter is hidden and the player is stopped again. Two OKs on his line
            // show the level 6 door.
            Run("wait 1|move Player -110 0 24|wait 0.1");
            Assert.False(Active("Peter") || Get<vThirdPersonController>("Player").enabled);
            Do("wait 2");
            Assert.StartsWith("Hi Peter!Steeve sent me", Text("ObjectiveImage/Text"));
            Press(2);
            Assert.True(Active("doorLEvel6"));
        }

        [Fact]
        public void G5_CrouchButtonsSetAnimator()
        {
            Level(1);
            // BtnCrouch toggles the flag (on, then off), CrouchDown sets it and CrouchUp clears
            // it, so the expected flag alternates true, false, true, false, which is i % 2 == 0.
            string[] buttons = { "BtnCrouch", "BtnCrouch", "CrouchDown", "CrouchUp" };
            for (int i = 0; i < buttons.Length; i++)
            {
                Do("send GameScript " + buttons[i]);
                Assert.Equal(i % 2 == 0, Anim("Player", "Crouch"));
            }
        }

        [Fact]
        public void G6_GuardWakesAndSpecialMoveGrabs()
        {
            Level(8, 2);
            v_AIController ai = Get<v_AIController>("Guard1");
            // Crouched at -135, 47, the player keeps the guard's AI off while GameScript records
            // it as the enemy in reach. Standing up wakes the guard within 0.1 s.
            Run("send GameScript BtnCrouch|move Player -135 0 47|wait 0.2");
            Assert.False(ai.enabled);
            Assert.Same(Obj("Guard1"), Game.enemyGameobject);
            Run("send GameScript BtnCrouch|wait 0.1");
            Assert.True(ai.enabled);
            // A special move on an awake guard fires the grab on both animators and turns the
            // guard's AI off.
            Do("send GameScript BtnSpecialMove");
            Assert.True(Anim("Guard1", "specialMoveTrigger"));
            Assert.False(ai.enabled);
            Assert.True(Anim("Player", "PlayerSpecialGrab"));
            // With the AI turned back on by hand, a second special move straight away changes
            // nothing. After 1.1 s it grabs again.
            ai.enabled = true;
            Do("send GameScript BtnSpecialMove");
            Assert.True(ai.enabled);
            Run("wait 1.1|send GameScript BtnSpecialMove");
            Assert.False(ai.enabled);
            ai.enabled = true;
            // Out of reach at -135, -10, the special move leaves the AI on even after the wait.
            Run("move Player -135 0 -10|wait 1.1|send GameScript BtnSpecialMove");
            Assert.True(ai.enabled);
        }

        [Fact]
        public void G7_FidgetOpensDoorAndCompletes()
        {
            Level(6, 7);
            // Seven OKs into level 6, a throw at -100, 24 opens the door and starts MoveGangster.
            // isFidgetThrowing clears by 2.1 s after the throw, and 3 s later the gangster is
            // within 1 unit of its destination and the level has succeeded.
            Run("wait 1|move Player -100 0 24|send GameScript BtnFidgetThrow");
            Assert.True(Game.isFidgetThrowing && Anim("Player", "FidgetThrTrigger"));
            Run("send Player ThrowObject|wait 1");
            Assert.True(Get<Animator>("doorLEvel6").enabled && Get<MoveGangster>("MoveGangster").isMoingStart);
            Do("wait 1.1");
            Assert.False(Game.isFidgetThrowing);
            Do("wait 3");
            Assert.True(Active("LevelSuccessPopup"));
            Assert.True(Vector3.Distance(Pos("MoveGangster"), Pos("GangsterDest")) < 1);

            // On level 10, after two OKs and two kills, the throw leads to success with no fail
            // popup within 12 s.
            Level(10);
            Press(2);
            Run("kill|kill|wait 2.1|send GameScript BtnFidgetThrow|send Player ThrowObject|wait 12");
            Assert.True(Active("LevelSuccessPopup") && !Active("FailPopup"));
        }

        [Fact]
        public void G8_CarButtonEntersAndLeavesCar()
        {
            Level(8);
            // Near -100, -34 the car button appears after 1.1 s. BtnCarControls swaps the player
            // for the car: car camera, car UI and engine audio come on, the player and game UI go
            // off, the car's physics go live, and the end point shows on the minimap.
            Run("move Player -100 0 -34|wait 1.1");
            Assert.True(Active("BtnCarEnter"));
            Do("send GameScript BtnCarControls");
            Assert.True(Active("CarCam") && Active("carUI") && Active("EngineAudio"));
            Assert.False(Active("Player") || Active("InGameUI") || Get<Rigidbody>("PlayerCar").isKinematic);
            Assert.True(Get<LevelManager>("LevelsPositions").EndPoint.GetComponent<bl_MiniMapItem>().enabled);
            // Pressing again leaves the car, puts the player at -97, 0, -30 and makes the car
            // kinematic again.
            Do("send GameScript BtnCarControls");
            Assert.True(!Active("CarCam") && Active("Player"));
            Assert.Equal(new Vector3(-97, 0, -30), Pos("Player"));
            Assert.True(Get<Rigidbody>("PlayerCar").isKinematic);
        }

        [Fact]
        public void G9_InLevelButtons()
        {
            // BtnSound 1 lets the tap sound play when the pause button is pressed.
            Do("pref BtnSound 1");
            Level(3, 2);
            Do("send UIController PauseBtnClicked");
            Assert.True(Time.timeScale == 0 && Active("PausePanel") && Get<AudioSource>("BtnTap").isPlaying);
            Do("wait 1.1");
            Assert.Equal(Vector3.zero, Obj("BtnResume").transform.localPosition);
            Do("send UIController ResumeBtnClicked");
            Assert.Equal(1, Time.timeScale);
            Assert.True(!Active("PausePanel") && Active("InGameUI"));
            Run("send UIController HornSoundBtn|send UIController ChangeCameraBtn");
            Assert.True(Get<AudioSource>("HornSound").isPlaying && Get<UIController>("UIController").ChangeCamera);
            // Retry shows Loading and reloads within 0.1 s. Going back to selection sets
            // MainMenuSC.backFromGame, which the base class clears for each test, before MainMenu
            // loads.
            Do("send UIController RetryBtnClicked");
            Assert.True(Active("Loading"));
            Do("wait 0.1");
            Assert.False(Active("Loading"));
            Do("send UIController BackToSelectionBtnClicked");
            Assert.True(MainMenuSC.backFromGame);
            Do("wait 0.02");
            Assert.Equal("MainMenu", Engine.ActiveSceneName);
        }

        [Theory]
        [InlineData(3, 4)]
        [InlineData(5, 5)]
        public void G10_CompleteUnlocksFromHighestAndFail(int unlocked, int after)
        {
            // Completing level 3 adds one to UnlockedLevel only when 3 is the highest unlocked, so
            // 3 becomes 4 and 5 stays 5. The car's distance check is turned off as well.
            Do("pref UnlockedLevel " + unlocked);
            Level(3);
            Do("send UIController LevelComplete");
            Assert.True(PlayerPrefs.GetInt("UnlockedLevel") == after && !Get<ChkCarDistance>("PlayerCar").enabled);
            // The success popup appears between 1.4 s and 1.6 s later. A fail then brings the fail
            // popup within 1.6 s.
            Do("wait 1.4");
            Assert.False(Active("LevelSuccessPopup"));
            Do("wait 0.2");
            Assert.True(Active("LevelSuccessPopup"));
            Run("send UIController LevelFail|wait 1.6");
            Assert.True(Active("FailPopup"));
        }

        [Theory]
        [InlineData(1, "move Player -60 0 -30", "FailPopup")]
        [InlineData(1, "move Player -70 0 -30", "LevelSuccessPopup")]
        [InlineData(1, "ok|ok|ok|ok", "FailPopup")]
        [InlineData(10, "ok|ok|kill|kill", "FailPopup")]
        public void G11_FailAndFinishTriggers(int level, string commands, string popup)
        {
            // Each case ends the level somehow and checks that the popup is hidden after 0.1 s and
            // shown after 13.1 s. Moving to -60, -30 fails and moving to -70, -30 finishes. Four
            // OKs on level 1 fail, and two kills on level 10 without the fidget fail.
            Level(level);
            Run(commands);
            Do("wait 0.1");
            Assert.False(Active(popup));
            Do("wait 13");
            Assert.True(Active(popup));
        }

        [Fact]
        public void G11_PersonHitByTheCarStaysStoppedAndFails()
        {
            Level(1);
            // The car driven onto the pedestrian at -40, -31 stops its agent for good and fails
            // the level within 4 s.
            Run("move PlayerCar -40 0 -31|wait 4");
            Assert.True(Get<NavMeshAgent>("ChkPlayerDistance").isStopped);
            Assert.True(Active("FailPopup"));
        }

        [Fact]
        public void G11_HittingCivilianWhileAttackingFails()
        {
            Level(1);
            // Walking into the civilian does not kill it, but walking in with Attack held does.
            // The fail popup follows within 4.5 s.
            Run("move Player -50 0 -30|wait 0.1");
            Assert.False(Anim("PublicHitScript", "PersonDead"));
            Run("move Player -30 0 0|axis Attack 1|wait 0.1|move Player -50 0 -30|wait 0.1");
            Assert.True(Anim("PublicHitScript", "PersonDead"));
            Do("wait 4.5");
            Assert.True(Active("FailPopup"));
        }

        [Fact]
        public void G11_SnitchStopsPlayerAndOpensObjective()
        {
            Level(9, 3);
            // On level 9, after three OKs and two kills, reaching the snitch at -150, 20 hides its
            // minimap marker, stops the player and opens the objective.
            Run("kill|kill|wait 2.1");
            Run("move Player -150 0 20|wait 2");
            Assert.True(Get<bl_MiniMapItem>("Snitch").isHidden && !Get<vThirdPersonController>("Player").enabled);
            Assert.StartsWith("Their boss has run", Text("ObjectiveImage/Text"));
        }

        [Fact]
        public void G12_NpcsWalkTheirTargets()
        {
            Level(1);
            // NavAgentMoveStick waits until the first OK. A tap at screen point 640, 100 gives
            // NavAgentMove a destination height of -5. 3 s later the stick NPC is within 2 units
            // of Stick and has stopped walking.
            Assert.True(Get<NavMeshAgent>("NavAgentMoveStick").isStopped);
            Ok(1);
            Run("wait 0.1|tap 640 100");
            Assert.Equal(-5, Get<NavMeshAgent>("NavAgentMove").destination.y, 3);
            Do("wait 3");
            Assert.True(Vector3.Distance(Pos("NavAgentMoveStick"), Pos("Stick")) < 2 && !Anim("NavAgentMoveStick", "Walking"));
            Assert.Null(Get<NavAgentMove>("NavAgentMoveUsable").FollowObject);
            // The other NPCs: the manager heads to managerDest2, the civilian heads to one of the
            // CivilPath points, the cheering flag is set, and two spawned clones are sitting.
            Assert.Equal(Pos("managerDest2"), Get<NavMeshAgent>("NavAgentMoveManager").destination);
            Assert.Equal("CivilPath", Get<AICharacterControl>("AssignCivilPath").target.parent.name);
            Assert.Contains(Get<NavMeshAgent>("NavAgentMoveCivil").destination, new[] { Pos("Point1"), Pos("Point2"), Pos("Point3") });
            Assert.True(Anim("SetCheeringState", "cheeringFlag"));
            Assert.Equal(2, Engine.AllObjects.Count(o => o.name == "ChangeAnimationState(Clone)" && o.GetComponent<Animator>().GetBool("Sitting")));
        }

        [Fact]
        public void G13_DoorTimerAndObjectivePanel()
        {
            Level(3);
            // The door timer object is on 3 s after the load.
            Do("wait 1");
            Assert.True(Active("EnableTimerObject"));
            Run("move Player -80 0 -30|wait 0.1");
            Assert.True(Active("handImage"));
            // Opening the door brings its x to between -78.5 and -77 within 1.2 s. Leaving to -60,
            // 0 hides the hand button.
            Run("send OpenDoorScript StartOpenDoorAnimation|wait 1.2");
            Assert.InRange(Pos("OpenDoorScript").x, -78.5f, -77);
            Run("move Player -60 0 0|wait 0.1");
            Assert.False(Active("handImage"));
            // With the briefing hidden by hand, GameScript reports ObjectiveImage as its text
            // panel and isStartObj is false.
            Obj("BriefImage").SetActive(false);
            Assert.True(!Game.isStartObj && Game.ObjectiveTextImage == Obj("ObjectiveImage"));
        }

        [Fact]
        public void G14_Weapons()
        {
            Level(5);
            // The toggle tweens the weapon buttons into place within 1.1 s, and its own scale
            // tween is off afterwards.
            Run("send GameButtonsSc BtnToggleWeapons|wait 1.1");
            Assert.Equal(Vector3.zero, Obj("WeaponBtn1").transform.localPosition);
            Assert.False(Get<TweenScale>("BtnToggleWeapons").enabled);
            Attack_System attack = Get<Attack_System>("Player");
            // Switch_Weapon cycles sword, axe, then bare hands. The sword uses combat ID 1 and
            // bare hands use ID 0, and the attack image sprite follows each change.
            Do("send Player Switch_Weapon");
            Assert.True(Active("Sword") && Active("WeaponHandler0"));
            Assert.Equal(1, attack.meleeManager.GetCombatID());
            Assert.Equal("Sword", attack.Attack_Image.sprite.name);
            Do("send Player Switch_Weapon");
            Assert.True(Active("Axe") && !Active("Sword"));
            Do("send Player Switch_Weapon");
            Assert.False(Active("Axe") || Active("Sword") || attack.meleeManager.GetCombatID() != 0);
            Assert.Equal("Punch", attack.Attack_Image.sprite.name);
            Do("send Player SwordToggle");
            Assert.True(Active("Sword"));
            // NoWeapon hides the sword but leaves its collider on, and the trail events start
            // timed effects. At 0.8 s the punch trail has stopped while the sword ray still emits.
            // By 2.1 s the ray has stopped and the collider is off.
            Run("send Player NoWeapon|send Player SwordTrail|send Player FirstPuchTrail");
            Assert.True(!Active("Sword") && Get<SphereCollider>("Sword").enabled);
            Do("wait 0.8");
            Assert.True(!Get<SmokeTrail>("punchTrail").Emit && Get<Trail>("SwordRay").Emit);
            Do("wait 1.3");
            Assert.False(Get<Trail>("SwordRay").Emit || Get<SphereCollider>("Sword").enabled);
        }

        [Fact]
        public void G15_StartLoadingWaitsForActivateScene()
        {
            Level(5);
            // StartLoading prepares RoadLevel without switching to it. MainGame stays active for
            // the 0.5 s until ActivateScene lets RoadLevel take over.
            Run("send GameScript StartLoading|wait 0.5");
            Assert.Equal("MainGame", Engine.ActiveSceneName);
            Run("send GameScript ActivateScene|wait 0.02");
            Assert.Equal("RoadLevel", Engine.ActiveSceneName);
        }

        [Fact]
        public void G16_Camera()
        {
            // Only 0.1 s has passed since the load, so the camera has not yet reached its follow
            // height of 5.
            Run("pref LevelNumber 1|load MainGame|wait 0.1");
            Transform cam = Obj("Main Camera").transform;
            SmoothFollow follow = cam.GetComponent<SmoothFollow>();
            Assert.NotEqual(5, cam.position.y);
            // At 0.6 s no shake remains, and the camera sits at the player's position plus 0, 5,
            // -10.
            Run("wait 0.5|move Player -40 0 0|wait 0.1");
            Assert.Equal(0, cam.GetComponent<CameraShake>().shakeDuration);
            Assert.Equal(new Vector3(-40, 5, -10), cam.position);
            // Mouse X at 100 for 0.5 s turns the camera at least 20 degrees either way.
            Run("axis Mouse X 100|wait 0.5|axis Mouse X 0");
            Assert.InRange(cam.eulerAngles.y, 20, 340);
            // At -100, -57.5 the follow distance drops to 3, and at -100, -50 it returns to 10.
            Run("move Player -100 0 -57.5|wait 0.1");
            Assert.Equal(3, follow.distance);
            Run("move Player -100 0 -50|wait 0.1");
            Assert.Equal(10, follow.distance);
            Assert.Equal(0.346f, Get<Camera>("UIViewport").orthographicSize, 3);
        }

        [Fact]
        public void G17_Effects()
        {
            // Each effect script acts on its own object: the auto-rotate sits at 180, the random
            // translate has moved past -80 on z, the rotating camera is 10 units from -80, 5, -90,
            // the sparks are playing, and the UV offset is about 1. Auto-destruct effects are gone
            // 6 s after the load.
            Level(1);
            Assert.Equal(180, Obj("CFX_AutoRotate").transform.eulerAngles.y, 0);
            Assert.True(Pos("CFX_Demo_RandomDirectionTranslate").z > -80);
            Assert.Equal(10, Vector3.Distance(Pos("CFX_Demo_RotateCamera"), new Vector3(-80, 5, -90)), 3);
            Assert.True(Get<ParticleSystem>("Sparks").isPlaying);
            Assert.Equal(1, Get<MeshRenderer>("vAnimateUV").material.GetTextureOffset("_MainTex").x, 1);
            Do("wait 4");
            Assert.DoesNotContain(Engine.AllObjects, o => o.name.StartsWith("CFX_Autodestruct"));
        }

        [Fact]
        public void L1_LockOnPointsOffBoundsCenter()
        {
            // With the player at -30, 0, 0, an offset of 0.5 gives a point at height sqrt(3)/2,
            // about 0.866. On screen, offset 0 lands at x 0 below the centre, and offset 0.5 lands
            // higher.
            Level(1);
            Transform player = Obj("Player").transform;
            Assert.Equal(new Vector3(-30, Mathf.Sqrt(3) / 2, 0), LockOnHelper.GetPointOffBoundsCenter(player, 0.5f));
            Canvas canvas = Get<Canvas>("MiniMap");
            Vector2 screen = LockOnHelper.GetScreenPointOffBoundsCenter(player, canvas, Camera.main, 0);
            Vector2 higher = LockOnHelper.GetScreenPointOffBoundsCenter(player, canvas, Camera.main, 0.5f);
            Assert.Equal(0, screen.x, 3);
            Assert.True(screen.y < 0 && higher.y > screen.y);
        }

        // Each level's closing steps in BtnOkClicked: the step that shows what the level needs next.
        [Theory]
        [InlineData(1, 4, "Level1Assets")]
        [InlineData(1, 7, "Level1Enemies")]
        [InlineData(2, 4, "level2Sword")]
        [InlineData(3, 2, "level3Enemies")]
        [InlineData(4, 2, "level4Assets")]
        [InlineData(4, 3, "level1Boss")]
        [InlineData(4, 5, "WeaponCollectedItem")]
        [InlineData(5, 3, "level5Enemies")]
        [InlineData(6, 5, "level6Assets")]
        [InlineData(6, 7, "doorLEvel6")]
        [InlineData(7, 2, "level7Enemies")]
        [InlineData(7, 4, "level7Enemy2")]
        [InlineData(8, 2, "level8Enemies")]
        [InlineData(9, 3, "level9Enemies")]
        [InlineData(10, 2, "level10Enemies")]
        public void BtnOkClicked_ClosingStepEnables(int level, int clicks, string shown)
        {
            // clicks - 1 OKs stop one short of the closing step, so the object is still hidden;
            // the next OK shows it and enables NavAgentMoveStick. For example, level 1 takes three
            // OKs, and the fourth shows Level1Assets.
            Level(level, clicks - 1);
            Assert.False(Active(shown));
            Ok(1);
            Assert.True(Active(shown) && Get<NavAgentMove>("NavAgentMoveStick").enabled);
        }

        [Theory]
        [InlineData(1, 11)]
        [InlineData(2, 6)]
        [InlineData(5, 5)]
        [InlineData(9, 5)]
        public void BtnOkClicked_FinalStepCompletesLevel(int level, int clicks)
        {
            // With UnlockedLevel equal to the level, completion raises it by one. No popup shows 4
            // s after the next-to-last OK, and the final OK brings it within 3.6 s.
            Do("pref UnlockedLevel " + level);
            Level(level, clicks - 1);
            Do("wait 4");
            Assert.False(Active("LevelSuccessPopup"));
            Ok(1);
            Do("wait 3.6");
            Assert.True(Active("LevelSuccessPopup"));
            Assert.Equal(level + 1, PlayerPrefs.GetInt("UnlockedLevel"));
        }

        [Theory]
        [InlineData(1, 7, 1, "ObjectiveImage", "", null)]
        [InlineData(1, 7, 2, "ObjectiveImage", "Welldone!.Find the boss for next mission.", null)]
        [InlineData(2, 4, 2, "ObjectiveImage", "Great fight, proceed to next mission.", null)]
        [InlineData(7, 2, 4, "ObjectiveImage", "Head towards the indication in map,Push them towards hell.", null)]
        [InlineData(9, 3, 2, "HintImage", "Meet with the snitch for info.", "level9Assets")]
        [InlineData(10, 2, 2, "HintImage", "Use fidget to kill boss instant", "level10Assets")]
        public void AfterEnemyDied_PerLevel(int level, int clicks, int kills, string path, string text, string shown)
        {
            // Each kill calls ChkEnemiesDeathCount after the OKs. On level 1, one kill leaves the
            // objective text empty and two kills give the next-mission line. On levels 9 and 10
            // the hint panel changes and the level's assets appear.
            Level(level, clicks);
            Do("wait 1.5");
            for (int i = 0; i < kills; i++)
                Run("kill");
            Do("wait 4");
            Assert.Equal(text, Text(path + "/Text"));
            if (shown != null)
                Assert.True(Active(shown));
        }

        [Fact]
        public void AfterEnemyDied_Level7CompletesAtBothGroupsCount()
        {
            // Level 7 counts kills across both groups. Five deaths leave the level open after 6 s,
            // and the sixth completes it within 5.6 s.
            Level(7, 4);
            Do("wait 1");
            Run("kill|kill|kill|kill|kill|wait 6");
            Assert.False(Active("LevelSuccessPopup"));
            Run("kill|wait 5.6");
            Assert.True(Active("LevelSuccessPopup"));
        }

        // BtnHandClicked per level: the hand button shown by the pickup, then the level's own reward.
        [Theory]
        [InlineData(2, 4, "level2Sword", "Use it to kill effeciently.", "WeaponBtn3")]
        [InlineData(3, 2, "FidgetObject", "GoodWork! practice kill on the dummy.", "WeaponBtn2")]
        [InlineData(4, 5, "WeaponCollectedItem", "Bravo! Fight with special combos.", null)]
        public void BtnHandClicked_PerLevel(int level, int clicks, string item, string hint, string button)
        {
            // The player is moved onto the pickup and the hand button appears. Pressing it removes
            // the button and the pickup and writes the hint. On levels 2 and 3 it also shows a
            // weapon button and enables the weapons toggle's scale tween.
            Level(level, clicks);
            Do("wait 1");
            Vector3 at = Obj(item).transform.position;
            Do("move Player " + at.x + " 0 " + at.z);
            Do("wait 0.1");
            Assert.True(Active("handImage"));
            Do("send GameScript BtnHandClicked");
            Assert.False(Active("handImage") || Active(item));
            Assert.Equal(hint, Text("HintImage/Text"));
            if (button != null)
                Assert.True(Active(button) && Get<TweenScale>("BtnToggleWeapons").enabled);
        }
    }
}
