/*
 * Builds the objects of scene 1's story levels in code and wires them to GameScript, UIController
 * and the player. StoryBase makes what every story scene needs and stores it on GameScript: the UI
 * with its popups and sliding panels, the player and weapons, the cameras, the level markers and
 * the car. StoryObjects runs it first, then finds GameScript and UIController by name and adds
 * each level's groups, most created inactive, plus rows of props for other scripts. The Story
 * helpers build the repeated pieces: offscreen tweens, pickups with trigger boxes, enemies whose
 * death reports to GameScript, nav agents and people.
 */
using Invector;
using Invector.CharacterController;
using PigeonCoopToolkit.Effects.Trails;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;

namespace Example
{
    // The story levels of scene 1. Level N starts at levelPositionN = (-30 - 15 (N - 1), 0, 0); its pickups sit at
    // z 20, its enemies at z 30-50, the props of the other jobs on rows z -30, -60 and -80, all within x -200..-20.
    public static partial class Scenes
    {
        // What GameScript.Start needs in any scene: GameScript, the UI, the player, the cameras, the markers and the car.
        static void StoryBase()
        {
            // StoryObjects finds this object again with GameObject.Find("GameScript"), so its name
            // and active state must be kept.
            GameScript gs = Build.Obj("GameScript").AddComponent<GameScript>();
            Build.Obj("BtnTap", null, typeof(AudioSource));
            Build.Obj("HornSound", null, typeof(AudioSource));

            // StoryObjects looks up UIController by this name to parent the weapon buttons.
            GameObject ui = Build.Ui("UIController", null, typeof(Canvas), typeof(UIController));
            UIController uic = ui.GetComponent<UIController>();
            // InGameUI is the one panel left active here; the popups, pause panel, loading image
            // and car UI below start switched off.
            uic.InGameUI = Build.Ui("InGameUI", ui);
            uic.LevelSuccessPopup = Build.Ui("LevelSuccessPopup", ui, typeof(Image)).Off();
            uic.FailPopup = Build.Ui("FailPopup", ui, typeof(Image)).Off();
            uic.PausePanel = Build.Ui("PausePanel", ui, typeof(Image)).Off();
            GameObject pauseButtons = Build.Ui("PauseButtons", uic.PausePanel);
            // Each pause button gets a disabled position tween and starts at local y -400.
            foreach (string name in new[] { "BtnResume", "BtnRetry", "BtnHome" })
                StorySlide(Build.Ui(name, pauseButtons, typeof(Image), typeof(Button)), -400);
            uic.Loading = Build.Ui("Loading", ui, typeof(Image)).Off();
            uic.carUI = Build.Ui("carUI", ui).Off();
            // ObjectiveImage starts shown and BriefImage hidden; StoryPanel starts both at local y
            // -600.
            uic.ObjectiveImage = StoryPanel("ObjectiveImage", ui);
            uic.BriefImage = StoryPanel("BriefImage", ui).Off();
            uic.BriefImage.AddComponent<ObjectiveIMGScript>();
            uic.Joysticks = new[] { Build.Ui("Joystick1", ui, typeof(Image)), Build.Ui("Joystick2", ui, typeof(Image)) };
            uic.HintImage = Build.Ui("HintImage", ui, typeof(Image));
            // The hint starts at local y 500, above rather than below, and its Text is added after
            // the tween as its only child.
            StorySlide(uic.HintImage, 500);
            Build.Ui("Text", uic.HintImage, typeof(Text));
            uic.blackBG = Build.Ui("blackBG", ui, typeof(Image));
            uic.BtnCarEnter = Build.Ui("BtnCarEnter", ui, typeof(Image), typeof(Button)).Off();
            uic.handImage = Build.Ui("handImage", ui, typeof(Image), typeof(Button)).Off();
            uic.MiniMap = Build.Ui("MiniMap", ui, typeof(Canvas));
            // enemyCount sits under InGameUI, so it shows and hides with it.
            uic.enemyCount = Build.Ui("enemyCount", uic.InGameUI, typeof(Text));

            // The player starts at (-30, 0, 0), the spot of levelPosition1.
            GameObject player = Build.Obj("Player", null, typeof(Animator), typeof(Rigidbody), typeof(BoxCollider),
                typeof(vThirdPersonController), typeof(vTopDownController), typeof(PlayerHealth), typeof(vMeleeManager),
                typeof(Attack_System), typeof(SetTrailOnKicks), typeof(ThrowScript), typeof(ChlPlayerCollider)).Tagged("Player").At(-30, 0, 0);
            // Kinematic, so physics forces do not move the body.
            player.GetComponent<Rigidbody>().isKinematic = true;
            Build.Obj("fidgetDirection", player).transform.localPosition = new Vector3(0, 1, 1);
            // The Arrow gets its ArrowMesh child here; PrisonObjects adds one only when Arrow has
            // no children, so a player made by this method is not given a second.
            Build.Obj("ArrowMesh", Build.Obj("Arrow", player), typeof(MeshRenderer));
            // Box returns the collider, so the 0.4 forward offset goes to the hand's trigger box,
            // not its transform.
            Build.Obj("PlayerHand", player).Tagged("PlayerHand").Box(0.3f, true).center = new Vector3(0, 0, 0.4f);
            Attack_System attack = player.GetComponent<Attack_System>();
            attack.meleeManager = player.GetComponent<vMeleeManager>();
            attack.Used_Weapon = 2;
            // Handlers and weapons are parallel arrays and all start hidden; the sword at index 0
            // has combatID 1 and the axe at index 1 combatID 2.
            attack.WeaponsHandlers = new[] { Build.Obj("WeaponHandler0", player).Off(), Build.Obj("WeaponHandler1", player).Off() };
            attack.WeaponsInHand = new[] { Build.Obj("Sword", player, typeof(vMeleeWeapon), typeof(SphereCollider)).Off(), Build.Obj("Axe", player, typeof(vMeleeWeapon)).Off() };
            attack.WeaponsInHand[0].GetComponent<vMeleeWeapon>().combatID = 1;
            attack.WeaponsInHand[1].GetComponent<vMeleeWeapon>().combatID = 2;
            // Only the sword has a blade collider, a trigger that starts disabled.
            SphereCollider blade = attack.WeaponsInHand[0].GetComponent<SphereCollider>();
            blade.isTrigger = true;
            blade.enabled = false;
            attack.Attack_Image = Build.Ui("BtnAttack", uic.InGameUI, typeof(Image), typeof(Button)).GetComponent<Image>();
            // The sprites are created empty with only a name set.
            attack.Punch_Sprite = new Sprite { name = "Punch" };
            attack.Sword_Sprite = new Sprite { name = "Sword" };
            SetTrailOnKicks trails = player.GetComponent<SetTrailOnKicks>();
            trails.comboKickRay = Build.Obj("comboKickRay", player, typeof(SmokeTrail));
            trails.punchTrail = Build.Obj("punchTrail", player, typeof(SmokeTrail));
            trails.SpKickRay = Build.Obj("SpKickRay", player, typeof(SmokeTrail));
            trails.SwordRay = Build.Obj("SwordRay", player, typeof(SmokeTrail), typeof(Trail));
            // swordPlayer is the same object as WeaponsInHand[0].
            trails.swordPlayer = attack.WeaponsInHand[0];

            // Main Camera starts 5 above and 10 behind the player's start, and SmoothFollow gets
            // the player as its target.
            GameObject cam = Build.Obj("Main Camera", null, typeof(Camera), typeof(AudioListener), typeof(SmoothFollow),
                typeof(CameraCollision), typeof(CameraShake)).Tagged("MainCamera").At(-30, 5, -10);
            cam.GetComponent<CameraShake>().shakeDuration = 0.5f;
            cam.GetComponent<SmoothFollow>().target = player.transform;
            CameraCollision collision = cam.GetComponent<CameraCollision>();
            collision.changedHeight = 2;
            collision.changedDistance = 3;
            collision.changedAngle = 10;
            // The corners of the minimap viewport, fixed in front of the main camera.
            Build.Obj("topLeft", cam).transform.localPosition = new Vector3(-2, 1, 5);
            // With topLeft at (-2, 1, 5), the two corners span a 4 by 2 rectangle five units ahead
            // of the camera; StoryObjects finds them by name for UIViewport.
            Build.Obj("bottomRight", cam).transform.localPosition = new Vector3(2, -1, 5);

            // levelPositionN sits at x = -30 - 15 (N - 1): level 3 at -60 and level 10 at -165,
            // matching the x of each level's items and enemies below.
            for (int n = 1; n <= 10; n++)
                Build.Obj("levelPosition" + n).At(-30 - 15 * (n - 1), 0, 0);
            // Only levels 4-6 get a boss position, 12 units along z from their level position;
            // level 4's is (-75, 0, 12).
            for (int n = 4; n <= 6; n++)
                Build.Obj("levelPosition" + n + "BossPosition").At(-30 - 15 * (n - 1), 0, 12);

            // Steeve: the player meets him on levels 1, 2 and 4-6; walking into "PlayerCollider" opens the briefing.
            GameObject boss = Build.Obj("level1Boss", null, typeof(Animator), typeof(bl_MiniMapItem)).At(-30, 0, 12).Off();
            // The trigger child is tagged SpPower and its renderer is off, so the 3-unit box is
            // present but not drawn.
            GameObject bossCollider = Build.Obj("PlayerCollider", boss, typeof(MeshRenderer), typeof(ItemCollected)).Tagged("SpPower");
            bossCollider.Box(3, true);
            bossCollider.GetComponent<MeshRenderer>().enabled = false;

            // sampleCube is a template under the inactive Prefabs root, so it never acts in the
            // scene itself; GameScript gets it as sampleCube.
            GameObject prefabs = Build.Prefabs();
            GameObject cube = Build.Obj("sampleCube", prefabs, typeof(FidgetHitObject));
            cube.Box(1, false);
            cube.GetComponent<FidgetHitObject>().damage = new Damage { damageValue = 100 };

            // The car starts kinematic at (-100, 0, -30); CarCam below sits 3 above and 6 behind
            // it.
            GameObject car = Build.Obj("PlayerCar", null, typeof(Rigidbody), typeof(ChkCarDistance)).Tagged("Vehicle").At(-100, 0, -30);
            car.Box(2, false);
            car.GetComponent<Rigidbody>().isKinematic = true;
            GameObject carAudios = Build.Obj("CarAudios", car);
            Build.Obj("EngineAudio", carAudios, typeof(AudioSource)).Off();
            Build.Obj("TyreAudio", carAudios, typeof(AudioSource)).Off();

            gs.mainCamera = cam;
            gs.BtnImages = new[] { new Sprite { name = "BtnNext" }, new Sprite { name = "BtnDone" } };
            gs.Player = player;
            gs.level1Boss = boss;
            // level4Enemies is created empty here, so RoadLevel gets it too; StoryObjects fills it
            // with two enemies.
            gs.level4Enemies = Build.Obj("level4Enemies").Off();
            gs.sampleCube = cube;
            gs.throwPower = 20;
            // CarCam shares the MainCamera tag but starts inactive, so Main Camera is the only
            // active one at first.
            gs.CarCam = Build.Obj("CarCam", null, typeof(Camera)).Tagged("MainCamera").At(-100, 3, -36).Off();
            gs.PlayerCar = car;
            gs.CarAudios = carAudios;
        }

