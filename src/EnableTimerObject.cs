/*
 * Hides its own object at start on every level except level 3, so it only appears there.
 */
using UnityEngine;

public class EnableTimerObject : MonoBehaviour {

    private GameScript gameScript;
	// Use this for initialization
	void Start () {
	
        gameScript = GameObject.Find("GameScript").GetComponent<GameScript>();
        if (gameScript.levelNumber != 3)
        {

            gameObject.SetActive(false);
        }
	}
	

}
