/*
 * Each frame this object is turned toward the first live entry in the ScriptManager's destinations
 * list. Its first child shows only while such a target exists.
 */
using UnityEngine;

public class FollowTarget : MonoBehaviour {
    public Transform Target;
    public GameObject GameManager;
	public GameObject destinationLight;
    void Update() {       
        SetTarget();
        transform.LookAt(Target);
        // Setting the z angle to zero keeps the pointer from rolling.
        transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, 0);
    }


    void SetTarget() {

        ScriptManager manager = GameManager.GetComponent<ScriptManager>();
        if (manager.destinations.Count > 0) 
        {
            // A destroyed destination at the head of the list is removed, so the pointer moves on
            // to the next one.
            if (manager.destinations[0] == null) {
                manager.destinations.RemoveAt(0);
            }
            if (manager.destinations.Count > 0) {
                Target = manager.destinations[0]; 
                transform.GetChild (0).gameObject.SetActive (true);
            }
            else {
                transform.GetChild (0).gameObject.SetActive (false);
            }
        } else {
            transform.GetChild (0).gameObject.SetActive (false);
        }
       
    }
}
