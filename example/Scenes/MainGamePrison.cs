/*
 * Builds the prison part of MainGame in code and wires it to the given gameManager, adding
 * ScriptManager and ButtonControls to it. PrisonObjects makes the UI first, then the two
 * conversations, then the task chain from its end backward so each Task can be handed the
 * already-built next one. After that come the guards, the alarm, the takedown triggers, the
 * generated-guard template and finally the player's Arrow. Every guard built by Guard shares one
 * player, gameManager, blood effect and finalTask. An active object named Player with a child
 * named Arrow must exist before it runs.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

namespace Example
{
    public static partial class Scenes
    {
        // The prison level, east of the story and car objects (x >= 200): a chat, the task chain with the
        // distraction cutscene, guards to fight or take down, the alarm and its police, generated guards and the
        // final task that the last kill opens.
        static void PrisonObjects(GameObject gameManager)
        {
            // GameObject.Find returns only active objects, so Player must be active here or the
            // later player.transform reads fail.
            GameObject player = GameObject.Find("Player");
            GameObject prefabs = Build.Prefabs();
            // BloodEffect sits under the Prefabs root, which is inactive when Build.Prefabs makes
            // it, and is only passed to each guard as bloodObj.
            GameObject blood = Build.Obj("BloodEffect", prefabs, typeof(ParticleSystem));

            // UI: the game UI with the tackle button, the chat panel and the level's panels.
            GameObject gameUI = Build.Ui("gameUIContainer");
            // One tackle button, hidden at first, holds TakeDownAttack and is shared by both
            // takedown triggers.
            GameObject btnTackle = Build.Ui("btnTackle", gameUI, typeof(Image), typeof(TakeDownAttack)).Off();
            GameObject chatPanel = Build.Ui("conversationPanel", null, typeof(ConversationHandler), typeof(AnimateText)).Off();
            chatPanel.GetComponent<ConversationHandler>().textPanel = Build.Ui("textPanel", chatPanel, typeof(Text)).GetComponent<Text>();

            var manager = gameManager.AddComponent<ScriptManager>();
            manager.gameUIContainer = gameUI;
            manager.levelCompletePanel = Build.Ui("levelCompletePanel").Off();
            manager.player = player;
            manager.totalKillCount = 2;
            var buttons = gameManager.AddComponent<ButtonControls>();
            buttons.gameUIContainer = gameUI;
            buttons.pauseContainer = Build.Ui("pauseContainer").Off();
            buttons.loadingImage = Build.Ui("loadingImage", null, typeof(Image)).Off();
            buttons.objectiveContainer = Build.Ui("objectiveContainer");
            // LoadMenu plays the menu's kept SoundManager; a game started straight in MainGame gets a plain one.
            if (!GameObject.Find("SoundManager"))
                Build.Obj("SoundManager", null, typeof(AudioSource));

            // Two chats: lines 0-6 free the player, lines 7-13 complete the level.
            for (int i = 0; i < 2; i++)
            {
                // The chats stand at (210, 0, 0) and (210, 0, 30), each with a 2-unit trigger;
                // startingConvNum is 7i and endingConvNum 7i + 6.
                var chat = Build.Obj(i == 0 ? "Conversation" : "Conversation2", null, typeof(Conversation)).At(210, 0, 30 * i).GetComponent<Conversation>();
                chat.gameObject.Box(2, true);
                chat.GameUI = gameUI;
                chat.conversationPanel = chatPanel;
                chat.GM = gameManager;
                chat.startingConvNum = 7 * i;
                chat.endingConvNum = 7 * i + 6;
                chat.canComplete = i == 1;
            }

            // The task chain: Task1 opens Task2, whose next task is the cutscene; the last kill opens FinalTask.
            GameObject finalTask = Task("FinalTask", 230, 60, null, gameManager).Off();
            // FinalTask is built first and inactive because every guard below is handed it as
            // objectToOpen.
            finalTask.GetComponent<DestinationReached>().isFinalTask = true;
            GameObject cutScene = Build.Obj("DistractCutSceneCafe", null, typeof(DistractCutSceneCafe)).At(260, 0, 0).Off();
            // Task2 points at the still-inactive cutscene and starts inactive itself; Task1, built
            // last, is the only task active at start.
            GameObject task2 = Task("Task2", 250, 0, cutScene, gameManager).Off();
            GameObject task1 = Task("Task1", 230, 0, task2, gameManager);
            // Only Task1 and Task2 go into destinations; FinalTask is left out.
            manager.destinations.Add(task1.transform);
            manager.destinations.Add(task2.transform);
            // DestinationLight marks Task1's spot and is found again by name for the arrow, so it
            // must stay active.
            Build.Obj("DestinationLight").At(230, 0, 0);

            var distract = cutScene.GetComponent<DistractCutSceneCafe>();
            distract.mgr = manager;
            distract.trayPrisoner = Build.Obj("TrayPrisoner", null, typeof(Animator)).At(265, 0, 5).transform;
            // The camera is a child of the inactive cutscene, so it stays out of play with it.
            // Local (0, 3, -10) puts it at (260, 3, -10), and its LerpCamera starts disabled.
            GameObject cam = Build.Obj("CutSceneCamera", cutScene, typeof(Camera), typeof(LerpCamera));
            cam.transform.localPosition = new Vector3(0, 3, -10);
            cam.GetComponent<LerpCamera>().enabled = false;
            cam.GetComponent<LerpCamera>().target = Build.Obj("CameraTarget", cutScene).At(265, 2, 0).transform;
            distract.cam = cam.transform;

            // Guards: one fighter, the alarm's police (one patrolling), two takedown targets.
            Guard("FightingScript", null, 300, 0, player, gameManager, blood, finalTask);
            GameObject police1 = Guard("Police1", null, 340, 0, player, gameManager, blood, finalTask).Tagged("Police");
            GameObject police2 = Guard("Police2", null, 340, 10, player, gameManager, blood, finalTask, typeof(SWS.splineMove)).Tagged("Police");
            // Only Police2 gets splineMove and canPatrol; both police are tagged after Guard
            // returns.
            police2.GetComponent<FightingScript>().canPatrol = true;
            var alarm = Build.Obj("AlarmSystem", null, typeof(AudioSource), typeof(AlarmSystem)).At(360, 0, 10).GetComponent<AlarmSystem>();
            alarm.gameObject.Box(2, true);
            // The alarm and the tackle button below are given the same two police objects.
            alarm.police = new[] { police1, police2 };

            var tackle = btnTackle.GetComponent<TakeDownAttack>();
            tackle.objectsToGather = new[] { police1, police2 };
            for (int i = 0; i < 2; i++)
            {
                string n = i == 0 ? "" : "2";
                // Names take the suffix "" then "2", giving TakeDownPolice and TakeDownPolice2,
                // each with a matching trigger; crouch checks are turned off for both.
                GameObject target = Guard("TakeDownPolice" + n, null, 400, 20 * i, player, gameManager, blood, finalTask);
                target.GetComponent<FightingScript>().canCheckCrouch = false;
                var trigger = Build.Obj("TakeDownTrigger" + n, null, typeof(TakeDownTrigger)).At(400, 0, 20 * i - 2).GetComponent<TakeDownTrigger>();
                trigger.gameObject.Box(2, true);
                trigger.btnTackle = btnTackle;
                trigger.player = player.transform;
                trigger.police = target.transform;
                // At sets world positions after parenting: for i = 1 the guard is at z 20, the
                // trigger at 18 and NearPos at 18.8, between them.
                trigger.nearPos = Build.Obj("NearPos", trigger.gameObject).At(400, 0, 20 * i - 1.2f).transform;
                trigger.canDieObject = i == 0;
            }

            // Generated guards: a template under Prefabs, one copy a spawn point, each given the "sit" trigger.
            var generate = Build.Obj("GenerateObjects2", null, typeof(GenerateObjects)).At(320, 0, 80).GetComponent<GenerateObjects>();
            // SpawnPoint1 gets no At, so with Build.Obj's zero local position it sits on the
            // generator at (320, 0, 80); SpawnPoint2 is 2 units along x.
            generate.spawnPoints = new[] { Build.Obj("SpawnPoint1", generate.gameObject).transform, Build.Obj("SpawnPoint2", generate.gameObject).At(322, 0, 80).transform };
            // The template guard is built at the origin under the inactive Prefabs root, with
            // ChangeAnimationState added as an extra component.
            generate.ObjectToGenerate = Guard("GeneratedGuard", prefabs, 0, 0, player, gameManager, blood, finalTask, typeof(ChangeAnimationState));
            generate.ObjectToGenerate.GetComponent<FightingScript>().canCheckCrouch = false;
            generate.finalPoint = finalTask;
            generate.triggers = new[] { "sit" };

            // The guidance arrow on the player, shown after the last kill; its first child is the arrow drawn.
            GameObject arrow = player.transform.Find("Arrow").gameObject.Off();
            var follow = arrow.AddComponent<FollowTarget>();
            follow.GameManager = gameManager;
            // GameObject.Find skips inactive objects; DestinationLight was created active above.
            follow.destinationLight = GameObject.Find("DestinationLight");
            // StoryBase already gives Arrow an ArrowMesh child, so a mesh is added only when the
            // Arrow has none.
            if (arrow.transform.childCount == 0)
                Build.Obj("ArrowMesh", arrow, typeof(MeshRenderer));
        }

        static GameObject Task(string name, float x, float z, GameObject next, GameObject gameManager)
        {
            GameObject task = Build.Obj(name, null, typeof(DestinationReached)).At(x, 0, z);
            task.Box(2, true);
            task.GetComponent<DestinationReached>().nextTask = next;
            task.GetComponent<DestinationReached>().Gm = gameManager;
            return task;
        }

        // A guard: body box, hit sphere, two ragdoll bones, a health bar under its canvas; 4 hand hits kill it.
        static GameObject Guard(string name, GameObject parent, float x, float z, GameObject player, GameObject gameManager, GameObject blood, GameObject finalTask, params System.Type[] extra)
        {
            // Extra components are added after FightingScript: the generated guard's
            // ChangeAnimationState or Police2's splineMove.
            GameObject guard = Build.Obj(name, parent, typeof(Animator), typeof(NavMeshAgent), typeof(AudioSource), typeof(FightingScript)).At(x, 0, z);
            foreach (System.Type type in extra)
                guard.AddComponent(type);
            // The body box is made at size 1, then resized to 0.6 by 1.8 by 0.6 and raised 0.9, so
            // it runs from the feet at y 0 up to 1.8.
            BoxCollider body = guard.Box(1, false);
            body.center = new Vector3(0, 0.9f, 0);
            body.size = new Vector3(0.6f, 1.8f, 0.6f);
            SphereCollider hitZone = guard.AddComponent<SphereCollider>();
            hitZone.center = new Vector3(0, 1, 0);
            hitZone.isTrigger = true;
            foreach (string bone in new[] { "Hips", "Head" })
            {
                GameObject b = Build.Obj(bone, guard, typeof(Rigidbody));
                // Hips sits at local y 1 and Head at 1.7, each with its own Rigidbody and a 0.3
                // box.
                b.transform.localPosition = new Vector3(0, bone == "Hips" ? 1 : 1.7f, 0);
                b.Box(0.3f, false);
            }
            GameObject bar = Build.Obj("HealthBar", Build.Obj("Canvas", guard, typeof(Canvas)), typeof(Image));
            bar.transform.localScale = new Vector3(1, 1, 1.5f);
            var fight = guard.GetComponent<FightingScript>();
            fight.hitSounds = new[] { new AudioClip { name = "Hit" } };
            fight.player = player.transform;
            fight.gameManager = gameManager;
            fight.healthBar = bar;
            fight.bloodObj = blood;
            fight.objectToOpen = finalTask;
            // 25 damage per hit, so the four hits in the comment above add up to 100.
            fight.damage = 25;
            // Crouch checks start on; the takedown targets and the generated guard switch them off
            // after Guard returns.
            fight.canCheckCrouch = true;
            return guard;
        }
    }
}
