using UnityEngine;

/// <summary>
/// Cutscene camera: while enabled it moves and turns toward the target in real time, so it also
/// runs while timeScale is 0.
/// </summary>
public class LerpCamera : MonoBehaviour {
    public Transform target;
    public float speed = 1f;

    void Update() {
        if (target == null) {
            return;
        }
        float step = speed * Time.unscaledDeltaTime;
        transform.position = Vector3.Lerp(transform.position, target.position, step);
        transform.rotation = Quaternion.Lerp(transform.rotation, target.rotation, step);
    }
}
