/*
 * Steers a NavMeshAgent character and sets its Animator's Walking and AxisY values according to
 * FollowObject, whose name or tag picks the behaviour. "CivilPath" loops through waypoints,
 * "Level1Path" walks them once, "Player" targets are chased and attacked, and "Stick", "Usable"
 * and "ManagerFollowTAG" targets are walked to. Childindex holds the current waypoint child and is
 * shared by Start and Update. Agents not marked police also walk to any point clicked on screen.
 */
using UnityEngine;
using System.Collections;

public class NavAgentMove : MonoBehaviour {

	private UnityEngine.AI.NavMeshAgent agent;
	public GameObject FollowObject;
	public bool police;
	private Animator anim;
	private float distanceToFollow;
	private GameObject objectToFollow;
	/// <summary>
	/// Index of the waypoint child of FollowObject the agent is currently heading for.
	/// </summary>
	private int Childindex;
	/// <summary>
	/// Seconds spent within stopping distance of a Player target; reset to zero whenever the agent
	/// is out of range.
	/// </summary>
	private float timeStay;
	private GameScript gameScript;

	void Start () {

		agent = this.GetComponent<UnityEngine.AI.NavMeshAgent>();
		anim = gameObject.GetComponent<Animator> ();

		if (FollowObject != null) {
			if (FollowObject.name == "Level1Path") {
				Childindex = 0;
				agent.SetDestination (FollowObject.transform.GetChild (Childindex).transform.position);
			}

			if (FollowObject.name == "CivilPath") {
				// Civilians start at a random waypoint; the int overload of Random.Range excludes
				// its maximum, so the index is a valid child index.
				Childindex = Random.Range (0, FollowObject.transform.childCount);
				agent.SetDestination (FollowObject.transform.GetChild (Childindex).transform.position);
			}
		}
	}

	/// <summary>
	/// Stops and faces FollowObject once inside the agent's stopping distance; otherwise it
	/// re-targets FollowObject's current position and plays the walk animation.
	/// </summary>
	void MoveAgentOnNavmesh()
	{
			if (Vector3.Distance (FollowObject.transform.position, gameObject.transform.position) <= agent.stoppingDistance) {
			transform.LookAt (new Vector3 (FollowObject.transform.position.x, transform.position.y, FollowObject.transform.position.z));
			if (Application.loadedLevel != 1) {
				anim.SetBool ("Walking", false);
				anim.SetFloat ("AxisY", 0f);
				}
				anim.SetBool ("Walking", false);
				anim.SetFloat ("AxisY", 0f);
		} else {
			print ("in animation walking");
			agent.SetDestination (FollowObject.transform.position);
			anim.SetBool ("Walking", true);
			anim.SetFloat ("AxisY", 1f);
		}
	}

	/// <summary>
	/// After 2 s it ends the attack animation and marks the player Dead, then after 3 more seconds
	/// it reports the level as failed.
	/// </summary>
	IEnumerator PlayerDamage()
	{
		yield return new WaitForSeconds (2f);
		gameScript = GameObject.Find ("GameScript").GetComponent<GameScript> ();
		anim.SetBool ("Attack1", false);

		gameScript.Player.GetComponent<Animator> ().SetBool ("Dead", true);

		yield return new WaitForSeconds (3f);
		GameObject.Find ("UIController").GetComponent<UIController> ().LevelFail ();
		print ("********** LEVEL FAILED ********** ");
	}

	/// <summary>
	/// Re-targets the player every frame and only attacks after the agent has stayed in range for
	/// more than one second.
	/// </summary>
	void BossRunning()
	{
		print ("timeStay" + timeStay);
		agent.SetDestination(FollowObject.transform.position);
		if (Vector3.Distance (FollowObject.transform.position, gameObject.transform.position) <= agent.stoppingDistance) {
			transform.LookAt (new Vector3 (FollowObject.transform.position.x, transform.position.y, FollowObject.transform.position.z));
			anim.SetFloat ("AxisY", 0f);
			timeStay += Time.deltaTime;
			if (timeStay > 1f) {
				anim.SetBool ("Attack1", true);
				StartCoroutine (PlayerDamage ());
				// Retagging the target means Update no longer sends it to BossRunning on the
				// following frames.
				FollowObject.tag = "Weapon";
			}
		} else {
			timeStay = 0;
			anim.SetFloat ("AxisY", 1f);
			anim.SetBool ("Walking", true);
		}
	}

