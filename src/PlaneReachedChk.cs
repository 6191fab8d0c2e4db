/*
 * Completes the level when the player enters this trigger, and disables its BoxCollider first so
 * that later entries raise no further trigger events.
 */
using UnityEngine;

public class PlaneReachedChk : MonoBehaviour {
	private GameScript GS;
	private UIController uicontroller;
	// Use this for initialization
	void Start () {
		GS = GameObject.Find ("GameScript").GetComponent<GameScript>();
		uicontroller = GameObject.Find ("UIController").GetComponent<UIController>();
	}

	void OnTriggerEnter(Collider ColObj)
	{
		if (ColObj.tag == "Player") {
			GetComponent<BoxCollider> ().enabled = false;
			uicontroller.LevelComplete ();
		}
	}
}