        static void StoryObjects()
        {
            // StoryBase must run first: the lookups below and the GameScript fields filled later
            // depend on its objects.
            StoryBase();
            // GameObject.Find skips inactive objects, which works here because StoryBase leaves
            // GameScript and UIController active.
            GameScript gs = GameObject.Find("GameScript").GetComponent<GameScript>();
            GameObject ui = GameObject.Find("UIController");

            GameObject buttons = Build.Ui("GameButtonsSc", ui, typeof(GameBtnsScript));
            GameBtnsScript gameButtons = buttons.GetComponent<GameBtnsScript>();
            gameButtons.weaponbtn = new GameObject[3];
            // The assignment inside the call stores each button before StorySlide moves it:
            // WeaponBtn1 to local y 100, WeaponBtn2 to 200, WeaponBtn3 to 300.
            for (int i = 0; i < 3; i++)
                StorySlide(gameButtons.weaponbtn[i] = Build.Ui("WeaponBtn" + (i + 1), buttons, typeof(Image), typeof(Button)), 100 * (i + 1));
            gameButtons.toggleBtn = Build.Ui("BtnToggleWeapons", buttons, typeof(Image), typeof(Button));
            TweenScale pulse = gameButtons.toggleBtn.Tween<TweenScale>();
            pulse.to = new Vector3(1.2f, 1.2f, 1.2f);

            // Level 1: Mark walks Level1Path (the level fails when he gets away); catching him opens his lines. Then the street fight.
            gs.Level1Assets = Build.Obj("Level1Assets").Off();
            GameObject level1Path = Build.Obj("Level1Path");
            // The level 1 agent is inside the hidden Level1Assets, tagged SpPower, with
            // ItemCollected and a 2-unit trigger box.
            GameObject mark = StoryAgent("NavAgentMoveLevel1", gs.Level1Assets, -35, -10, level1Path).Tagged("SpPower");
            mark.AddComponent<ItemCollected>();
            mark.Box(2, true);
            // Level1Path holds Waypoint and finalGObject as children, in that order;
            // finalGObjectRunDest stays at the top level, outside the path.
            Build.Obj("Waypoint", level1Path).At(-35, 0, -16);
            Build.Obj("finalGObject", level1Path).At(-41, 0, -16);
            Build.Obj("finalGObjectRunDest").At(-50, 0, -16);
            // StoryEnemies spaces enemies 3 units apart along x: L1Enemy1 at (-30, 1, 30),
            // L1Enemy2 at (-27, 1, 30).
            gs.Level1Enemies = StoryEnemies("Level1Enemies", "L1Enemy", -30, 30, 2, gs);

            // Level 2: the street group (counted in level2Assets) and the sword.
            gs.level2Assets = StoryEnemies("level2Assets", "L2Enemy", -45, 30, 2, gs);
            // The sword has no parent, so StoryItem gives it a minimap item; Off then hides the
            // whole pickup.
            gs.level2Sword = StoryItem("level2Sword", null, "Weapon", -45, 20).Off();

            // Level 3: the fidget key and the practice dummies.
            gs.level3Assets = Build.Obj("level3Assets").Off();
            // Items with a parent get no minimap item from StoryItem.
            StoryItem("FidgetObject", gs.level3Assets, "fidget", -60, 20);
            gs.level3Enemies = StoryEnemies("level3Enemies", "L3Dummy", -60, 30, 2, gs);

            // Level 4: the special power on the map, then the gift (hand button); its enemies.
            gs.level4Assets = Build.Obj("level4Assets").Off();
            StoryItem("SpPowerItem", gs.level4Assets, "SpPower", -75, 20);
            StoryItem("WeaponCollectedItem", gs.level4Assets, "weaponCollected", -70, 20).Off();
            // Both level 4 items have a parent, so StoryItem gave them no minimap item; this loop
            // adds one to each child and runs after both exist.
            foreach (Transform child in gs.level4Assets.transform)
                child.gameObject.AddComponent<bl_MiniMapItem>();
            // The enemies go into the group made by StoryBase, at x -75 and -72.
            for (int i = 0; i < 2; i++)
                StoryEnemy("L4Enemy" + (i + 1), gs.level4Enemies, -75 + 3 * i, 30, gs);

            // Level 5: the hostage neighborhood and its captors.
            gs.level5Assets = Build.Obj("level5Assets").Off();
            StoryPerson("Hostage", gs.level5Assets, -90, 20, typeof(PublicHitScript));
            gs.level5Enemies = StoryEnemies("level5Enemies", "L5Enemy", -90, 30, 2, gs);

            // Level 6: Peter's gangster behind the door; a fidget on the door opens it and he walks out.
            gs.level6Assets = Build.Obj("level6Assets").Off();
            // The gangster at z 34 stands behind the door at z 30, with GangsterDest at z 24 in
            // front of it; GangsterDest is top level, so it stays active while level6Assets is
            // hidden.
            GameObject gangster = Build.Obj("MoveGangster", gs.level6Assets, typeof(Animator), typeof(MoveGangster)).At(-100, 0, 34);
            gangster.GetComponent<MoveGangster>().Nexttarget = Build.Obj("GangsterDest").At(-100, 0, 24);
            GameObject door = Build.Obj("doorLEvel6", gs.level6Assets, typeof(Animator)).At(-100, 1, 30).Off();
            door.Box(2, false);
            door.GetComponent<Animator>().enabled = false;
            // Peter, met after Steeve sends the player to him.
            StoryItem("Peter", gs.level6Assets, "SpPower", -110, 24);

            // Levels 7-10: the city fights, the sneaking guards, the snitch and the gang boss.
            gs.level7Enemies = StoryEnemies("level7Enemies", "L7Enemy", -120, 30, 4, gs);
            // The second level 7 group stands 6 units further along z; its names come out as
            // L7Enemy2_1 and L7Enemy2_2.
            gs.level7Enemy2 = StoryEnemies("level7Enemy2", "L7Enemy2_", -120, 36, 2, gs);
            gs.level8Enemies = Build.Obj("level8Enemies").Off();
            for (int i = 0; i < 2; i++)
            {
                GameObject guard = StoryEnemy("Guard" + (i + 1), gs.level8Enemies, -135 + 8 * i, 50, gs);
                // Guards at x -135 and -127 start with their AI controller disabled; each
                // ChkPlayerSneaking child sits at the guard's own position with a 6-unit trigger
                // box.
                guard.GetComponent<v_AIController>().enabled = false;
                Build.Obj("ChkPlayerSneaking", guard, typeof(ChkPlayerSneaking)).At(-135 + 8 * i, 0, 50).Box(6, true);
            }
            gs.level9Enemies = StoryEnemies("level9Enemies", "L9Enemy", -150, 30, 2, gs);
            gs.level9Assets = Build.Obj("level9Assets").Off();
            GameObject snitch = Build.Obj("Snitch", gs.level9Assets, typeof(bl_MiniMapItem)).At(-150, 0, 20);
            // The dialogue trigger is a child of the Snitch, so it moves and hides with it.
            Build.Obj("SnitchDialogueScrpt", snitch, typeof(MeshRenderer), typeof(SnitchDialogueScrpt)).Box(2, true);
            gs.level10Enemies = StoryEnemies("level10Enemies", "L10Enemy", -165, 30, 2, gs);
            gs.level10Assets = Build.Obj("level10Assets").Off();
            // The gang boss runs at the player; a fidget kills him at once ("Painting" is the tag that completes a level).
            GameObject gangBoss = StoryAgent("NavAgentMoveBoss", gs.level10Assets, -165, 12, gs.Player).Tagged("Painting");
            // The boss follows the player object and halts 2 units short; his box, 1 by 2 by 1 and
            // raised 1 unit, is solid rather than a trigger.
            gangBoss.GetComponent<NavMeshAgent>().stoppingDistance = 2;
            BoxCollider bossBox = gangBoss.AddComponent<BoxCollider>();
            bossBox.center = new Vector3(0, 1, 0);
            bossBox.size = new Vector3(1, 2, 1);

            // Row z -30: the people, the fail and finish triggers and the walkers.
            GameObject person = StoryPerson("ChkPlayerDistance", null, -40, -30, typeof(NavMeshAgent), typeof(AICharacterControl), typeof(ChkPlayerDistance));
            // DialoguePosition's renderer is switched off, so it marks a spot without being drawn.
            Build.Obj("DialoguePosition", person, typeof(MeshRenderer)).GetComponent<MeshRenderer>().enabled = false;
            StoryPerson("PublicHitScript", null, -50, -30, typeof(PublicHitScript));
            Build.Obj("waterLayer").Tagged("waterLayer").At(-60, 0, -30).Box(4, true);
            Build.Obj("PlaneReachedChk", null, typeof(PlaneReachedChk)).At(-70, 0, -30).Box(4, true);
            Build.Obj("OpenDoorScript", null, typeof(OpenDoorScript)).At(-80, 0, -30).Box(2, true);
            Build.Obj("EnableTimerObject", null, typeof(EnableTimerObject)).At(-90, 0, -30);
            // CivilPath takes its parent's position, (-120, 0, -30); its points are set in world
            // space and make an L from there to (-130, 0, -30) and on to (-130, 0, -40).
            GameObject paths = Build.Obj("CiviliansPAthPArent").At(-120, 0, -30);
            gs.CiviliansPAthPArent = paths;
            GameObject civilPath = Build.Obj("CivilPath", paths);
            Build.Obj("Point1", civilPath).At(-120, 0, -30);
            Build.Obj("Point2", civilPath).At(-130, 0, -30);
            Build.Obj("Point3", civilPath).At(-130, 0, -40);
            StoryAgent("NavAgentMoveCivil", null, -125, -35, civilPath);
            // AssignCivilPath gets the same CivilPath object that NavAgentMoveCivil follows.
            GameObject civil = Build.Obj("AssignCivilPath", null, typeof(Animator), typeof(NavMeshAgent), typeof(AICharacterControl), typeof(AssignCivilPath)).At(-128, 0, -38);
            civil.GetComponent<AssignCivilPath>().TargetToFollowParent = civilPath;
            // Each of these agents follows a tagged object made inline: Stick, Usable and
            // managerDest1.
            StoryAgent("NavAgentMoveStick", null, -145, -30, Build.Obj("Stick").Tagged("Stick").At(-150, 0, -30));
            StoryAgent("NavAgentMoveUsable", null, -155, -30, Build.Obj("Usable").Tagged("Usable").At(-160, 0, -34));
            StoryAgent("NavAgentMoveManager", null, -165, -30, Build.Obj("managerDest1").Tagged("ManagerFollowTAG").At(-170, 0, -30));
            // managerDest2 shares the ManagerFollowTAG tag, but no agent is given it directly.
            Build.Obj("managerDest2").Tagged("ManagerFollowTAG").At(-175, 0, -35);
            StoryAgent("NavAgentMove", null, -185, -30, null);

            // Row z -60: crowd, generated gangsters, the camera's wall, the minimap camera; the ground under all.
            Build.Obj("SetCheeringState", null, typeof(Animator), typeof(SetCheeringState)).At(-40, 0, -60);
            // Two objects share the name SetCheeringState; Host.Find returns the first active one
            // in Engine.AllObjects.
            Build.Obj("SetCheeringState", null, typeof(Animator), typeof(SetCheeringState)).At(-42, 0, -60);
            // Build.Prefabs finds the existing top-level Prefabs root, so this template joins
            // sampleCube there instead of starting a second root.
            GameObject template = Build.Obj("ChangeAnimationState", Build.Prefabs(), typeof(Animator), typeof(NavMeshAgent), typeof(ChangeAnimationState));
            GenerateObjects generate = Build.Obj("GenerateObjects", null, typeof(GenerateObjects)).At(-50, 0, -60).GetComponent<GenerateObjects>();
            generate.ObjectToGenerate = template;
            // The spawn points sit 4 units along -z from the generator, at x -50 and -54.
            generate.spawnPoints = new[] { Build.Obj("SpawnPoint1", generate.gameObject).At(-50, 0, -64).transform, Build.Obj("SpawnPoint2", generate.gameObject).At(-54, 0, -64).transform };
            generate.triggers = new[] { "Sitting" };
            // Parents and change points get empty arrays rather than null.
            generate.parentObject = new Transform[0];
            generate.changePoints = new Transform[0];
            Build.Obj("wall").Tagged("wall").At(-100, 2, -60.5f).Box(2, false);
            Build.Obj("UIViewport", null, typeof(UIViewport)).At(-120, 30, -60);
            // UIViewport and both corners are found by name; all three are active, which
            // GameObject.Find requires.
            UIViewport viewport = GameObject.Find("UIViewport").GetComponent<UIViewport>();
            viewport.topLeft = GameObject.Find("topLeft").transform;
            viewport.bottomRight = GameObject.Find("bottomRight").transform;
            // Centered at (-110, -6, 0), the 180 by 2 by 240 box spans x -200 to -20 and z -120 to
            // 120, with its top at y -5.
            Build.Obj("Ground").At(-110, -6, 0).AddComponent<BoxCollider>().size = new Vector3(180, 2, 240);

            // Row z -80: effects.
            GameObject parent = Build.Obj("CFX_AutodestructWhenNoChildren", null, typeof(CFX_AutodestructWhenNoChildren)).At(-40, 0, -80);
            Build.Obj("CFX_AutoDestructShuriken", parent, typeof(CFX_AutoDestructShuriken));
            Build.Obj("CFX_AutoRotate", null, typeof(CFX_AutoRotate)).At(-50, 0, -80).GetComponent<CFX_AutoRotate>().rotation = new Vector3(0, 90, 0);
            Build.Obj("CFX_Demo_RandomDir", null, typeof(CFX_Demo_RandomDir)).At(-60, 0, -80);
            Build.Obj("CFX_Demo_RandomDirectionTranslate", null, typeof(CFX_Demo_RandomDirectionTranslate)).At(-70, 0, -80);
            GameObject rotating = Build.Obj("CFX_Demo_RotateCamera", null, typeof(CFX_Demo_RotateCamera)).At(-80, 5, -80);
            // The rotating camera, 5 up at z -80, gets a center at ground level 10 units further
            // along -z.
            rotating.GetComponent<CFX_Demo_RotateCamera>().rotationCenter = Build.Obj("rotationCenter").At(-80, 0, -90).transform;
            GameObject fix = Build.Obj("CFX_ShurikenThreadFix", null, typeof(ParticleSystem), typeof(CFX_ShurikenThreadFix)).At(-90, 0, -80);
            // Sparks is a second particle system under the thread-fix object.
            Build.Obj("Sparks", fix, typeof(ParticleSystem));
            GameObject uv = Build.Obj("vAnimateUV", null, typeof(MeshRenderer), typeof(vAnimateUV)).At(-100, 0, -80);
            // vAnimateUV is given the renderer on its own object, with a speed of 0.5 along x
            // only.
            uv.GetComponent<vAnimateUV>()._renderer = uv.GetComponent<MeshRenderer>();
            uv.GetComponent<vAnimateUV>().speed = new Vector2(0.5f, 0);
        }

