/*
 * Plays the prison level in MainGame: each test writes the level pref, moves objects into
 * triggers, sends messages to the game manager, the guards and the UI, and waits. Helpers fetch a
 * guard's FightingScript, the GameManager's ScriptManager and the player's top-down controller by
 * name. Punch moves the player's hand into a guard and back so the contact counts as a hit.
 * Assertions read unlock prefs, panel visibility, guard health and death, and time scale. They
 * also check destruction, which shows up as an ArgumentException when Obj is called on a removed
 * object.
 */
using System.Globalization;
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    // Issue 6: the prison level in MainGame (P2-P10), driven through the host.
    public class PrisonTests : GameTest
    {
        static void Play(int level = 1)
        {
            // The prison manager reads the key level, not LevelNumber, so this is what selects the
            // level (Manager.level reads 3 in P2).
            Do("pref level " + level);
            Do("load MainGame");
            Do("wait 0.1");
        }

        static void Move(string name, float x, float z)
        {
            // Invariant culture keeps a decimal point in coordinates such as -0.4 under any
            // locale, so the host command always has the same form.
            Do(string.Format(CultureInfo.InvariantCulture, "move {0} {1} 0 {2}", name, x, z));
        }

        // A hand hit: the player's hand goes into the guard and back.
        static void Punch(string guard)
        {
            Vector3 g = Obj(guard).transform.position, p = Obj("Player").transform.position;
            // The hand stops 0.4 units short of the guard on z. Each move gets 0.1 s of simulation
            // so that both the contact and the return are processed.
            Move("PlayerHand", g.x, g.z - 0.4f);
            Do("wait 0.1");
            Move("PlayerHand", p.x, p.z);
            Do("wait 0.1");
        }

        static FightingScript Guard(string name)
        {
            return Obj(name).GetComponent<FightingScript>();
        }

        static ScriptManager Manager
        {
            get { return Obj("GameManager").GetComponent<ScriptManager>(); }
        }

        static vTopDownController Controller
        {
            get { return Obj("Player").GetComponent<vTopDownController>(); }
        }

        static bool Active(string name)
        {
            // activeInHierarchy, unlike the activeSelf check in MainMenuTests, reads false when
            // any parent is inactive, so panels inside a hidden container count as hidden.
            return Obj(name).activeInHierarchy;
        }

        [Fact]
        public void P2_ManagerReadsLevelCompletesAndLocksThePlayer()
        {
            // In Hard mode with three levels unlocked, finishing level 3 raises HardUnlockedLevels
            // to 4. LevelCompleteUnlocksOnlyFromTheHighestUnlockedLevel covers the case where it
            // does not rise.
            Do("pref CurrentMode Hard");
            Do("pref HardUnlockedLevels 3");
            Play(3);
            Assert.Equal(3, Manager.level);

            Do("send GameManager LevelComplete");
            Assert.True(Active("levelCompletePanel"));
            Assert.False(Active("gameUIContainer"));
            Assert.Equal(4, PlayerPrefs.GetInt("HardUnlockedLevels"));

            // TogglePlayerThings false sets both stopMove and LockMovement, and true clears both.
            Do("send GameManager TogglePlayerThings false");
            Assert.True(Controller.stopMove && Controller.LockMovement);
            Do("send GameManager TogglePlayerThings true");
            Assert.False(Controller.stopMove || Controller.LockMovement);
        }

        [Fact]
        public void P3_ChatTypesItsLinesAndTheCompletingOneEndsTheLevel()
        {
            Play();
            // The point 210, 30 is inside the chat trigger, which opens the conversation, hides
            // the game UI and stops the player.
            Move("Player", 210, 30);
            Do("wait 0.1");
            Assert.True(Active("conversationPanel"));
            Assert.False(Active("gameUIContainer"));
            Assert.True(Controller.stopMove);
            // After one second the first line has typed out in full.
            Do("wait 1");
            Assert.Equal("Mark: Hey Watson.", Obj("textPanel").GetComponent<Text>().text);

            // Seven Next presses end this chat. It completes the level and raises an unset
            // EasyUnlockedLevels to 2.
            for (int i = 0; i < 7; i++)
                Do("send conversationPanel Next");
            Assert.False(Active("conversationPanel"));
            Assert.True(Active("levelCompletePanel"));
            Assert.Equal(2, PlayerPrefs.GetInt("EasyUnlockedLevels"));
        }

        [Fact]
        public void P4_TasksLeadToTheCutsceneAndTheFinalTaskCompletes()
        {
            Play();
            Assert.False(Active("Task2"));
            // Task points are reached by moving the player onto them: x 230 shows Task2, and x 250
            // starts the cafe cutscene.
            Move("Player", 230, 0);
            Do("wait 0.1");
            Assert.True(Active("Task2"));
            Move("Player", 250, 0);
            Do("wait 0.1");
            Assert.True(Active("DistractCutSceneCafe"));
            Assert.False(Active("FinalTask"));

            // FinalTask appears only after both guards have been sent Die, and it sits at the
            // DestinationLight's position.
            Do("send FightingScript Die");
            Do("send TakeDownPolice Die");
            Assert.True(Active("FinalTask"));
            Assert.Equal(Obj("FinalTask").transform.position, Obj("DestinationLight").transform.position);
            // Reaching FinalTask at 230, 60 completes the level and sets the player's sit animator
            // flag.
            Move("Player", 230, 60);
            Do("wait 0.1");
            Assert.True(Active("levelCompletePanel"));
            Assert.True(Obj("Player").GetComponent<Animator>().GetBool("sit"));
        }

        [Fact]
        public void P5_GuardChasesFightsAndDiesWithRagdollAndSlowMotion()
        {
            Play();
            // At x 294 the player is within reach of the guard standing at x 300. After 2 s the
            // guard has closed to between 295 and 295.3 and is attacking.
            Move("Player", 294, 0);
            Do("wait 2");
            Assert.True(Obj("FightingScript").GetComponent<Animator>().GetBool("attack"));
            Assert.InRange(Obj("FightingScript").transform.position.x, 295f, 295.3f);

            // One punch takes health from 100 to 75, and the bar's x scale follows the fraction:
            // 75 / 100 = 0.75.
            Punch("FightingScript");
            Assert.Equal(75, Guard("FightingScript").health);
            Assert.Equal(0.75f, Obj("FightingScript/HealthBar").transform.localScale.x, 3);
            // Three more punches at 25 each take the guard from 75 to 0. Crouch is held through
            // them and released afterwards.
            Do("axis Crouch 1");
            for (int i = 0; i < 3; i++)
                Punch("FightingScript");
            Do("axis Crouch 0");
            // Death makes the hips non-kinematic for the ragdoll, hides the guard's canvas and
            // adds one to killCount.
            Assert.True(Guard("FightingScript").die);
            Assert.False(Obj("FightingScript/Hips").GetComponent<Rigidbody>().isKinematic);
            Assert.False(Active("FightingScript/Canvas"));
            Assert.Equal(1, Manager.killCount);
            // The player's arrow stays off after this first death. It comes on when TakeDownPolice
            // dies as well, which is the same moment slow motion at timeScale 0.4 begins.
            Assert.False(Active("Player/Arrow"));
            Vector3 lying = Obj("FightingScript").transform.position;
            Move("Player", 290, 0);
            Do("wait 1");
            // The dead guard's NavMeshAgent is disabled, so it stays where it fell while the
            // player walks away.
            Assert.False(Obj("FightingScript").GetComponent<UnityEngine.AI.NavMeshAgent>().enabled);
            Assert.Equal(lying, Obj("FightingScript").transform.position);

            Do("send TakeDownPolice Die");
            Assert.True(Active("Player/Arrow"));
            Assert.Equal(0.4f, Time.timeScale, 3);
            // Six seconds later the dead guard has been destroyed and timeScale is back to 1.
            Do("wait 6");
            Assert.Throws<System.ArgumentException>(() => Obj("FightingScript"));
            Assert.Equal(1, Time.timeScale);

            // The last guard left dies alone: the slow motion still ends once it is gone.
            foreach (FightingScript guard in Object.FindObjectsOfType<FightingScript>())
                if (guard.name != "Police1")
                    guard.Die();
            // Every other guard is killed first and given 6 s. Police1 then dies with no other
            // guard alive, and 15 s later it is gone and time runs at normal speed again.
            Do("wait 6");
            Do("send Police1 Die");
            Do("wait 15");
            Assert.Throws<System.ArgumentException>(() => Obj("Police1"));
            Assert.Equal(1, Time.timeScale);
        }

        [Fact]
        public void P6_AlarmSendsThePoliceWhoSwitchItOffAndWalkBack()
        {
            Play();
            // The alarm plays its audio and stops Police2 on its spline. Within 7 s Police1 is
            // within 1 unit of the alarm and has switched it off. 8 s later it has walked back
            // below x 359.
            Do("send AlarmSystem ToggleAlarm true");
            Assert.True(Obj("AlarmSystem").GetComponent<AudioSource>().isPlaying);
            Assert.True(Obj("Police2").GetComponent<SWS.splineMove>().isStopped);
            Do("wait 7");
            Assert.False(Obj("AlarmSystem").GetComponent<AudioSource>().isPlaying);
            Assert.True(Vector3.Distance(Obj("Police1").transform.position, Obj("AlarmSystem").transform.position) <= 1);
            Do("wait 8");
            Assert.True(Obj("Police1").transform.position.x < 359);
        }

        [Fact]
        public void P7_TakedownKillsTheGuardOrOnlyKnocksItDown()
        {
            Play();
            // The point 400, -3 is inside the first takedown trigger, which shows the tackle
            // button.
            Move("Player", 400, -3);
            Do("wait 0.1");
            Assert.True(Active("btnTackle"));
            // The tackle hides the button image, snaps the player to 400, 0, -1.2 and sets the
            // guard's tackled flag. 5.1 s later the guard is dead, and 3 s after that the trigger
            // has been destroyed.
            Do("send btnTackle TackleAttack");
            Assert.False(Obj("btnTackle").GetComponent<Image>().enabled);
            Assert.Equal(new Vector3(400, 0, -1.2f), Obj("Player").transform.position);
            Assert.True(Obj("TakeDownPolice").GetComponent<Animator>().GetBool("tackled"));
            Do("wait 5.1");
            Assert.True(Guard("TakeDownPolice").die);
            Do("wait 3");
            // This log line is written once the takedown has finished.
            Assert.Contains("kar diya", Output);
            Assert.Throws<System.ArgumentException>(() => Obj("TakeDownTrigger"));
            // Police1 then takes the downed guard as its other target.
            Assert.Equal("TakeDownPolice", Guard("Police1").otherTarget.name);

            // The second trigger at z 17 shows the button again with its image enabled. This
            // takedown leaves TakeDownPolice2 alive, killCount stays at 1, and Police2 takes it as
            // its other target.
            Move("Player", 400, 17);
            Do("wait 0.1");
            Assert.True(Active("btnTackle") && Obj("btnTackle").GetComponent<Image>().enabled);
            Do("send btnTackle TackleAttack");
            Do("wait 5.1");
            Assert.False(Guard("TakeDownPolice2").die);
            Assert.Equal(1, Manager.killCount);
            Assert.Equal("TakeDownPolice2", Guard("Police2").otherTarget.name);
        }

        [Fact]
        public void P8_ArrowPointsAtTheFirstLiveTaskAndHidesWithoutOne()
        {
            Play();
            // With both guards dead, the arrow follows Task1, then Task2 once 230, 0 is reached.
            // At 250, 0 no live task is left and the arrow mesh is hidden.
            Do("send FightingScript Die");
            Do("send TakeDownPolice Die");
            Do("wait 0.1");
            var follow = Obj("Arrow").GetComponent<FollowTarget>();
            Assert.Equal("Task1", follow.Target.name);
            Assert.True(Active("ArrowMesh"));
            Move("Player", 230, 0);
            Do("wait 0.1");
            Assert.Equal("Task2", follow.Target.name);
            Move("Player", 250, 0);
            Do("wait 0.1");
            Assert.False(Active("ArrowMesh"));
        }

        [Fact]
        public void P9_CutsceneFreezesTimeMovesTheCameraThenGivesAllBack()
        {
            Play();
            // The same two moves as in P4 start the cafe cutscene. The UI hides and the player
            // stops at once.
            Move("Player", 230, 0);
            Do("wait 0.1");
            Move("Player", 250, 0);
            Do("wait 0.1");
            Assert.False(Active("gameUIContainer"));
            Assert.True(Controller.stopMove);
            // By 5 s time is frozen at scale 0. The cutscene camera still lerps and reaches its
            // target by 15 s, and the tray prisoner walks.
            Do("wait 5");
            Assert.Equal(0, Time.timeScale);
            Assert.True(Obj("CutSceneCamera").GetComponent<LerpCamera>().enabled);
            Assert.True(Obj("TrayPrisoner").GetComponent<Animator>().GetBool("walk"));
            Do("wait 10");
            Assert.True(Vector3.Distance(Obj("CameraTarget").transform.position, Obj("CutSceneCamera").transform.position) < 0.01f);
            // By 35 s the cutscene is over: time runs, the UI and movement are back, and the
            // cutscene object has been destroyed.
            Do("wait 20");
            Assert.Equal(1, Time.timeScale);
            Assert.True(Active("gameUIContainer"));
            Assert.False(Controller.stopMove);
            Assert.Throws<System.ArgumentException>(() => Obj("DistractCutSceneCafe"));
        }

        [Fact]
        public void P10_ButtonsPauseResumeDismissAndLoad()
        {
            Play();
            // Pausing sets timeScale to 0, shows the pause container and disables the main
            // camera's AudioListener. Resuming restores time and swaps the containers back.
            Do("send GameManager TogglePauseScreen true");
            Assert.Equal(0, Time.timeScale);
            Assert.True(Active("pauseContainer"));
            Assert.False(Obj("Main Camera").GetComponent<AudioListener>().enabled);
            Do("send GameManager TogglePauseScreen false");
            Assert.Equal(1, Time.timeScale);
            Assert.True(Active("gameUIContainer") && !Active("pauseContainer"));
            // OkPressed dismisses the objective container.
            Do("send GameManager OkPressed");
            Assert.False(Active("objectiveContainer"));

            // Restart shows loadingImage, which is gone once the reload has run 0.02 s later.
            // NextLevel then goes to LevelSelect.
            Do("send GameManager Restart");
            Assert.True(Active("loadingImage"));
            Do("wait 0.02");
            Assert.False(Active("loadingImage"));
            Do("send GameManager NextLevel");
            Do("wait 0.02");
            Assert.Equal("LevelSelect", Engine.ActiveSceneName);

            Play();
            // LoadMenu starts the sound manager's music straight away, before the menu scene is
            // active.
            Do("send GameManager LoadMenu");
            Assert.True(Obj("SoundManager").GetComponent<AudioSource>().isPlaying);
            Do("wait 0.02");
            Assert.Equal("MainMenu", Engine.ActiveSceneName);
        }

        [Fact]
        public void GuardChecksCrouchOnlyBetweenRangeAndMaxRange()
        {
            // Crouched at 294, 6 units from the guard at x 300, the player is not attacked and the
            // guard does not move. Standing at 289, 11 units away, the player is not attacked
            // either.
            Play();
            Do("axis Crouch 1");
            Move("Player", 294, 0);
            Do("wait 1");
            Assert.False(Guard("FightingScript").startAttack);
            Assert.Equal(300, Obj("FightingScript").transform.position.x);

            Do("axis Crouch 0");
            Move("Player", 289, 0);
            Do("wait 1");
            Assert.False(Guard("FightingScript").startAttack);

            // Standing at 294 starts the attack within 2 s. Crouching afterwards leaves it running
            // for 0.5 s, but the one-unit move to 293 while crouched makes the guard drop it
            // within 0.1 s.
            Move("Player", 294, 0);
            Do("wait 2");
            Assert.True(Guard("FightingScript").startAttack);
            Do("axis Crouch 1");
            Do("wait 0.5");
            Assert.True(Guard("FightingScript").startAttack);
            Move("Player", 293, 0);
            Do("wait 0.1");
            Assert.False(Guard("FightingScript").startAttack);
            Do("axis Crouch 0");
        }

        [Fact]
        public void ChatEndsAfterItsLastLineAndFreesThePlayer()
        {
            Play();
            // This trigger at z 0 opens a chat that does not complete the level, unlike the one at
            // z 30 in P3. Each Next raises startingConvNum by one, and the seventh press closes
            // the chat and frees the player.
            Move("Player", 210, 0);
            Do("wait 0.1");
            var chat = Obj("conversationPanel").GetComponent<ConversationHandler>();
            for (int i = 1; i <= 6; i++)
            {
                Do("send conversationPanel Next");
                Assert.Equal(i, chat.startingConvNum);
                Assert.True(Active("conversationPanel"));
            }
            Do("wait 3");
            Assert.Equal("Mark: Okay,Thanks.", Obj("textPanel").GetComponent<Text>().text);
            Do("send conversationPanel Next");
            Assert.False(Active("conversationPanel"));
            Assert.True(Active("gameUIContainer"));
            Assert.False(Controller.stopMove || Controller.LockMovement);
            Assert.False(Active("levelCompletePanel"));
        }

        /// <summary>
        /// Only finishing the highest unlocked level adds one: level 2 with 4 unlocked leaves 4,
        /// while level 4 with 4 unlocked makes 5.
        /// </summary>
        [Theory]
        [InlineData(2, 4, 4)]
        [InlineData(4, 4, 5)]
        public void LevelCompleteUnlocksOnlyFromTheHighestUnlockedLevel(int level, int unlocked, int after)
        {
            Do("pref EasyUnlockedLevels " + unlocked);
            Play(level);
            Do("send GameManager LevelComplete");
            Assert.Equal(after, PlayerPrefs.GetInt("EasyUnlockedLevels"));
        }
    }
}
