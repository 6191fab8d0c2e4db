/*
 * Plays an alarm sound and calls every listed police guard to this object; a collider tagged
 * "Police" entering this trigger stops the sound again.
 */
using UnityEngine;

public class AlarmSystem : MonoBehaviour {

	public GameObject[] police;


	
	private void OnTriggerEnter(Collider other) {
		if(other.CompareTag("Police"))
			ToggleAlarm(false);
	}
	
	public void ToggleAlarm(bool currentState) {
		if(currentState) {
			GetComponent<AudioSource>().Play();
			GatherAround();
		} else {
			GetComponent<AudioSource>().Stop();
		}
	}

	/// <summary>
	/// Halts any spline patrol, then makes this transform each guard's other target so
	/// FightingScript walks it here.
	/// </summary>
	private void GatherAround() {
		foreach (GameObject p in police)
        {
			if (p.GetComponent<FightingScript>().splineObj)
				p.GetComponent<FightingScript>().splineObj.Stop();
			p.GetComponent<FightingScript>().otherTarget = this.transform;
			p.GetComponent<FightingScript>().canReachToOtherTarget = true;
        }
	}
}
