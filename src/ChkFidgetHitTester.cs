/*
 * Unity component receiving trigger-enter callbacks from colliders entering its trigger.
 */
using UnityEngine;

public class ChkFidgetHitTester : MonoBehaviour
{
	private void OnTriggerEnter(Collider col)
	{
		if (col.tag == string.Empty)
		{
		}
	}

	private void Start()
	{
	}
}
