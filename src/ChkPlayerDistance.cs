/*
 * Checks once a second whether the player is within 3 units and not already following; if so the
 * person stops and shows its DialoguePosition marker, otherwise it walks on. A vehicle entering
 * its trigger plays the death animation, stops it, disables its box collider and fails the level
 * two seconds later.
 */
using UnityEngine;
using System.Collections;

public class ChkPlayerDistance : MonoBehaviour
{

    private GameScript GS;
    private UIController uicontroller;
    // Use this for initialization
    void Start()
    {
        GS = GameObject.Find("GameScript").GetComponent<GameScript>();
        uicontroller = GameObject.Find("UIController").GetComponent<UIController>();

        StartCoroutine(ChkPlayerDistanceWithPerson());
    }


    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Vehicle")
        {
            GetComponent<Animator>().SetTrigger("IsDead");
            // Ends the distance check, so nothing resumes the dead person.
            StopAllCoroutines();
            StopPerson();

            StartCoroutine(ChkLevelFail());
            GetComponent<BoxCollider>().enabled = false;
        }
    }

    IEnumerator ChkLevelFail()
    {

        yield return new WaitForSeconds(2);

        uicontroller.LevelFail();
    }
    /// <summary>
    /// Each run waits a second, then starts the next, so polling continues until StopAllCoroutines
    /// ends it.
    /// </summary>
    public IEnumerator ChkPlayerDistanceWithPerson()
    {

        yield return new WaitForSeconds(1);
        print("in couroutine");
        if ((Vector3.Distance(transform.position, GS.Player.transform.position) < 3f) && (!GS.isPlayerFollowing))
        {
            StopPerson();
        }
        else
        {
            ResumePerson();
        }

        StartCoroutine(ChkPlayerDistanceWithPerson());
    }


    /// <summary>
    /// Halts the agent and the AI controller's coroutines; ResumePerson resumes only the agent and
    /// hides the marker, leaving those coroutines stopped.
    /// </summary>
    public void StopPerson()
    {

        GetComponent<UnityStandardAssets.Characters.ThirdPerson.AICharacterControl>().StopAllCoroutines();
        GetComponent<UnityEngine.AI.NavMeshAgent>().Stop();
        transform.FindChild("DialoguePosition").GetComponent<MeshRenderer>().enabled = true;
    }
    public void ResumePerson()
    {

        GetComponent<UnityEngine.AI.NavMeshAgent>().Resume();
        transform.FindChild("DialoguePosition").GetComponent<MeshRenderer>().enabled = false;
    }


}
