/*
 * Walks this character to Nexttarget once isMoingStart is set. Each frame it faces the target and
 * steps toward it. Within 1 unit it clears the flag and returns the animator to idle.
 */
using UnityEngine;

public class MoveGangster : MonoBehaviour
{
	private void EnableMoving()
	{
		if (!this.isAnimFlag)
		{
			base.GetComponent<Animator>().SetFloat("AxisY", 1f);
			base.GetComponent<Animator>().SetBool("Walking", true);
			this.isAnimFlag = true;
		}
	}

	private void Update()
	{
		if (this.isMoingStart)
		{
			this.EnableMoving();
			base.transform.LookAt(this.Nexttarget.transform);
			// The step is 3 units per second, which is 0.05 per frame at 60 fps, and MoveTowards
			// never steps past the target.
			base.transform.position = Vector3.MoveTowards(base.transform.position, this.Nexttarget.transform.position, Time.deltaTime * 3f);
			MonoBehaviour.print("distanceBoss ?" + Vector3.Distance(base.transform.position, this.Nexttarget.transform.position));
			if (Vector3.Distance(base.transform.position, this.Nexttarget.transform.position) < 1f)
			{
				this.isMoingStart = false;
				base.GetComponent<Animator>().SetFloat("AxisY", 0f);
				base.GetComponent<Animator>().SetBool("Walking", false);
			}
		}
	}

	private bool isAnimFlag;

	public GameObject Nexttarget;

	public bool isMoingStart;
}
