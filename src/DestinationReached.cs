/*
 * Checkpoint trigger for the player. A middle checkpoint turns on the next task object and removes
 * itself. The final one completes the level through the ScriptManager, first playing the sit
 * animation on level 1.
 */
using UnityEngine;
using Invector.CharacterController;

public class DestinationReached : MonoBehaviour
{
    public GameObject nextTask;
    public GameObject Gm;
    public bool isFinalTask;
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            if (isFinalTask)
            {
                ScriptManager manager = Gm.GetComponent<ScriptManager>();
                if(manager.level == 1)
                {
                    other.GetComponent<Animator>().SetTrigger("sit");
                }
                    manager.LevelComplete();
            }
            else
            {
                if (other.CompareTag("Player"))
                {
                    // Replaces every constraint on the player's body with locks on rotation and
                    // vertical position.
                    other.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionY;
                }
                nextTask.SetActive(true);
                Destroy(this.gameObject);
            }
        }
    }
}
