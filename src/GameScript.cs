/*
 * Runs one level's scripted flow. Start reads the level number from PlayerPrefs, loads that
 * level's dialogue lines, freezes the active NavMesh agents, places the player and fades in from
 * black. writeText types each line into a sliding panel and unlocks its OK button when done. Each
 * BtnOkClicked call advances that level's own index, and set indices close the panel, resume play
 * and switch on enemies, pickups or level success. Enemy deaths from ChkEnemiesDeathCount are
 * checked two seconds later against enemy-container child counts to reopen the panel or show
 * hints, and an async scene load waits for EnableBlackBG's fade before it activates.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.UI;
using Invector.CharacterController;
using Invector;

public class GameScript : MonoBehaviour
{

	/// <summary>
	/// Found by name "UIController" in Start. Every UI call in this class goes through it, so the
	/// scene needs an object with exactly that name carrying a UIController.
	/// </summary>
	UIController uicontroller;
	/// <summary>
	/// Level in use, read from PlayerPrefs "LevelNumber" in Start with 1 as the default. Values 1
	/// to 10 select a dialogue list and a dialogue handler; any other value leaves the level
	/// without dialogue.
	/// </summary>
	public int levelNumber;
	public GameObject mainCamera;
	/// <summary>
	/// Sprites for the dialogue panel's OK button. Index 0 is shown on ordinary lines and index 1
	/// on the line just before the panel closes, so at least two entries are needed.
	/// </summary>
	public Sprite[] BtnImages;
	/// <summary>
	/// Dialogue panel in use: UIController.BriefImage while isStartObj holds, then
	/// UIController.ObjectiveImage after the first close. Every dialogue step reaches its parts by
	/// index, so child 0 must carry a Text and child 1 a Button with an Image.
	/// </summary>
	[HideInInspector]
	public GameObject ObjectiveTextImage;
	/// <summary>
	/// Level 1 dialogue, indexed by LevelObjectiveIndex. Every other level pairs its own
	/// LevelNObjectivesList with its own index field below.
	/// </summary>
	private List<string> LevelObjectivesList=new List<string>();
	private int LevelObjectiveIndex=0;
	/// <summary>
	/// Seconds waited per typed character in writeText. Any value shorter than one frame still
	/// costs a whole frame per character.
	/// </summary>
	private float dialogueSpeed=0.01f;

	//Level2
	private List<string> Level2ObjectivesList=new List<string>();
	/// <summary>
	/// Each level's index starts at 0, the line EnableObjectiveTxt shows first. Only its
	/// LevelNDialogues method increments it, so a reopened panel shows whatever line the index last
	/// reached.
	/// </summary>
	private int Level2ObjectiveIndex=0;

	//Level3
	private List<string> Level3ObjectivesList=new List<string>();
	private int level3ObjectiveIndex=0;

	//Level 4
	private List<string> Level4ObjectivesList=new List<string>();
	private int level4ObjectiveIndex=0;

	//level 5
	private List<string> Level5ObjectivesList=new List<string>();
	private int level5ObjectiveIndex=0;

	//level 6
	private List<string> Level6ObjectivesList=new List<string>();
	private int level6ObjectiveIndex=0;

	//level 7
	private List<string> Level7ObjectivesList=new List<string>();
	private int level7ObjectiveIndex=0;

	//level 8
	private List<string> Level8ObjectivesList=new List<string>();
	private int level8ObjectiveIndex=0;

	//level 9
	private List<string> Level9ObjectivesList=new List<string>();
	private int level9ObjectiveIndex=0;

	//level 10
	private List<string> Level10ObjectivesList=new List<string>();
	private int level10ObjectiveIndex=0;

	//BossEnemy
	public GameObject level1Boss;

	//FollowingPlayer
	public bool isPlayerFollowing=false;
	//enemies gameobjects
	public GameObject Level1Enemies;
	/// <summary>
	/// These containers are switched on by dialogue steps. For Level1Enemies, level2Assets,
	/// level7Enemies, level7Enemy2, level9Enemies and level10Enemies, the number of direct children
	/// is also the kill count that AfterEnemyDied waits for.
	/// </summary>
	public GameObject Level1Assets;
	public GameObject level2Assets;
	public GameObject level2Sword;
	public GameObject level3Enemies;
	public GameObject level3Assets;
	public GameObject level4Assets;
	public GameObject level4Enemies;
	public GameObject level5Enemies;
	public GameObject level5Assets;
	public GameObject level6Assets;
	public GameObject level7Enemies;
	public GameObject level7Enemy2;
	public GameObject level8Enemies;
	public GameObject level9Enemies;
	public GameObject level9Assets;
	public GameObject level10Assets;
	public GameObject level10Enemies;


	public GameObject CiviliansPAthPArent;
	public GameObject Player;

	/// <summary>
	/// Running total of deaths reported through ChkEnemiesDeathCount since the scene started. It is
	/// not reset in this class, so every target compares against the whole level's total.
	/// </summary>
	public int enemyDeathCount;
	/// <summary>
	/// Set by LoadScene and dereferenced by ActivateScene. StartLoading therefore has to run before
	/// EnableBlackBG reaches ActivateScene.
	/// </summary>
	private AsyncOperation async; 

	private bool isFidgetCollected;
	/// <summary>
	/// Enemy that the special grab targets. BtnSpecialMove needs it set to an object that has both
	/// an Animator and a v_AIController.
	/// </summary>
	[HideInInspector]
	public GameObject enemyGameobject;
	/// <summary>
	/// Blocks BtnSpecialMove for one second after each grab; DisableSpAttackFlag clears it.
	/// </summary>
	private bool isSpAttacking;
	/// <summary>
	/// Set by BtnFidgetThrow and not cleared in this class. Another throw only starts once
	/// something outside this class sets it back to false.
	/// </summary>
	public bool isFidgetThrowing;
	bool isCrouching;
	public GameObject sampleCube;
	public float throwPower;
	/// <summary>
	/// Flipped on every BtnCarControls call and decides whether that call enters or leaves the car.
	/// isEnterdIntoCar mirrors the result for other readers.
	/// </summary>
	private bool canCarEnter;
	public bool isEnterdIntoCar;
	public bool isWeaponCollected;
	public GameObject CarCam;
	public GameObject PlayerCar;
	public GameObject CarAudios;
	/// <summary>
	/// True until the first dialogue panel finishes sliding out. While it is true, ShowObjective
	/// and EnableObjectiveTxt use BriefImage as the panel.
	/// </summary>
	public bool isStartObj=true;
	void Start ()
	{
		// Writing the value back under both keys ensures they exist after the first run, even when
		// nothing was saved and the default of 1 applied.
		levelNumber=PlayerPrefs.GetInt("LevelNumber", 1);
		PlayerPrefs.SetInt("LevelNumber", levelNumber);
		PlayerPrefs.SetInt("CurrentLevel", levelNumber);
		uicontroller= GameObject.Find("UIController").GetComponent<UIController>();
		// Fills only the current level's list. It must run before ShowObjective indexes that list
		// one second later.
		SetLEvelObjectives();
		uicontroller.HideUI();
		StartCoroutine(DisableBlackBG());
		// Freezes the agents present at start while the intro plays. Every dialogue close calls
		// this again with true.
		SetAllNavmesMovements(false);
		SetPlayerPosition();
		StartCoroutine(EnableBlackBGStart());
	}

	/// <summary>
	/// The zero-second wait still yields once before the current line is typed. On the first
	/// showing it points ObjectiveTextImage at BriefImage, which EnableObjectiveTxt then activates.
	/// </summary>
	IEnumerator ShowObjective(){
		yield return new WaitForSeconds(0.0f);
		if(isStartObj){
			ObjectiveTextImage= uicontroller.BriefImage;
		}
		StartCoroutine(EnableObjectiveTxt());
	}

	/// <summary>
	/// Starts the fade-in and, one second later, branches on the loaded scene's build index. Scene
	/// 1 opens the dialogue panel; any other scene skips dialogue and shows a road hint three
	/// seconds later, four seconds after start.
	/// </summary>
	IEnumerator DisableBlackBG(){
		StartCoroutine(EnableBlackBGStart());
		yield return new WaitForSeconds(1);
			if(Application.loadedLevel==1){
			StartCoroutine(ShowObjective());
		}
		else{
			StartCoroutine(EnableLevel5Hint());
		}
	}

	IEnumerator EnableLevel5Hint(){
		yield return new WaitForSeconds(3f);
		EnableHintFromTop("Shoot gangsters on the road.");
	}

	//Called when there is a need to stop the player(On Cuts...)
	public void StopPlayer(){
		uicontroller.HideUI();
		// Disables the controller and sets the Animator's Speed parameter to 0. ResumerPlayer
		// undoes both, setting Speed back to 1.
		Player.GetComponent<vThirdPersonController>().enabled=false;
		Player.GetComponent<Animator>().SetFloat("Speed", 0);

	}
	//Resume player(On cuts removal...)
	public void ResumerPlayer(){
		uicontroller.ShowUI();
		Player.GetComponent<vThirdPersonController>().enabled=true;
		Player.GetComponent<Animator>().SetFloat("Speed", 1);
		
	}

	//Sets player position assigned in editor
	void SetPlayerPosition(){
		//check for levels and setting properties of player
		Player.transform.position=GameObject.Find("levelPosition"+levelNumber).transform.position;
		// Position and rotation come from one marker named levelPosition plus the level, e.g.
		// levelPosition3 for level 3. GameObject.Find returns null for a missing name, so a level
		// without its marker throws here.
		Player.transform.rotation=GameObject.Find("levelPosition"+levelNumber).transform.rotation;
	 // Only scene build index 2 also places the car, at a marker such as levelPositionCar8 for
	 // level 8.
	 if(Application.loadedLevel==2){
			PlayerCar.transform.position=GameObject.Find("levelPositionCar"+levelNumber).transform.position;
			PlayerCar.transform.rotation=GameObject.Find("levelPositionCar"+levelNumber).transform.rotation;
		}
	}
	//Dialogues assigned to player in each level
	void SetLEvelObjectives(){
		// Levels 4 to 6 also move the shared boss to a marker such as levelPosition5BossPosition.
		// Levels 1, 2, 5 and 6 switch the boss on here, while level 4 only places it and leaves
		// activation to Level4Dialogues at index 3.
		switch(levelNumber){
		case 1:
			//level -1 levelobjectives
			Level1Objectives();
			level1Boss.SetActive(true);
			break;
		case 2:
			Level2Objectives();
			level1Boss.SetActive(true);
			break;
		case 3:
			Level3Objectives();
			break;
		case 4:
			Level4Objectives();
			level4Enemies.SetActive(true);
			level1Boss.transform.position=GameObject.Find("levelPosition"+levelNumber+"BossPosition").transform.position;
			level1Boss.transform.rotation=GameObject.Find("levelPosition"+levelNumber+"BossPosition").transform.rotation;
			break;
		case 5:
			Level5Objectives();
			//position setting
			level1Boss.transform.position=GameObject.Find("levelPosition"+levelNumber+"BossPosition").transform.position;
		level1Boss.transform.rotation=GameObject.Find("levelPosition"+levelNumber+"BossPosition").transform.rotation;
			level1Boss.SetActive(true);
			break;
		case 6:
			Level6Objectives();
			//position setting
			level1Boss.transform.position=GameObject.Find("levelPosition6BossPosition").transform.position;
			level1Boss.transform.rotation=GameObject.Find("levelPosition6BossPosition").transform.rotation;
			level1Boss.SetActive(true);
			break;
		case 7:
			Level7Objectives();
			break;
		case 8:
			Level8Objectives();
			break;
		case 9:
			Level9Objectives();
			break;
		case 10:
			Level10Objectives();
			break;
		default:
			break;
		}
	}
	//Gangsters Movement On Scene Cuts
	void SetAllNavmesMovements(bool canMove){
		// Toggles the NavAgentMove script wherever one exists and stops or resumes every agent
		// found. FindObjectsOfType skips inactive objects, so a group switched on after a freeze
		// starts moving normally.
		foreach (UnityEngine.AI.NavMeshAgent agent in FindObjectsOfType<UnityEngine.AI.NavMeshAgent>()){
			
			if(agent.GetComponent<NavAgentMove>()){
			agent.GetComponent<NavAgentMove>().enabled=canMove;
			}
			if(!canMove){
				agent.Stop();
			}
			else{
			agent.Resume();
			}
		}
	}

	void Level1Objectives(){
		//objectives
		LevelObjectivesList.Add("Meet with steeve.");
		LevelObjectivesList.Add("Hi Steeve, Information just came about the rival gangs entering into the city."); 
		LevelObjectivesList.Add("We have to stop them before they capture our neighborhood."); 
		LevelObjectivesList.Add("Steeve:Find the place they have been hiding and find out what they are upto."); 
		LevelObjectivesList.Add("Mark:They have been here since 2 days,i think they are upto something serious."); 
		LevelObjectivesList.Add("Jimmy:Thanks for keeping an eye on the situation."); 
		LevelObjectivesList.Add("I will take it from here."); 
		LevelObjectivesList.Add("Welldone!.Find the boss for next mission."); 
		LevelObjectivesList.Add("Don't get wasted."); 
		LevelObjectivesList.Add("Good Job on killing, they were pawns for the game."); 
		LevelObjectivesList.Add("Find the real enemies soon.Goodluck!"); 
	}

	void Level2Objectives(){
		Level2ObjectivesList.Add("Find steeve for the mission details.Cover your tracks."); 
		Level2ObjectivesList.Add("There is a group on the street.They are hard ass, you will need some heavy artillery."); 
		Level2ObjectivesList.Add("Here is the sword for the mission."); 
		Level2ObjectivesList.Add("Goodluck!"); 
		Level2ObjectivesList.Add("Great fight, proceed to next mission."); 
		Level2ObjectivesList.Add("More weapons are waiting for your profound skills."); 
	}

	/// <summary>
	/// Two lines; Level3Dialogues closes at index 2 and switches on the level's assets and enemies.
	/// </summary>
	void Level3Objectives(){
		Level3ObjectivesList.Add("Here is the special weapon that kills brutally."); 
		Level3ObjectivesList.Add("Search the area for the weapon."); 
	}

	/// <summary>
	/// Five lines; Level4Dialogues closes at 2, 3 and 5.
	/// </summary>
	void Level4Objectives(){
		Level4ObjectivesList.Add("Sneak to the area,practice combat skills."); 
		Level4ObjectivesList.Add("Follow the hint in map."); 
		Level4ObjectivesList.Add("Go to Steeve for power gifts of special skills."); 
		Level4ObjectivesList.Add("GoodJob! These skills will come handy in next missions."); 
		Level4ObjectivesList.Add("Use special combos for effecient kill.");
	}

	/// <summary>
	/// Five lines; Level5Dialogues closes at 1, 3 and 5, and reaching 5 starts level success.
	/// </summary>
	void Level5Objectives(){
		Level5ObjectivesList.Add("Find steeve for mission details."); 
		Level5ObjectivesList.Add("There is our neighborhood held captive by the gang."); 
		Level5ObjectivesList.Add("Help them gain back thier freedom from hostage situation. Kill them all!"); 
		Level5ObjectivesList.Add("Thanks Mark for the help, pay our regard to steeve for providing helping hand in our need."); 
		Level5ObjectivesList.Add("We will surely remember the effort you have put on for us.GoodDay!");
	}

	void Level6Objectives(){
		Level6ObjectivesList.Add("Inform Steeve about the cartel rule. Seek some help inyour missions."); 
		Level6ObjectivesList.Add("Hi Steeve,the situation is getting out of our hand."); 
		Level6ObjectivesList.Add("We must seek help from our friends to neutrilize the threat and make peace in city."); 
		Level6ObjectivesList.Add("Steeve:I have been thinking of the same thing.Go to peter,tell him Steeve sent you."); 
		Level6ObjectivesList.Add("Get some good news,donot return empty handed!"); 
		Level6ObjectivesList.Add("Hi Peter!Steeve sent me, we need help with the numbers to even the gangster rule."); 
		Level6ObjectivesList.Add("Sure thing, Let me call the gang,open the door with your special weapon.");
	}

	void Level7Objectives(){
		Level7ObjectivesList.Add("Fight with enemies in the city."); 
		Level7ObjectivesList.Add("Make your new skills useful."); 
		Level7ObjectivesList.Add("Head towards the indication in map,Push them towards hell."); 
		Level7ObjectivesList.Add("Use all talents in the fight.");
	}

	/// <summary>
	/// Two lines; Level8Dialogues closes at index 2.
	/// </summary>
	void Level8Objectives(){
		Level8ObjectivesList.Add("Sneak into the area.Steal the car of the gangsters."); 
		Level8ObjectivesList.Add("Donot get into the fight.");
	}

	/// <summary>
	/// Five lines; Level9Dialogues closes at 3 and 5.
	/// </summary>
	void Level9Objectives(){
		Level9ObjectivesList.Add("Your mission is to find the location of the rival gang boss."); 
		Level9ObjectivesList.Add("Fight with the gangsters and find the clue of the location."); 
		Level9ObjectivesList.Add("Pursue the chase,Make Steeve proud!"); 
		Level9ObjectivesList.Add("Their boss has run to the safe house for shelter.Keep going the way you are."); 
		Level9ObjectivesList.Add("Clean the city from their existence.Goodluck!");
	}

	/// <summary>
	/// Two lines; Level10Dialogues closes at index 2.
	/// </summary>
	void Level10Objectives(){
		Level10ObjectivesList.Add("Move towards the location,fight with the guardians."); 
		Level10ObjectivesList.Add("Kill the boss before he escapes from the scene.");
	}

	//Enabling UI panel initially
	public IEnumerator EnableObjectiveTxt(){
		// Shows the line at the level's current index without advancing it, which is how the panel
		// reopens after a close.
		yield return new WaitForSeconds(0.3f);	
		if(levelNumber==1){
			StartCoroutine(writeText(ObjectiveTextImage.transform.GetChild(0).transform.GetComponent<Text>(), LevelObjectivesList[LevelObjectiveIndex], dialogueSpeed));
		}
		if(levelNumber==2){
			StartCoroutine(writeText(ObjectiveTextImage.transform.GetChild(0).transform.GetComponent<Text>(), Level2ObjectivesList[Level2ObjectiveIndex], dialogueSpeed));
		}
		if(levelNumber==3){
			StartCoroutine(writeText(ObjectiveTextImage.transform.GetChild(0).transform.GetComponent<Text>(), Level3ObjectivesList[level3ObjectiveIndex], dialogueSpeed));
		}
		if(levelNumber==4){
			StartCoroutine(writeText(ObjectiveTextImage.transform.GetChild(0).transform.GetComponent<Text>(), Level4ObjectivesList[level4ObjectiveIndex], dialogueSpeed));
		}
		if(levelNumber==5){
			StartCoroutine(writeText(ObjectiveTextImage.transform.GetChild(0).transform.GetComponent<Text>(), Level5ObjectivesList[level5ObjectiveIndex], dialogueSpeed));
		}
		if(levelNumber==6){
			StartCoroutine(writeText(ObjectiveTextImage.transform.GetChild(0).transform.GetComponent<Text>(), Level6ObjectivesList[level6ObjectiveIndex], dialogueSpeed));
		}
		if(levelNumber==7){
			StartCoroutine(writeText(ObjectiveTextImage.transform.GetChild(0).transform.GetComponent<Text>(), Level7ObjectivesList[level7ObjectiveIndex], dialogueSpeed));
		}
		if(levelNumber==8){
			StartCoroutine(writeText(ObjectiveTextImage.transform.GetChild(0).transform.GetComponent<Text>(), Level8ObjectivesList[level8ObjectiveIndex], dialogueSpeed));
		}
		if(levelNumber==9){
			StartCoroutine(writeText(ObjectiveTextImage.transform.GetChild(0).transform.GetComponent<Text>(), Level9ObjectivesList[level9ObjectiveIndex], dialogueSpeed));
		}
		if(levelNumber==10){
			StartCoroutine(writeText( ObjectiveTextImage.transform.GetChild(0).transform.GetComponent<Text>(), Level10ObjectivesList[level10ObjectiveIndex], dialogueSpeed));
		}
		// Only the first showing activates BriefImage and resets its button. On later showings
		// ObjectiveTextImage is ObjectiveImage, handled by the lines that follow.
		if(isStartObj){
			uicontroller.BriefImage.SetActive(true);
			uicontroller.BriefImage.transform.GetChild(1).GetComponent<Button>().interactable=false;
			uicontroller.BriefImage.transform.GetChild(1).GetComponent<Image>().sprite=BtnImages[0];
		}
		// Slides the panel in. The OK button stays locked until writeText finishes typing.
		ObjectiveTextImage.GetComponent<TweenPosition>().PlayForward();
		//ok button
		ObjectiveTextImage.transform.GetChild(1).GetComponent<Button>().interactable=false;
		// Level 6's first line comes right before the close at index 1, so it gets BtnImages[1];
		// every other level starts with BtnImages[0].
		if(levelNumber!=6){
			ObjectiveTextImage.transform.GetChild(1).GetComponent<Image>().sprite=BtnImages[0];
		}
		else{
			ObjectiveTextImage.transform.GetChild(1).GetComponent<Image>().sprite=BtnImages[1];
		}
		
	}
	//Called After Objective Animation
	public void AfterObjectiveAnimation(){
		// Registered on the panel tween's finish after every close, so from then on dialogue uses
		// ObjectiveImage instead of BriefImage.
		isStartObj=false;
		ObjectiveTextImage=uicontroller.ObjectiveImage;
	}
	//Level1 Objective Dialogues
	void Level1Dialogues(){
		// Advances first, so the value tested is the line asked for next. A closing index hides
		// the panel and restarts play instead of showing a line. For example, pressing at index 3
		// gives 4, so the panel closes, a hint appears, Level1Assets turns on and the player
		// resumes.
		LevelObjectiveIndex++;
		if(LevelObjectiveIndex==1 ||LevelObjectiveIndex==4 ||LevelObjectiveIndex==7||LevelObjectiveIndex==9 ||LevelObjectiveIndex==11){
			//playerisActive
			uicontroller.ShowUI();
			ObjectiveTextImage.transform.GetChild(1).GetComponent<Button>().interactable=false;
			ObjectiveTextImage.GetComponent<TweenPosition>().PlayReverse();
			// AfterObjectiveAnimation runs once the reverse slide finishes.
			ObjectiveTextImage.GetComponent<TweenPosition>().onFinished.Add(new EventDelegate(this,"AfterObjectiveAnimation"));
			if(LevelObjectiveIndex==4){
				EnableHintFromTop("Follow Red Person for info.");
				Level1Assets.SetActive(true);
				ResumerPlayer();
			}
			if(LevelObjectiveIndex==7){
				ResumerPlayer();
				EnableHintFromTop("Fight with the enemies.");
				Level1Enemies.SetActive(true);
			}
			if(LevelObjectiveIndex==9){
				level1Boss.transform.FindChild("PlayerCollider").gameObject.SetActive(true);
				level1Boss.transform.FindChild("PlayerCollider").GetComponent<BoxCollider>().enabled=true;
			}
			// Runs on every close, not only at index 9.
			level1Boss.transform.FindChild("PlayerCollider").GetComponent<MeshRenderer>().enabled=true;
			if(LevelObjectiveIndex==11){
				StartCoroutine(CallLEvelSuccess());
			}
			// Resumes the gangsters frozen in Start on every close.
			SetAllNavmesMovements(true);
		}
		else{
			StartCoroutine(writeText(ObjectiveTextImage.transform.GetChild(0).transform.GetComponent<Text>(), LevelObjectivesList[LevelObjectiveIndex], dialogueSpeed));
			ObjectiveTextImage.transform.GetChild(1).GetComponent<Button>().interactable=false;
			// Indices 3, 6, 8 and 10 are the lines right before a close, so the button shows
			// BtnImages[1] on the press that will close the panel.
			if(LevelObjectiveIndex==3 ||LevelObjectiveIndex==6 || LevelObjectiveIndex==8|| LevelObjectiveIndex==10){
				ObjectiveTextImage.transform.GetChild(1).GetComponent<Image>().sprite=BtnImages[1];
			}
			else{
				ObjectiveTextImage.transform.GetChild(1).GetComponent<Image>().sprite=BtnImages[0];
			}
		}	
	}

	//Level2 Objective Dialogues
	void Level2Dialogues(){
		// Same scheme as Level1Dialogues, with closes at 1, 4 and 6. Index 4 brings in the sword
		// pickup, and reaching 6 starts level success two seconds later.
		Level2ObjectiveIndex++;
		if(Level2ObjectiveIndex==1 ||Level2ObjectiveIndex==4||Level2ObjectiveIndex==6){
			//playerisActive
			uicontroller.ShowUI();
			ObjectiveTextImage.transform.GetChild(1).GetComponent<Button>().interactable=false;
			ObjectiveTextImage.GetComponent<TweenPosition>().PlayReverse();
			ObjectiveTextImage.GetComponent<TweenPosition>().onFinished.Add(new EventDelegate(this,"AfterObjectiveAnimation"));
			SetAllNavmesMovements(true);
			if(Level2ObjectiveIndex==4){
				ResumerPlayer();
				level2Assets.SetActive(true);
				level2Sword.SetActive(true);
			}
			if(Level2ObjectiveIndex==6){
				StartCoroutine(CallLEvelSuccess());
			}
		
		}
		else{
			StartCoroutine(writeText(ObjectiveTextImage.transform.GetChild(0).transform.GetComponent<Text>(), Level2ObjectivesList[Level2ObjectiveIndex], dialogueSpeed));
			ObjectiveTextImage.transform.GetChild(1).GetComponent<Button>().interactable=false;
			if(Level2ObjectiveIndex==3 ||Level2ObjectiveIndex==5 ){
				ObjectiveTextImage.transform.GetChild(1).GetComponent<Image>().sprite=BtnImages[1];
			}
			else{
				ObjectiveTextImage.transform.GetChild(1).GetComponent<Image>().sprite=BtnImages[0];
			}
		}
		
	}

	//Level3 Objective Dialogues
	void Level3Dialogues(){
		// The close at index 2 switches on level3Assets and level3Enemies together.
		level3ObjectiveIndex++;
		if(level3ObjectiveIndex==2 ||level3ObjectiveIndex==7||level3ObjectiveIndex==11){
			//playerisActive
			uicontroller.ShowUI();
			ObjectiveTextImage.transform.GetChild(1).GetComponent<Button>().interactable=false;
			ObjectiveTextImage.GetComponent<TweenPosition>().PlayReverse();
			ObjectiveTextImage.GetComponent<TweenPosition>().onFinished.Add(new EventDelegate(this,"AfterObjectiveAnimation"));
			SetAllNavmesMovements(true);
			if(level3ObjectiveIndex==2){
				level3Assets.SetActive(true);
				level3Enemies.SetActive(true);
			}
		
		}
		else{
			StartCoroutine(writeText(ObjectiveTextImage.transform.GetChild(0).transform.GetComponent<Text>(), Level3ObjectivesList[level3ObjectiveIndex], dialogueSpeed));
			ObjectiveTextImage.transform.GetChild(1).GetComponent<Button>().interactable=false;
			if(level3ObjectiveIndex==1 ||level3ObjectiveIndex==6||level3ObjectiveIndex==10){
				ObjectiveTextImage.transform.GetChild(1).GetComponent<Image>().sprite=BtnImages[1];
			}
			else{
				ObjectiveTextImage.transform.GetChild(1).GetComponent<Image>().sprite=BtnImages[0];
			}
		}
		
	}

	//Level4 Objective Dialogues
	void Level4Dialogues(){
		// Index 2 starts the practice area and its enemies. Index 3 hides child 0 of level4Assets,
		// removes its map marker and brings in the boss. Index 5 shows child 1 and resumes the
		// player.
		level4ObjectiveIndex++;
		if(level4ObjectiveIndex==2||level4ObjectiveIndex==3||level4ObjectiveIndex==5){
			//playerisActive
			uicontroller.ShowUI();
			ObjectiveTextImage.transform.GetChild(1).GetComponent<Button>().interactable=false;
			ObjectiveTextImage.GetComponent<TweenPosition>().PlayReverse();
			ObjectiveTextImage.GetComponent<TweenPosition>().onFinished.Add(new EventDelegate(this,"AfterObjectiveAnimation"));
			SetAllNavmesMovements(true);
			if(level4ObjectiveIndex==2){
				level4Assets.SetActive(true);
				level4Enemies.SetActive(true);
			}
			if(level4ObjectiveIndex==3){
				level4Assets.transform.GetChild(0).gameObject.SetActive(false);
				level4Assets.transform.GetChild(0).GetComponent<bl_MiniMapItem>().DestroyItem(true);
				ResumerPlayer();
				level1Boss.SetActive(true);
			}
			if(level4ObjectiveIndex==5){
				ResumerPlayer();
				level4Assets.transform.GetChild(1).gameObject.SetActive(true);
			}
		}
		else{
			StartCoroutine(writeText(ObjectiveTextImage.transform.GetChild(0).transform.GetComponent<Text>(), Level4ObjectivesList[level4ObjectiveIndex], dialogueSpeed));
			ObjectiveTextImage.transform.GetChild(1).GetComponent<Button>().interactable=false;
			if(level4ObjectiveIndex==1 ||level4ObjectiveIndex==2||level4ObjectiveIndex==4){
				ObjectiveTextImage.transform.GetChild(1).GetComponent<Image>().sprite=BtnImages[1];
			}
			else{
				ObjectiveTextImage.transform.GetChild(1).GetComponent<Image>().sprite=BtnImages[0];
			}
		}
	}

	//Level5 Objective Dialogues
	void Level5Dialogues(){
		// Index 3 opens level5Assets and level5Enemies, removes the boss's map marker and resumes
		// the player. Reaching 5 starts level success.
		level5ObjectiveIndex++;
		if(level5ObjectiveIndex==1 ||level5ObjectiveIndex==3||level5ObjectiveIndex==5){
			//playerisActive
			uicontroller.ShowUI();
			ObjectiveTextImage.transform.GetChild(1).GetComponent<Button>().interactable=false;
			ObjectiveTextImage.GetComponent<TweenPosition>().PlayReverse();
			ObjectiveTextImage.GetComponent<TweenPosition>().onFinished.Add(new EventDelegate(this,"AfterObjectiveAnimation"));
			SetAllNavmesMovements(true);
			if(level5ObjectiveIndex==3){
				level5Assets.SetActive(true);
				level5Enemies.SetActive(true);
				level1Boss.GetComponent<bl_MiniMapItem>().DestroyItem(true);
				ResumerPlayer();
			}
			if(level5ObjectiveIndex==5){
				StartCoroutine(CallLEvelSuccess());
			}

		}
		else{
			StartCoroutine(writeText(ObjectiveTextImage.transform.GetChild(0).transform.GetComponent<Text>(), Level5ObjectivesList[level5ObjectiveIndex], dialogueSpeed));
			ObjectiveTextImage.transform.GetChild(1).GetComponent<Button>().interactable=false;
			if(level5ObjectiveIndex==2 ||level5ObjectiveIndex==4){
				ObjectiveTextImage.transform.GetChild(1).GetComponent<Image>().sprite=BtnImages[1];
			}
			else{
				ObjectiveTextImage.transform.GetChild(1).GetComponent<Image>().sprite=BtnImages[0];
			}
		}
		
	}

	//Level6 Objective Dialogues
	void Level6Dialogues(){
		// Unlike the other levels, the level-specific work runs before the button is locked and
		// the panel slides out. Index 7 adds a hint and shows child 1 of level6Assets.
		level6ObjectiveIndex++;
		if(level6ObjectiveIndex==1 ||level6ObjectiveIndex==5 ||level6ObjectiveIndex==7){
			//playerisActive
			uicontroller.ShowUI();
			SetAllNavmesMovements(true);
			if(level6ObjectiveIndex==5){
				level6Assets.SetActive(true);
				ResumerPlayer();
			}
			if(level6ObjectiveIndex==7){
				EnableHintFromTop("Throw Fidget on door.");
				level6Assets.transform.GetChild(1).gameObject.SetActive(true);
				ResumerPlayer();
			}
			ObjectiveTextImage.transform.GetChild(1).GetComponent<Button>().interactable=false;
			ObjectiveTextImage.GetComponent<TweenPosition>().PlayReverse();
			ObjectiveTextImage.GetComponent<TweenPosition>().onFinished.Add(new EventDelegate(this,"AfterObjectiveAnimation"));
		}
		else{
			StartCoroutine(writeText(ObjectiveTextImage.transform.GetChild(0).transform.GetComponent<Text>(), Level6ObjectivesList[level6ObjectiveIndex], dialogueSpeed));
			ObjectiveTextImage.transform.GetChild(1).GetComponent<Button>().interactable=false;
			if(level6ObjectiveIndex==4 ||level6ObjectiveIndex==6){
				ObjectiveTextImage.transform.GetChild(1).GetComponent<Image>().sprite=BtnImages[1];
			}
			else{
				ObjectiveTextImage.transform.GetChild(1).GetComponent<Image>().sprite=BtnImages[0];
			}
		}
		
	}

	//Level7 Objective Dialogues
	void Level7Dialogues(){
		// Index 2 sends in level7Enemies and index 4 sends in level7Enemy2. AfterEnemyDied decides
		// when the level ends.
		level7ObjectiveIndex++;
		if(level7ObjectiveIndex==2 ||level7ObjectiveIndex==4){
			uicontroller.ShowUI();
			ObjectiveTextImage.transform.GetChild(1).GetComponent<Button>().interactable=false;
			ObjectiveTextImage.GetComponent<TweenPosition>().PlayReverse();
			ObjectiveTextImage.GetComponent<TweenPosition>().onFinished.Add(new EventDelegate(this,"AfterObjectiveAnimation"));
			SetAllNavmesMovements(true);
			if(level7ObjectiveIndex==2){
				level7Enemies.SetActive(true);
			}
			if(level7ObjectiveIndex==4){
				level7Enemy2.SetActive(true);
			}
		}
		else{
			StartCoroutine(writeText(ObjectiveTextImage.transform.GetChild(0).transform.GetComponent<Text>(), Level7ObjectivesList[level7ObjectiveIndex], dialogueSpeed));
			ObjectiveTextImage.transform.GetChild(1).GetComponent<Button>().interactable=false;
			if(level7ObjectiveIndex==1 ||level7ObjectiveIndex==3){
				ObjectiveTextImage.transform.GetChild(1).GetComponent<Image>().sprite=BtnImages[1];
			}
			else{
				ObjectiveTextImage.transform.GetChild(1).GetComponent<Image>().sprite=BtnImages[0];
			}
		}	
	}

	//Level8 Objective Dialogues
	void Level8Dialogues(){
		// Single close at index 2, which switches on level8Enemies; the inner check repeats the
		// outer one.
		level8ObjectiveIndex++;
		if(level8ObjectiveIndex==2){
			uicontroller.ShowUI();
			ObjectiveTextImage.transform.GetChild(1).GetComponent<Button>().interactable=false;
			ObjectiveTextImage.GetComponent<TweenPosition>().PlayReverse();
			ObjectiveTextImage.GetComponent<TweenPosition>().onFinished.Add(new EventDelegate(this,"AfterObjectiveAnimation"));
			SetAllNavmesMovements(true);
			if(level8ObjectiveIndex==2){
				level8Enemies.SetActive(true);
			}
		}
		else{
			StartCoroutine(writeText(ObjectiveTextImage.transform.GetChild(0).transform.GetComponent<Text>(), Level8ObjectivesList[level8ObjectiveIndex], dialogueSpeed));
			ObjectiveTextImage.transform.GetChild(1).GetComponent<Button>().interactable=false;
			if(level8ObjectiveIndex==1||level8ObjectiveIndex==4){
				ObjectiveTextImage.transform.GetChild(1).GetComponent<Image>().sprite=BtnImages[1];
			}
			else{
				ObjectiveTextImage.transform.GetChild(1).GetComponent<Image>().sprite=BtnImages[0];
			}
		}
	}

	//Level9 Objective Dialogues
	void Level9Dialogues(){
		// Index 3 sends in level9Enemies, and reaching 5 starts level success.
		level9ObjectiveIndex++;
		if(level9ObjectiveIndex==3 || level9ObjectiveIndex==5){
			uicontroller.ShowUI();
			ObjectiveTextImage.transform.GetChild(1).GetComponent<Button>().interactable=false;
			ObjectiveTextImage.GetComponent<TweenPosition>().PlayReverse();
			ObjectiveTextImage.GetComponent<TweenPosition>().onFinished.Add(new EventDelegate(this,"AfterObjectiveAnimation"));
			SetAllNavmesMovements(true);
			if(level9ObjectiveIndex==3){
				level9Enemies.SetActive(true);
			}
			if(level9ObjectiveIndex==5){
				StartCoroutine(CallLEvelSuccess());
			}
		}
		else{
			StartCoroutine(writeText(ObjectiveTextImage.transform.GetChild(0).transform.GetComponent<Text>(), Level9ObjectivesList[level9ObjectiveIndex], dialogueSpeed));
			ObjectiveTextImage.transform.GetChild(1).GetComponent<Button>().interactable=false;
			if(level9ObjectiveIndex==2||level9ObjectiveIndex==4){
				ObjectiveTextImage.transform.GetChild(1).GetComponent<Image>().sprite=BtnImages[1];
			}
			else{
				ObjectiveTextImage.transform.GetChild(1).GetComponent<Image>().sprite=BtnImages[0];
			}
		}
	}

	//Level10 Objective Dialogues
	void Level10Dialogues(){
		// Single close at index 2, which switches on level10Enemies.
		level10ObjectiveIndex++;
		if(level10ObjectiveIndex==2){
			uicontroller.ShowUI();
			ObjectiveTextImage.transform.GetChild(1).GetComponent<Button>().interactable=false;
			ObjectiveTextImage.GetComponent<TweenPosition>().PlayReverse();
			ObjectiveTextImage.GetComponent<TweenPosition>().onFinished.Add(new EventDelegate(this,"AfterObjectiveAnimation"));
			SetAllNavmesMovements(true);
			if(level10ObjectiveIndex==2){
				level10Enemies.SetActive(true);
			}
		}
		else{
			StartCoroutine(writeText(ObjectiveTextImage.transform.GetChild(0).transform.GetComponent<Text>(), Level10ObjectivesList[level10ObjectiveIndex], dialogueSpeed));
			ObjectiveTextImage.transform.GetChild(1).GetComponent<Button>().interactable=false;	
			if(level10ObjectiveIndex==1 ||level10ObjectiveIndex==3||level10ObjectiveIndex==6){
				ObjectiveTextImage.transform.GetChild(1).GetComponent<Image>().sprite=BtnImages[1];
			}
			else{
				ObjectiveTextImage.transform.GetChild(1).GetComponent<Image>().sprite=BtnImages[0];
			}
		}
	}
	//Level based on text display
	public void BtnOkClicked(){
		// Advances the current level's dialogue by one step. A levelNumber outside 1 to 10 does
		// nothing.
		switch(levelNumber){
		case 1:		
			Level1Dialogues();
			break;
		case 2:		
			Level2Dialogues();
			break;
		case 3:		
			Level3Dialogues();
			break;
		case 4:		
			Level4Dialogues();
			break;
		case 5:		
			Level5Dialogues();
			break;
		case 6:		
			Level6Dialogues();
			break;
		case 7:		
			Level7Dialogues();
			break;
		case 8:		
			Level8Dialogues();
			break;

		case 9:		
			Level9Dialogues();
			break;

		case 10:		
			Level10Dialogues();
			break;
		default:
			break;
		}
	}

	//Typing Effect of Dialogues
	private IEnumerator writeText(Text obj, string text,float speed){    string gradualText = "";
		obj.text = "_";
		for (int i=0; i<text.Length; i++)
		{
			gradualText += text[i];
			obj.text = gradualText;
	 		yield return new WaitForSeconds (speed);
		}
		// Unlocks the button on whichever panel ObjectiveTextImage holds when typing ends. The
		// final assignment leaves the complete line shown.
		ObjectiveTextImage.transform.GetChild(1).GetComponent<Button>().interactable=true;
		obj.text=text;

	}
	//Next Dialogues or Mission Enablers on Enemy Die
	public void ChkEnemiesDeathCount(){
		// Counts one death and checks the level's targets two seconds later. The count is shared
		// by every caller, including the level 3 pickup in BtnHandClicked.
		enemyDeathCount++;
		print ("EnemyDied ? " + enemyDeathCount);
		StartCoroutine(AfterEnemyDied());
	}
	//Enabling Next mission hints or dialogues on enemy dies based on level
	IEnumerator AfterEnemyDied(){
		yield return new WaitForSeconds(2f);
		if(levelNumber==1 && enemyDeathCount==Level1Enemies.transform.childCount){
			//playerIsDeactive
			uicontroller.HideUI();
			StartCoroutine(EnableObjectiveTxt());
		}
		if(levelNumber==2 && enemyDeathCount==level2Assets.transform.childCount){
			//playerIsDeactive
			uicontroller.HideUI();
			StartCoroutine(EnableObjectiveTxt());
		}
		// The fourth death reopens the dialogue. Reaching at least the combined child count of
		// both level 7 groups starts level success.
		if(levelNumber==7){
			if(enemyDeathCount==4){
				//playerIsDeactive
				uicontroller.HideUI();
				StartCoroutine(EnableObjectiveTxt());
			}
			if( enemyDeathCount>= (level7Enemies.transform.childCount+level7Enemy2.transform.childCount)){
				StartCoroutine(CallLEvelSuccess());
			}
		}
		// Levels 9 and 10 do not reopen the panel; they show a top hint and switch on the next
		// assets instead.
		if(levelNumber==9 && enemyDeathCount==level9Enemies.transform.childCount){
			EnableHintFromTop("Meet with the snitch for info.");
			level9Assets.SetActive(true);
			ResumerPlayer();
		}
		if(levelNumber==10 && enemyDeathCount==level10Enemies.transform.childCount){
			EnableHintFromTop("Use fidget to kill boss instant");
			level10Assets.SetActive(true);
		}
	}
	//Enabling Hint From Top Panel
	public void EnableHintFromTop(string textHint){
		// Slides the hint panel in with the new text. HintAnimationCompleted, attached to the
		// tween's finish, sends it back.
		uicontroller.HintImage.GetComponent<TweenPosition>().PlayForward();
		uicontroller.HintImage.transform.GetChild(0).transform.GetComponent<Text>().text=textHint;
		uicontroller.HintImage.GetComponent<TweenPosition>().AddOnFinished(HintAnimationCompleted);
	}
	//Tween positon on finished event
	void HintAnimationCompleted(){
		print("AnimationCompleted");
		// Sets a 2-second delay on the tween before playing it backwards, so the hint stays up for
		// about two seconds.
		uicontroller.HintImage.GetComponent<TweenPosition>().delay=2;
		uicontroller.HintImage.GetComponent<TweenPosition>().PlayReverse();
	}
	//Starts level success
	public void LevelCompStart(){
		StartCoroutine(CallLEvelSuccess());
	}



	//Called on level fail
	IEnumerator CallLEvelFail(){
		// Waits five seconds before showing the fail screen.
		yield return new WaitForSeconds(5f);
			uicontroller.LevelFail();
	}

	//Called on level success
	IEnumerator CallLEvelSuccess(){
		// Waits two seconds before showing the completion screen; every success path in this class
		// comes through here.
		yield return new WaitForSeconds(2f);
		uicontroller.LevelComplete();
	}

	//Hiding joystick
	void hideJoystick(){
		// The joystick images are touched only when the array has at least two entries, so indices
		// 0 and 1 exist.
		if (uicontroller.Joysticks.Length >1){
			uicontroller.Joysticks[0].GetComponent<Image>().enabled=false;
			uicontroller.Joysticks[1].GetComponent<Image>().enabled=false;
		}
	}

	//When level is Started...
	IEnumerator EnableBlackBGStart(){
		// Snaps the black overlay to full alpha and fades it to clear over two seconds. It then
		// deactivates the overlay so it stops covering the screen.
		yield return new WaitForSeconds(0);
		uicontroller.blackBG.SetActive(true);
		uicontroller.blackBG.GetComponent<Image>().CrossFadeAlpha(1, 0, false);
		uicontroller.blackBG.GetComponent<Image>().CrossFadeAlpha(0 , 2, false);
		  
		yield return new WaitForSeconds(2);
			uicontroller.blackBG.SetActive(false);
	}

	//For Level Loading
	IEnumerator EnableBlackBG(){
	// Fades from clear to black over two seconds, then lets the preloaded scene activate. This
	// relies on async already being set by LoadScene.
	yield return new WaitForSeconds(0);
			uicontroller.blackBG.SetActive(true);
			uicontroller.blackBG.GetComponent<Image>().CrossFadeAlpha(0, 0, false);
			uicontroller.blackBG.GetComponent<Image>().CrossFadeAlpha(1 , 2, false);
				yield return new WaitForSeconds(2);
				ActivateScene();
	}
	
	public void StartLoading () {
		// Started by name and always loads build index 2.
		StartCoroutine("LoadScene",2);
		
	}

	IEnumerator LoadScene(int sceneIndex){
		Debug.LogWarning("ASYNC LOAD STARTED - DO NOT EXIT PLAY MODE UNTIL SCENE LOADS... UNITY WILL CRASH");
		async = Application.LoadLevelAsync (sceneIndex);
		// With activation held back, the load stops short of finishing. This coroutine keeps
		// waiting until ActivateScene allows activation.
		async.allowSceneActivation=false;
		yield return async;
	}
	public void ActivateScene(){
		async.allowSceneActivation=true;
	}

	/// <summary>
	/// Pickup handler that branches by level: level 2 takes the sword, level 3 the fidget and level
	/// 4 the skill item. Each branch hides handImage.
	/// </summary>
	public void BtnHandClicked(){
		//Level 2Events on Fight SucceSs
		if (levelNumber == 2) {
			EnableHintFromTop("Use it to kill effeciently.");
			level2Sword.GetComponent<bl_MiniMapItem>().DestroyItem(true);
			level2Sword.SetActive (false);
			// Level 2 unlocks weapon slot 2 and level 3 unlocks slot 1; both also start the toggle
			// button's scale tween.
			GameObject.Find("GameButtonsSc").GetComponent<GameBtnsScript>().weaponbtn[2].SetActive(true);
			GameObject.Find("GameButtonsSc").GetComponent<GameBtnsScript>().toggleBtn.GetComponent<TweenScale>().enabled = true;
			uicontroller.handImage.SetActive(false);
		}
		//Level3Events on Get Key for Fidget
		if (levelNumber == 3) {
			EnableHintFromTop("GoodWork! practice kill on the dummy.");
			uicontroller.handImage.SetActive(false);
			level3Assets.transform.FindChild("FidgetObject").gameObject.SetActive(false);
			isFidgetCollected=true;
			GameObject.Find("GameButtonsSc").GetComponent<GameBtnsScript>().weaponbtn[1].SetActive(true);
			GameObject.Find("GameButtonsSc").GetComponent<GameBtnsScript>().toggleBtn.GetComponent<TweenScale>().enabled = true;
			// Also advances the shared enemyDeathCount, counting this pickup as a death.
			ChkEnemiesDeathCount();
		}
		//Level4Events on Get Key for special ninja abilities
		if(levelNumber==4){
			EnableHintFromTop("Bravo! Fight with special combos.");
			level4Assets.SetActive(false);
			level4Assets.transform.GetChild(0).GetComponent<bl_MiniMapItem>().DestroyItem(true);
			uicontroller.handImage.SetActive(false);
		}			
	}
	//For special Attack
	public void  SpecialAttack(){
		Player.GetComponent<Animator>().SetTrigger("PlayerSpecialGrab");
	}

	//Btn for special attack
	public void BtnSpecialMove(){
		// Blocks a repeat grab for 1 second through DisableSpAttackFlag. enemyGameobject is the guard
		// set by the ChkPlayerSneaking trigger the player is in; its AI stays disabled after the move.
		if(!isSpAttacking){
		
		enemyGameobject.GetComponent<Animator>().SetTrigger("specialMoveTrigger");
		enemyGameobject.GetComponent<v_AIController>().enabled=false;
		Player.GetComponent<Animator>().SetTrigger("PlayerSpecialGrab");
		isSpAttacking=true;
		StartCoroutine (DisableSpAttackFlag ());
		}
	}

	/// <summary>
	/// Clears the grab guard one second after it was set.
	/// </summary>
	IEnumerator DisableSpAttackFlag(){
		yield return new WaitForSeconds (1f);
		isSpAttacking = false;
	}
	//Btn for crouch movement
	public void CrouchDown(){
		Player.GetComponent<Animator>().SetBool("Crouch", true);
	}
	public void CrouchUp(){
		Player.GetComponent<Animator>().SetBool("Crouch", false);
	}
	public void BtnCrouch(){
		// isCrouching follows only BtnCrouch. CrouchDown and CrouchUp set the Animator directly
		// without updating it.
		isCrouching = !isCrouching;
		Player.GetComponent<Animator>().SetBool("Crouch", isCrouching);
	}
	//Btn for Fidget movement
	public void BtnFidgetThrow(){
		// A throw starts only while isFidgetThrowing is false.
		if (!isFidgetThrowing) {
			Player.GetComponent<Animator>().SetTrigger("FidgetThrTrigger");
			isFidgetThrowing = true;
		}
	}

	//Control Car Cam and Entering into car
	public void BtnCarControls(){
		// Each call switches between driving and walking. Entering activates the car camera, hands
		// the car's Rigidbody to physics, swaps in the car UI, hides the player, main camera and
		// joysticks, turns on every CarAudios child and enables the EndPoint map marker.
		canCarEnter = !canCarEnter;
		if (canCarEnter) {
			CarCam.SetActive(true);
			PlayerCar.GetComponent<Rigidbody>().isKinematic=false;
			uicontroller.InGameUI.SetActive(false);
			uicontroller.carUI.SetActive(true);
			Player.SetActive(false);
			mainCamera.SetActive(false);
			//turn on the player car
			foreach(Transform childCar in CarAudios.transform){
				childCar.gameObject.SetActive(true);
			}
			if(uicontroller.Joysticks.Length>1){
				uicontroller.Joysticks[0].GetComponent<Image>().enabled=false;
				uicontroller.Joysticks[1].GetComponent<Image>().enabled=false;
			}
			//player position
			GameObject.Find("LevelsPositions").GetComponent<LevelManager>().EndPoint.GetComponent<bl_MiniMapItem>().enabled=true;
			isEnterdIntoCar=true;
		}
		else{
			CarCam.SetActive(false);
			// Making the car kinematic again stops physics from moving it while it is parked.
			PlayerCar.GetComponent<Rigidbody>().isKinematic=true;
			uicontroller.InGameUI.SetActive(true);

			uicontroller.carUI.SetActive(false);
			foreach(Transform childCar in CarAudios.transform){
				childCar.gameObject.SetActive(false);
			}
			// The player reappears 3 units along world x from the car, e.g. a car at (10, 0, 5)
			// puts the player at (13, 0, 5). The move happens before the player is reactivated.
			Player.transform.position=new Vector3(PlayerCar.transform.position.x+3,PlayerCar.transform.position.y,PlayerCar.transform.position.z);
			Player.SetActive(true);
			mainCamera.SetActive(true);
			if(uicontroller.Joysticks.Length>1){
				uicontroller.Joysticks[0].GetComponent<Image>().enabled=true;
				uicontroller.Joysticks[1].GetComponent<Image>().enabled=true;
			}

			isEnterdIntoCar=false;
		}
	}
}
