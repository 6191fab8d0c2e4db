/*
 * Sneak-detection zone on an enemy's child object. While the player is inside,
 * GameScript.enemyGameobject holds the parent enemy, and leaving clears it. The first time the
 * player is inside without the Crouch animator flag, the parent's v_AIController is switched on.
 */
using Invector;
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.UI;

public class ChkPlayerSneaking : MonoBehaviour
{
	private void OnTriggerStay(Collider col)
	{
		if (col.tag == "Player") this.GS.enemyGameobject = base.gameObject.transform.parent.gameObject;
		if (col.tag == "Player" && !this.GS.Player.GetComponent<Animator>().GetBool("Crouch") && !this.isCrouchFalse)
		{
			this.isCrouchFalse = true;
			base.gameObject.transform.parent.GetComponent<v_AIController>().enabled = true;
		}
	}

	private void OnTriggerExit(Collider col)
	{
		if (col.tag == "Player") this.GS.enemyGameobject = null;
	}

	private void Start()
	{
		this.GS = GameObject.Find("GameScript").GetComponent<GameScript>();
		this.uicontroller = GameObject.Find("UIController").GetComponent<UIController>();
	}

	private GameScript GS;
	private UIController uicontroller;
	/// <summary>
	/// Latches after that first enable, and nothing here resets it.
	/// </summary>
	private bool isCrouchFalse;
}
