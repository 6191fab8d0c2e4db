/*
 * Moves the object each frame along a direction picked once at start, at speed units per second,
 * optionally adding gravity.
 */
using UnityEngine;

public class CFX_Demo_RandomDirectionTranslate : MonoBehaviour
{
	public float speed = 30;
	public bool gravity = false;
	public Vector3 axis = Vector3.forward;
	public Vector3 baseDir = Vector3.zero;
	
	private Vector3 dir;
	
	void Start()
	{
        // The normalized random vector is masked per axis by axis, then offset by baseDir; with
        // the default forward axis only z survives.
        dir = new Vector3(Random.Range(0f, 360f), Random.Range(0f, 360f), Random.Range(0f, 360f)).normalized;
        dir.Scale(axis);
        dir += baseDir;
	}

    void Update()
    {
        transform.Translate(dir * speed * Time.deltaTime);

        if (gravity)
            transform.Translate(Physics.gravity * Time.deltaTime);
    }
}
