/*
 * Changes a SmoothFollow camera when a wall stands behind the player. A ray cast backward from
 * above the player switches to the changed height, distance and angle when it hits an object
 * tagged "wall". When the ray hits nothing, the values read from SmoothFollow at start come back.
 * The player is looked up 0.2 s after Start, and Update does nothing until then.
 */
using UnityEngine;
using System.Collections;

public class CameraCollision : MonoBehaviour {
    private Vector3 pos;
    private bool hittingWall;
    public float changedHeight, changedDistance, changedAngle;
    public float currentHeight, currentDistance, currentAngle;
    private GameObject player;
    private float dist;
    private RaycastHit hitInfo;
	// Use this for initialization
	void Start () {
        StartCoroutine(WaitForPlayerActivation());
        // This runs before the coroutine's wait ends, so the saved values are SmoothFollow's scene
        // settings.
        GetCurrentCameraSettings();
	}
	
	// Update is called once per frame
	void Update () {
        if (!player) return;

        Vector3 back = player.transform.TransformDirection(Vector3.back);
        // The ray starts at offset (0, 2, 1) in world axes from the player and reaches 4.5 units
        // along the player's backward direction.
        if (Physics.Raycast(player.transform.position+ new Vector3(0, 2f,1f), back, out hitInfo, 4.5f)) {
            Debug.DrawRay(player.transform.position + new Vector3(0, 2f, 1f), back);
            print(hitInfo.transform);
            if (hitInfo.transform.gameObject.tag.Equals("wall") || hitInfo.transform.tag.Equals("Player")) {
                if(hitInfo.transform.gameObject.tag.Equals("wall")) {
                    hittingWall = true;
                    SetCamera(changedHeight, changedDistance, changedAngle);
                }
                
            }
        } else {
            hittingWall = false;
            SetCamera(currentHeight, currentDistance, currentAngle);
        }
	}

    private void SetCamera(float height, float dist,float angle) {
        SmoothFollow follow = GetComponent<SmoothFollow>();
        // When the follow target is named "Origin" and no wall is hit, fixed values replace the
        // requested ones: height 0.5, distance 1, angle 3.
        if (follow.target.gameObject.name.Equals("Origin") && !hittingWall) {
            SetCameraValues(0.5f, 1f, 3f);
        } else {
            SetCameraValues(height, dist, angle);
        }       
    }
    private void GetCurrentCameraSettings() {
        SmoothFollow follow = GetComponent<SmoothFollow>();
        currentHeight = follow.height;
        currentDistance = follow.distance;
        currentAngle = follow.viewAngle;
    }

    private void SetCameraValues(float height, float dist, float angle) {
        SmoothFollow follow = GetComponent<SmoothFollow>();
        follow.distance = dist;
        follow.height = height;
        follow.viewAngle = angle;
        
    }

    IEnumerator WaitForPlayerActivation() {
         yield return new WaitForSeconds(0.2f);
       
            player = GameObject.FindGameObjectWithTag("Player");
    }
}
