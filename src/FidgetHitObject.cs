/*
 * Applies a hit to the trigger it enters. An Enemy-tagged object gets TakeDamage with the damage
 * value. A Painting plays its death trigger, stops NavAgentMove and starts level completion. A
 * doorLEvel6 object starts its animator, sets the first level-6 gangster walking and completes the
 * level.
 */
using System;
using UnityEngine;

public class FidgetHitObject : MonoBehaviour
{
	private void OnTriggerEnter(Collider col)
	{
		MonoBehaviour.print("FidgetHitted" + col.tag);
		if (col.tag == "Enemy")
		{
			col.gameObject.transform.SendMessage("TakeDamage", this.damage, SendMessageOptions.DontRequireReceiver);
		}
		if (col.tag == "Painting")
		{
			col.gameObject.GetComponent<Animator>().SetTrigger("IsDead");
			col.gameObject.GetComponent<NavAgentMove>().enabled = false;
			GameObject.Find("GameScript").GetComponent<GameScript>().LevelCompStart();
		}
		if (col.gameObject.name.Contains("doorLEvel6"))
		{
			col.gameObject.GetComponent<Animator>().enabled = true;
			GameObject.Find("GameScript").GetComponent<GameScript>().level6Assets.transform.GetChild(0).GetComponent<MoveGangster>().isMoingStart = true;
			GameObject.Find("GameScript").GetComponent<GameScript>().LevelCompStart();
		}
		// Weapon-tagged colliders leave the object alive, and any other contact, matched above or
		// not, destroys it.
		if (col.tag != "Weapon")
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	public Damage damage;
}
