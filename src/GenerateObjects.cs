using UnityEngine;
using UnityEngine.AI;

public class GenerateObjects : MonoBehaviour
{
    public bool canTrigger = true;
    public Transform[] spawnPoints;
    public Transform[] parentObject;
    public Transform[] changePoints;
    public GameObject ObjectToGenerate;
    public GameObject finalPoint;
    public string[] triggers;
    public bool canChangeParent;

    private void Start()
    {
        // Spawning runs once, when the component starts.
        GenerateObject();
    }

    private void GenerateObject()
    {
        int p = 0;
        for (int i = 0; i < spawnPoints.Length; i++)
        {
            Vector3 pos = spawnPoints[i].position;
            GameObject obj = Instantiate(ObjectToGenerate, pos, Quaternion.identity);
            obj.SetActive(true);
            // Rotation is copied after instantiation, so each clone takes both position and facing
            // from its spawn point.
            obj.transform.rotation = spawnPoints[i].rotation;

            if (obj.GetComponent<FightingScript>())
            {
                obj.GetComponent<FightingScript>().objectToOpen = finalPoint;
            }

            if (canTrigger)
            {
                ChangeTriggers(obj);
            }
            if (canChangeParent)
            {
                obj.GetComponent<NavMeshAgent>().baseOffset = .62f;
                // p rises only after index 1, so spawns 0 and 1 go under parentObject[0] and every
                // later spawn under parentObject[1].
                obj.transform.parent = parentObject[p];
                if (i == 1) p++;
                // The prefab must carry a NavMeshAgent here; it is disabled after parenting.
                obj.GetComponent<NavMeshAgent>().enabled = false;
            }
        }
    }

    private void ChangeTriggers(GameObject enemy)
    {
        int p = 0;
        // p restarts at zero on every call, so each enemy gets triggers[0], and an empty array
        // changes nothing.
        if (p < triggers.Length)
        {
            enemy.GetComponent<ChangeAnimationState>().ChangeTrigger(triggers[p++]);
        }
    }
}
