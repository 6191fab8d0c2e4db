using UnityEngine;
using UnityEngine.UI;

public class TakeDownTrigger : MonoBehaviour {

	public GameObject btnTackle;
	public GameObject currentObject;

	public Transform player;
	public Transform police;
	public Transform nearPos;

	public bool isTriggered;

	TakeDownAttack takeDown;
	public bool canDieObject = true;


	// Use this for initialization
	void Start () {
		takeDown = btnTackle.GetComponent<TakeDownAttack>();
	}
	
	/// <summary>
	/// Only the assigned player, and only before the takedown starts, wires this guard into the
	/// shared tackle button.
	/// </summary>
	private void OnTriggerEnter(Collider other)
	{
		if(other.transform == player && !isTriggered)
		{
			btnTackle.SetActive(true);
			btnTackle.GetComponent<Image>().enabled = true;

			takeDown.player = player;
			takeDown.police = police;

			// currentObject keeps the button's previous value when unset here, so one trigger's
			// object could carry over to the next; nearPos is cleared when unset.
			if(currentObject)
				takeDown.objectToOpen = currentObject;

			takeDown.nearPos = nearPos;

			takeDown.canDie = canDieObject;

			takeDown.triggerObject = this;
		}
	}

	/// <summary>
	/// Hides the button when the player leaves, unless the tackle has already begun.
	/// </summary>
	private void OnTriggerExit(Collider other)
	{
		if (other.transform == player && !isTriggered)
		{
			btnTackle.SetActive(false);
		}
	}


}
