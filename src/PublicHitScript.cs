using Invector;
using Invector.CharacterController;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PublicHitScript : MonoBehaviour
{
	private void OnTriggerEnter(Collider col)
	{
		if (col.transform.parent != null)
		{
			MonoBehaviour.print("ParentTaG?" + col.transform.parent.tag);
		}
		MonoBehaviour.print("rootTaG?" + col.transform.root.tag);
		// The root tag is checked so any collider under the player counts. A hit counts only while
		// the player's Animator has InAttack set, and only once: a dead person is not hit again.
		if (col.transform.root && col.transform.root.tag == "Player" && this.GS.Player.GetComponent<Animator>().GetBool("InAttack") && !base.GetComponent<Animator>().GetBool("PersonDead"))
		{
			MonoBehaviour.print("you killed wrong dude");
			base.GetComponent<Animator>().SetTrigger("IsDead");
			base.GetComponent<Animator>().SetBool("PersonDead", true);
			base.StartCoroutine(this.CallLevelFail());
		}
	}

	private IEnumerator CallLevelFail()
	{
		// The fail screen appears 3 seconds after the hit, while the death animation plays.
		yield return new WaitForSeconds(3f);
		this.uicontroller.LevelFail();
	}

	private void Start()
	{
		this.GS = GameObject.Find("GameScript").GetComponent<GameScript>();
		this.uicontroller = GameObject.Find("UIController").GetComponent<UIController>();
	}

	private GameScript GS;
	private UIController uicontroller;
}
