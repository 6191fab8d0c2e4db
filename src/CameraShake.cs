/*
 * Jitters a transform around its local position while shakeDuration, set from outside, is above
 * zero, then puts it back.
 */
using System;
using UnityEngine;

public class CameraShake : MonoBehaviour
{

    public float shakeDuration;
    public float shakeAmount = 0.7f;
    public float decreaseFactor = 1.0f;

    public Transform camTransform;
   private Vector3 originalPos;

    void Awake() {
        if (camTransform == null) {
            camTransform =(Transform)GetComponent(typeof(Transform));
        }

    }

    void OnEnable()
    {
        // The rest position is taken each time the component is enabled, so the shake returns to
        // where the camera was at that moment.
        originalPos = camTransform.localPosition;
    }
    /// <summary>
    /// Update is called every frame, if the MonoBehaviour is enabled.
    /// </summary>
    void Update()
    {
        if (shakeDuration>0.0f)
        {          
            camTransform.localPosition = originalPos + UnityEngine.Random.insideUnitSphere * shakeAmount;
            // With a duration of 0.5 and decreaseFactor 1, the shake lasts about 0.5 s; a factor
            // of 2 halves that.
            shakeDuration -= Time.deltaTime * decreaseFactor;
        }
        else
        {
            shakeDuration = 0f;
            camTransform.localPosition = originalPos;
        }
    }
}
