using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
    // The target we are following
    public Transform target;

    public float angle;

    /// <summary>
    /// Set by CameraShake itself while canShake is on; true means the camera is lifting this frame.
    /// </summary>
    public bool shakeNow;

    public bool canShake;

    public float distance = 10.0f;
    // the height we want the camera to be above the target 

    public float height = 5.0f;
    
    public float heightDamping = 2.0f;
    public float rotationDamping = 3.0f;

    public float viewAngle = 24;

    /// <summary>
    /// Added to the camera height each shaking frame, not a maximum offset.
    /// </summary>
    float shakeAmount = 0.0015f;
    float shakeTime = 0.5f;
    public float sensitivity = 2f;

    private void Start()
    {
        StartCoroutine(WaitForPlayerActivation());
    }

    void Update()
    {
        float x = CFInput.GetAxis("Mouse X");

        // This yaw is later replaced in LateUpdate, so touch turning only persists once
        // rotationDamping is zero.
        transform.Rotate(new Vector3(0f, x * sensitivity * Time.deltaTime, 0f));
    }

    void LateUpdate()
    {


        // Early out if we don't have a target

        if (!target)
            return;

        // angle offsets the desired yaw from the target's facing; 180 would put the camera in
        // front.
        float wantedRotationAngle = target.eulerAngles.y + angle;

        float wantedHeight = target.position.y + height;

        float currentRotationAngle = transform.eulerAngles.y;

        float currentHeight = transform.position.y;

        // Damp the rotation around the y-axis

        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

        // Damp the height

        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);


        // Convert the angle into a rotation

        Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

        // Set the position of the camera on the x-z plane to:

        // distance meters behind the target

        transform.position = target.position;

        // Offsets by distance along the damped yaw, so with angle 0 the camera sits directly
        // behind the target.
        transform.position -= currentRotation * Vector3.forward * (distance);

        // Set the height of the camera

        transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);

        // Always look at the target

        transform.LookAt(target);

        // Overrides the pitch LookAt just set, so the camera always tilts down by viewAngle
        // degrees whatever the height difference.
        transform.localEulerAngles = new Vector3(viewAngle, transform.localEulerAngles.y, transform.localEulerAngles.z);

        if (canShake)
        {
            CameraShake();
        }
    }

    void CameraShake()
    {
        if (shakeNow)
        {
            transform.localPosition += Vector3.up * shakeAmount;
        }
        shakeTime -= Time.deltaTime;
        // Cycle: 0.5 s still, then 0.5 s lifting by shakeAmount every frame, then reset; the lift
        // accumulates and is not undone here.
        if (shakeTime <= 0f)
        {
            shakeNow = true;
            if (shakeTime <= -0.5f)
            {
                shakeNow = false;
                shakeTime = 0.5f;
            }
        }
    }
    IEnumerator WaitForPlayerActivation()
    {
        yield return new WaitForSeconds(.6f);
        // After 0.6 s the camera stops following the target's yaw and keeps whatever rotation it
        // has, leaving turning to touch input.
        rotationDamping = 0f;
    }

}