	/// <summary>
	/// With four waypoints, reaching child 3 within 2 units wraps the index back to 0, so civilians
	/// patrol in a loop.
	/// </summary>
	void MoveOnPAthCivilians()
	{
		if (FollowObject.name == "CivilPath") {
			anim.SetBool ("Walking", true);
			anim.SetFloat ("AxisY", 1f);
			agent.SetDestination (FollowObject.transform.GetChild (Childindex).transform.position);
			transform.LookAt (new Vector3 (FollowObject.transform.GetChild (Childindex).transform.position.x, transform.position.y, FollowObject.transform.GetChild (Childindex).transform.position.z));
			print ("Distance ?" + Vector3.Distance (transform.position, FollowObject.transform.GetChild (Childindex).transform.position));
			if (Vector3.Distance (transform.position, FollowObject.transform.GetChild (Childindex).transform.position) < 2f) {

				Childindex++;
				if (Childindex >= FollowObject.transform.childCount) {
					Childindex = 0;
				}
				agent.SetDestination (FollowObject.transform.GetChild (Childindex).transform.position);
				transform.LookAt (new Vector3 (FollowObject.transform.GetChild (Childindex).transform.position.x, transform.position.y, FollowObject.transform.GetChild (Childindex).transform.position.z));
				anim.SetBool ("Walking", true);
				anim.SetFloat ("AxisY", 1f);
				}
		}

	}



	void Update () {

		// The click is raycast from the main camera, and the agent's destination becomes the hit
		// point.
		if (!police) {
				if (Input.GetMouseButtonDown (0)) {
						RaycastHit hit;
						Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
						if (Physics.Raycast (ray, out hit)) {
								agent.SetDestination (hit.point);
						}
				}
		}
		if (FollowObject) {
			// Runs every frame but only acts when the path is named "CivilPath".
			MoveOnPAthCivilians();
			if (FollowObject.tag == "Stick") {
				agent.SetDestination (FollowObject.transform.position);

					if (Vector3.Distance (transform.position, FollowObject.transform.position) < 2f) {
						anim.SetBool ("Walking", false);
						anim.SetFloat ("AxisY", 0f);
					} else {
						anim.SetBool ("Walking", true);
						anim.SetFloat ("AxisY", 1f);
					}

			}

			// Returning here keeps the path, Usable and manager branches from also steering the
			// boss this frame.
			if (FollowObject.tag == "Player") {
				BossRunning ();
				return;
			}


			if (FollowObject.name == "Level1Path") {
				anim.SetBool ("Walking", true);
				anim.SetFloat ("AxisY", 1f);
				// At the last waypoint the index is clamped to childCount - 1 and the agent stops.
				// If that waypoint is "finalGObject", the agent runs to "finalGObjectRunDest" and
				// the level fails.
				if (Vector3.Distance (transform.position, FollowObject.transform.GetChild (Childindex).transform.position) < 2f) {
					Childindex++;
					if (Childindex >= FollowObject.transform.childCount) {
						Childindex = FollowObject.transform.childCount - 1;

						anim.SetBool ("Walking", false);
						anim.SetFloat ("AxisY", 0f);
						if (FollowObject.transform.GetChild (Childindex).transform.name == "finalGObject") {
							anim.SetFloat ("AxisY", 1f);
							FollowObject = GameObject.Find ("finalGObjectRunDest");
							agent.SetDestination (GameObject.Find ("finalGObjectRunDest").transform.position);

							GameObject.Find ("UIController").GetComponent<UIController> ().LevelFail ();
						}
						return;
					} else {
						agent.SetDestination (FollowObject.transform.GetChild (Childindex).transform.position);
						transform.LookAt (new Vector3 (FollowObject.transform.GetChild (Childindex).transform.position.x, transform.position.y, FollowObject.transform.GetChild (Childindex).transform.position.z));
						anim.SetBool ("Walking", true);
						anim.SetFloat ("AxisY", 1f);

					}
				}
			}

			// The destination is issued once, then FollowObject is replaced and the frame ends, so
			// later branches do not run on it.
			if (FollowObject.tag == "Usable") {
				agent.SetDestination (FollowObject.transform.position);
				transform.LookAt (new Vector3 (FollowObject.transform.position.x, transform.position.y, FollowObject.transform.position.z));

				anim.SetBool ("Walking", true);
				anim.SetFloat ("AxisY", 1f);
				FollowObject = GameObject.Find (string.Empty);
				return;
			}
			// When the agent comes within 2 units of its first target, it is redirected to
			// "managerDest2". When FollowObject is "managerDest2", the destination is set and
			// FollowObject is replaced straight away.
			if (FollowObject.tag == "ManagerFollowTAG") {
				agent.SetDestination (FollowObject.transform.position);
				transform.LookAt (new Vector3 (FollowObject.transform.position.x, transform.position.y, FollowObject.transform.position.z));

				anim.SetBool ("Walking", true);
				anim.SetFloat ("AxisY", 1f);

				if (FollowObject.name == "managerDest2"){
					FollowObject = GameObject.Find (string.Empty);
					return;
				}
				if (Vector3.Distance(transform.position , FollowObject.transform.position) < 2f)
				{
					if (FollowObject.name == "managerDest2"){
						gameObject.GetComponent<NavAgentMove> ().enabled = false;
					}else {
						FollowObject = GameObject.Find ("managerDest2");
					}

					transform.LookAt(new Vector3(FollowObject.transform.position.x , transform.position.y , FollowObject.transform.position.z));
					anim.SetBool ("Walking", false);
					anim.SetFloat ("AxisY", 0f);
				}
			}

		} 
	}
}
