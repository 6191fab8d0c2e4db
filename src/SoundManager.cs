/*
 * Keeps one music player across scene loads. The first instance persists and plays its AudioSource
 * after five seconds, and later copies destroy themselves in Awake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	static SoundManager instance = null;

	void Awake()
	{
		if (instance != null && instance != this)
		{
			Destroy(gameObject);
			return;
		}
		else
		{
			instance = this;
		}
		StartCoroutine(WaitForSound(5));
		DontDestroyOnLoad(gameObject);
	}

	IEnumerator WaitForSound(float time)
	{
		yield return new WaitForSeconds(time);
		GetComponent<AudioSource>().Play();
	}
}
