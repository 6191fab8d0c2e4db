/*
 * Shows dialogue lines one at a time through AnimateText after a 0.5 s pause. Each call to Next
 * moves one line forward until the end index. It then gives control back to the Conversation
 * object that started it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class ConversationHandler : MonoBehaviour {
    public string[] convs;
    public Text textPanel;
    public GameObject convObject;
    public int startingConvNum;
    public int endingConvNum = 6;
    private AnimateText anim;

    public void StartConversation() {
        anim = GetComponent<AnimateText>();
        StartCoroutine(StartConvo());
    }
    IEnumerator StartConvo() {
        textPanel.text = string.Empty;
        yield return new WaitForSeconds(0.5f);
        
        anim.DoTypeLetters(convs[startingConvNum],textPanel,false);
    }

    public void Next() {
        if (startingConvNum.Equals(endingConvNum)) {
            convObject.GetComponent<Conversation>().TogglePlayerSettings(true);
            return;
        }
        startingConvNum++;
        StartCoroutine(StartConvo());
    }
}
