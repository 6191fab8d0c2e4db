/*
 * On the player's trigger entry, hides this marker's collider, its mesh and its parent's minimap
 * item, stops the player, and starts GameScript's objective-text coroutine on GameScript itself.
 */
using UnityEngine;

public class SnitchDialogueScrpt : MonoBehaviour {

	private GameScript gameScript;
	// Use this for initialization
	void Start () {
		gameScript = GameObject.Find ("GameScript").GetComponent<GameScript> ();
	}

	void OnTriggerEnter(Collider col)
	{
		if (col.tag == "Player") {
			gameObject.GetComponent<BoxCollider> ().enabled = false;
			GetComponent<MeshRenderer> ().enabled = false;
			transform.parent.GetComponent<bl_MiniMapItem> ().HideItem ();
			gameScript.StopPlayer ();
			gameScript.StartCoroutine (gameScript.EnableObjectiveTxt ());
		}

		}
}
