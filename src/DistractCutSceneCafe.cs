/*
 * Plays a one-time cutscene. After 5 s with player control and UI off, it freezes game time,
 * starts the tray prisoner walking and turns on LerpCamera. It then gives everything back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DistractCutSceneCafe : MonoBehaviour {
    public Transform cam;
    public Transform trayPrisoner;
    public ScriptManager mgr;
	// Use this for initialization
	void Start () {
        mgr.TogglePlayerThings(false);
        mgr.gameUIContainer.SetActive(false);
        StartCoroutine(Wait());
	}
	
	IEnumerator Wait () {
        yield return new WaitForSeconds(5f);
        Time.timeScale = 0;
        trayPrisoner.Rotate(new Vector3(0, 180f, 0));
        trayPrisoner.GetComponent<Animator>().SetBool("walk", true);
        cam.GetComponent<LerpCamera>().enabled = true;
        // This wait uses real time, because timeScale is 0 and a scaled wait would never end.
        yield return new WaitForSecondsRealtime(30f);
        Time.timeScale = 1f;
        mgr.gameUIContainer.SetActive(true);

        mgr.TogglePlayerThings(true);
        Destroy(this.gameObject);
	}
}
