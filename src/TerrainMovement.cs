/*
 * Scrolls the desert terrain by 0.5 units along z roughly every hundredth of a second. It keeps
 * the two environment pieces chained 360 units apart and parents the trailing piece to the desert,
 * and the coroutine restarts itself on each step instead of looping.
 */
using UnityEngine;
using System.Collections;

public class TerrainMovement : MonoBehaviour {

	private GameObject tempTerrain;
	public GameObject Env1;
	public GameObject Env2;
	public GameObject sampleDesert;
	public bool isPath1;
	public bool isPath2;
	private float timeVariable = 1f;
	// Use this for initialization
	void Start () {
		
		tempTerrain = sampleDesert;
		StartCoroutine (ChangeTerrainPosition());
	}
	
	IEnumerator ChangeTerrainPosition()
	{
		// WaitForSeconds resumes at most once per frame, so the real step rate is bounded by the
		// frame rate.
		yield return new WaitForSeconds (.01f);
		tempTerrain.transform.position += new Vector3 (0, 0, 0.5f);
		timeVariable += Time.deltaTime;
		if (isPath2) {
			Env1.transform.position = Env2.transform.position - new Vector3(0,0,360);
			Env1.transform.parent = sampleDesert.transform;
		} else if (isPath1) {
			Env2.transform.position = Env1.transform.position - new Vector3(0,0,360);
			Env2.transform.parent = sampleDesert.transform;
		}
		StartCoroutine (ChangeTerrainPosition());
	}
}
