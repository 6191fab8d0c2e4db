/*
 * Slides a door along +x and shows the hand prompt while the player is inside its trigger.
 * StartOpenDoorAnimation waits 0.3 s, then lets FixedUpdate move the door for 0.75 s.
 */
using UnityEngine;
using System.Collections;

public class OpenDoorScript : MonoBehaviour {

	private UIController uicontroller;
	private GameScript GS;
	public GameObject doorPArent;
	private bool isDoorOpen;

	void Start()
	{
		uicontroller = GameObject.Find ("UIController").GetComponent<UIController>();
		GS = GameObject.Find ("GameScript").GetComponent<GameScript>();
	}



	public void StartOpenDoorAnimation()
	{
		StartCoroutine (LerpPositionDoor ());
	}

	void OnTriggerEnter(Collider col)
	{
		if (col.tag == "Player") {
			uicontroller.handImage.SetActive (true);
		}
	}
	void OnTriggerExit(Collider col)
	{
		if (col.tag == "Player") {
			uicontroller.handImage.SetActive (false);
		}
	}

	IEnumerator LerpPositionDoor(){
		
		yield return new WaitForSeconds (0.3f);
		isDoorOpen = true;

		yield return new WaitForSeconds (0.75f);
		isDoorOpen = false;
		
	}

	void FixedUpdate () {
		if (isDoorOpen == true) {
			// Lerping toward a point 3 units ahead by deltaTime moves 3 × deltaTime per step, so
			// over 0.75 s the door drifts about 2.25 units at a steady rate.
			transform.position = Vector3.Lerp (transform.position, transform.position + new Vector3 (3, 0, 0), Time.deltaTime);
		}
	}
}
