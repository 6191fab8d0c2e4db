/*
 * A pickup trigger that reacts to the player based on its own tag. Fidget, Weapon and
 * weaponCollected items show the hand prompt, and weaponCollected also marks the weapon as
 * collected. An SpPower item stops the player, starts the objective text and hides itself. When
 * the player leaves, the prompt hides.
 */
using UnityEngine;

public class ItemCollected : MonoBehaviour {

	private GameScript gameScript;
	private UIController uicontroller;
	private void Start () {
		 gameScript = GameObject.Find ("GameScript").GetComponent<GameScript> ();
		uicontroller = GameObject.Find ("UIController").GetComponent<UIController> ();
	}
	private void OnTriggerExit (Collider col) {
		if (col.tag == "Player") {
			uicontroller.handImage.SetActive (false);
		}
	}
	private void OnTriggerEnter (Collider col) {
		if (col.tag == "Player") {
			switch (gameObject.tag) {
				case "fidget":
					uicontroller.handImage.SetActive (true);
					break;
				case "Weapon":
					uicontroller.handImage.SetActive (true);
					break;
				case "SpPower":
					gameScript.StopPlayer ();
					gameScript.StartCoroutine (gameScript.EnableObjectiveTxt ());
					gameObject.SetActive (false);
					break;
				case "weaponCollected":
					gameScript.isWeaponCollected = true;
					uicontroller.handImage.SetActive (true);
					break;

			}
		}
	}
}