        // A panel that slides in from below: child 0 the typed Text, child 1 the OK button.
        static GameObject StoryPanel(string name, GameObject parent)
        {
            GameObject panel = Build.Ui(name, parent, typeof(Image));
            StorySlide(panel, -600);
            // StorySlide adds only a component, so Text and BtnOk become children 0 and 1 in
            // creation order.
            Build.Ui("Text", panel, typeof(Text));
            Build.Ui("BtnOk", panel, typeof(Image), typeof(Button));
            return panel;
        }

        // A tween that brings the object from y offscreenY to its place.
        static GameObject StorySlide(GameObject go, float offscreenY)
        {
            TweenPosition tween = go.Tween<TweenPosition>();
            // localPosition is also set to from, so the object starts offscreen even though the
            // tween itself stays disabled.
            tween.from = new Vector3(0, offscreenY, 0);
            go.transform.localPosition = tween.from;
            return go;
        }

        static GameObject StoryItem(string name, GameObject parent, string tag, float x, float z)
        {
            GameObject item = Build.Obj(name, parent, typeof(ItemCollected)).Tagged(tag).At(x, 0, z);
            item.Box(2, true);
            // Only items without a parent get a minimap item.
            if (parent == null)
                item.AddComponent<bl_MiniMapItem>();
            return item;
        }

