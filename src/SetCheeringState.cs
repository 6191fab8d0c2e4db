/*
 * After a random wait of one, two or three whole seconds, sets the Animator's cheeringFlag.
 */
using UnityEngine;
using System.Collections;

public class SetCheeringState : MonoBehaviour {

	void Start () {
		StartCoroutine (SetCheerFlag());
	}

	IEnumerator SetCheerFlag(){
		yield return new WaitForSeconds (Random.Range (1, 4));
		this.GetComponent<Animator> ().SetBool ("cheeringFlag", true);
	}
}
