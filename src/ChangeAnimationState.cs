/*
 * Fires an Animator trigger on this object by its name.
 */
using UnityEngine;

public class ChangeAnimationState : MonoBehaviour {
    public void ChangeTrigger(string triggerName) {
        GetComponent<Animator>().SetTrigger(triggerName);
    }
}
