/*
 * Sends this character's AICharacterControl walking to a random child of TargetToFollowParent,
 * then once a second checks whether it is within 2.5 units of its target and, if so, retargets it
 * to the next child in order, wrapping back to the first.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.Characters.ThirdPerson;

public class AssignCivilPath : MonoBehaviour
{

    private GameScript gameScript;

    public GameObject TargetToFollowParent;
    /// <summary>
    /// Cycle position among the children; it starts at 0 whatever child Start picked, so the first
    /// arrival always moves on to child 1.
    /// </summary>
    int index = 0;
    // Use this for initialization
    void Start()
    {
        gameScript = GameObject.Find("GameScript").GetComponent<GameScript>();
        gameObject.GetComponent<AICharacterControl>().target = TargetToFollowParent.transform.GetChild(Random.Range(0, TargetToFollowParent.transform.childCount));

        StartCoroutine(ChkCivilDistance());
    }

    IEnumerator ChkCivilDistance()
    {

        yield return new WaitForSeconds(1);

        print(Vector3.Distance(gameObject.transform.position, gameObject.GetComponent<AICharacterControl>().target.transform.position));
        if (Vector3.Distance(gameObject.transform.position, gameObject.GetComponent<AICharacterControl>().target.transform.position) < 2.5f)
        {
            index++;

            if (index >= TargetToFollowParent.transform.childCount)
            {
                index = 0;
            }

            gameObject.GetComponent<AICharacterControl>().target = TargetToFollowParent.transform.GetChild(index);
        }


        // Starting a fresh run after the one-second wait keeps the check repeating.
        StartCoroutine(ChkCivilDistance());
    }
}