        static GameObject StoryEnemies(string group, string prefix, float x, float z, int count, GameScript gs)
        {
            // The group starts inactive; member i stands at x + 3i, and a count of 0 gives an
            // empty group.
            GameObject parent = Build.Obj(group).Off();
            for (int i = 0; i < count; i++)
                StoryEnemy(prefix + (i + 1), parent, x + 3 * i, z, gs);
            return parent;
        }

        // An enemy as the scene wires it: its death calls GameScript.ChkEnemiesDeathCount.
        static GameObject StoryEnemy(string name, GameObject parent, float x, float z, GameScript gs)
        {
            GameObject enemy = Build.Obj(name, parent, typeof(Animator), typeof(v_AIController)).Tagged("Enemy").At(x, 1, z);
            // The 1 by 2 by 1 box is centered on the enemy, which is placed at y 1, so it spans y
            // 0 to 2.
            enemy.AddComponent<BoxCollider>().size = new Vector3(1, 2, 1);
            // Each enemy adds its own listener, so every death calls ChkEnemiesDeathCount once.
            enemy.GetComponent<v_AIController>().onDead.AddListener(gs.ChkEnemiesDeathCount);
            return enemy;
        }

        static GameObject StoryAgent(string name, GameObject parent, float x, float z, GameObject follow)
        {
            GameObject agent = Build.Obj(name, parent, typeof(Animator), typeof(NavMeshAgent), typeof(NavAgentMove)).At(x, 0, z);
            // follow may be null, as it is for NavAgentMove in StoryObjects.
            agent.GetComponent<NavAgentMove>().FollowObject = follow;
            return agent;
        }

        // A person standing in a trigger box (PublicHitScript for civilians).
        static GameObject StoryPerson(string name, GameObject parent, float x, float z, params System.Type[] scripts)
        {
            GameObject person = Build.Obj(name, parent, typeof(Animator)).At(x, 0, z);
            // Scripts are added in the order given, before the 2-unit trigger box.
            foreach (System.Type script in scripts)
                person.AddComponent(script);
            person.Box(2, true);
            return person;
        }
    }
}
