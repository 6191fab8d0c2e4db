/*
 * Runs a tackle takedown when its button is pressed. It hides the button, turns off the police
 * FightingScript, marks the trigger used, moves the player to nearPos if set and plays the paired
 * tackle animations. Five seconds later, if canDie holds, it kills the police and waits three more
 * seconds. It then opens objectToOpen, sends each fighter in objectsToGather toward the police and
 * destroys the trigger. A TakeDownTrigger fills its fields each time the player enters it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TakeDownAttack : MonoBehaviour
{
	public GameObject objectToOpen;
	public Transform player;
	public Transform police;

	public Transform nearPos;

	public TakeDownTrigger triggerObject;

	public GameObject[] objectsToGather;

	public bool canDie = true;

	public void TackleAttack()
	{
		GetComponent<Image>().enabled = false;
		police.GetComponent<FightingScript>().enabled = false;

		triggerObject.isTriggered = true;

		if(nearPos)
			player.position = nearPos.position;

		player.LookAt(police);

		player.GetComponent<Animator>().SetTrigger("tackle");
		police.GetComponent<Animator>().SetTrigger("tackled");
		print("han");
		StartCoroutine(WaitForKilled());
	}
	IEnumerator WaitForKilled()
	{
		yield return new WaitForSeconds(5f);
		print("called");
		if (canDie)
		{
			police.GetComponent<FightingScript>().health = 0;
			police.GetComponent<FightingScript>().Die();
			yield return new WaitForSeconds(3f);
		}
		if(objectToOpen)
			objectToOpen.SetActive(true);

		if (objectsToGather.Length > 0)
		{
			GatherAround();
		}

		// Destroying the trigger ends this takedown for good; the next trigger shows the button
		// again.
		Destroy(triggerObject.gameObject);
	}

	void GatherAround()
	{
		foreach (GameObject go in objectsToGather)
		{
			print("kar diya");
			if(go.GetComponent<FightingScript>().splineObj)
			{ 
				go.GetComponent<FightingScript>().splineObj.Stop();
			}
			go.GetComponent<FightingScript>().otherTarget = police;
			go.GetComponent<FightingScript>().canReachToOtherTarget = true;
		}
	}
}
