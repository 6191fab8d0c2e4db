using UnityEngine;

public class CFX_Demo_RotateCamera : MonoBehaviour
{
	/// <summary>
	/// Public variable in order to stop the rotation from external scripts (no need to get a component reference then)
	/// </summary>
	public static bool rotating = true;
    public Transform rotationCenter;
    
    /// <summary>
    /// Degrees per second around the world up axis.
    /// </summary>
    public float speed = 30;
	
	void Update()
    {
		
        // rotationCenter must be assigned while rotating is true.
        if(rotating)
            transform.RotateAround(rotationCenter.position, Vector3.up, speed * Time.deltaTime);
    }
}
