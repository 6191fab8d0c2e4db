/*
 * Spins the object by rotation degrees per second, in local or world space.
 */
using UnityEngine;

public class CFX_AutoRotate : MonoBehaviour
{
	public Vector3 rotation = new Vector3 (0f, 0f, 0f);
	public Space space = Space.Self;
	
	void Update () {
		
		transform.Rotate( rotation * Time.deltaTime, space );
	}
}
