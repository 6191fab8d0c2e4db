/*
 * When this objective image is disabled, it clears GameScript's isStartObj flag and points
 * GameScript's ObjectiveTextImage at UIController's ObjectiveImage, using references looked up by
 * name in Start.
 */
using UnityEngine;

public class ObjectiveIMGScript : MonoBehaviour {

	private GameScript gameScript;
	private UIController uicontroller;

	// Use this for initialization
	void Start () {
		gameScript = GameObject.Find ("GameScript").GetComponent<GameScript>();
		uicontroller = GameObject.Find ("UIController").GetComponent<UIController>();
	}

	void OnDisable()
	{
		gameScript.isStartObj = false;
		gameScript.ObjectiveTextImage = uicontroller.ObjectiveImage;
	}
}
