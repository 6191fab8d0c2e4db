/*
 * Runs a scripted dialogue the first time the player enters this trigger. It fills a fixed 14-line
 * script and passes a range of it to the ConversationHandler on the conversation panel. Player
 * movement stays locked while the panel shows. When the handler passes the last line it calls
 * TogglePlayerSettings(true), which gives control back. If canComplete is set, that call also
 * tells the ScriptManager the level is complete.
 */
using Invector.CharacterController;
using UnityEngine;

public class Conversation : MonoBehaviour {
    public string[] convs;
    public GameObject GameUI;
    public GameObject conversationPanel;
    public GameObject GM;
    public int startingConvNum;
    public int endingConvNum = 6;
    private GameObject player;
    private bool isTriggered;
    public bool canComplete;

    void Start() {
        // Start overwrites any values set in the inspector. startingConvNum and endingConvNum pick
        // the range, for example 0 to 6 for the first exchange and 7 to 13 for the second.
        convs = new string[14];
        convs[0] = "Mark: Hello Michael";
        convs[1] = "Michael: Hello";
        convs[2] = "Mark: I need your help. I need a medicine which can help me to fake my death so I can get out from prison.";
        convs[3] = "Michael: No problem man, I will help you but I need the ingredients.";
        convs[4] = "Mark: What kind of ingredients?";
        convs[5] = "Michael: I needed couple of drugs to make that medicine.Get that drugs and I will provide you medicine.";
        convs[6] = "Mark: Okay,Thanks.";
        
        convs[7] = "Mark: Hey Watson.";
        convs[8] = "Watson: Hey Mark.";
        convs[9] = "Mark: I need some drugs to make the medicine.";
        convs[10] = "Watson: Yeah no problem but, you have to do one thing for me.";
		convs[11] = "Mark: Whats that?";
		convs[12] = "Watson: You have to kill someone.";
		convs[13] = "Mark: Ok. I will come to you when the job is done.";
		
    }
    private void OnTriggerEnter(Collider other) {
        // isTriggered stops a second entry from restarting the dialogue.
        if (other.CompareTag("Player") && !isTriggered) {
            player = other.gameObject;
            // The player must be stored first, because TogglePlayerSettings reads its controller.
            TogglePlayerSettings(false);
            SetValues();
            isTriggered = true;
        }
    }
    private void SetValues() {
        ConversationHandler convH = conversationPanel.GetComponent<ConversationHandler>();
        convH.convs = this.convs;
        convH.startingConvNum = this.startingConvNum;
        convH.endingConvNum = this.endingConvNum;
        convH.convObject = this.gameObject;
        convH.StartConversation();
    }
    /// <summary>
    /// currentState false hides the game UI and shows the chat panel, true does the reverse;
    /// movement is locked while the chat panel shows.
    /// </summary>
    public void TogglePlayerSettings(bool currentState) {
        player.GetComponent<vTopDownController>().stopMove = !currentState;
        player.GetComponent<vTopDownController>().LockMovement = !currentState;
        GameUI.SetActive(currentState);
        conversationPanel.SetActive(!currentState);
        if (currentState && canComplete) {
            GM.GetComponent<ScriptManager>().LevelComplete();
        }

    }
}
