/*
 * Tells TerrainMovement which of two paths this object is on: entering a trigger named
 * PAth1Collider or PAth2Collider sets that path's flag and clears the other; other names change
 * nothing.
 */
using UnityEngine;

public class ChkPathPosition : MonoBehaviour
{

    private TerrainMovement TM;
    // Use this for initialization
    void Start()
    {
        TM = GameObject.Find("TerrainMove").GetComponent<TerrainMovement>();
    }

    void OnTriggerEnter(Collider col)
    {
        print("ColliderName ? : " + col.name);
        if (col.name == "PAth1Collider")
        {
            TM.isPath1 = true;
            TM.isPath2 = false;
        }
        if (col.name == "PAth2Collider")
        {
            TM.isPath1 = false;
            TM.isPath2 = true;
        }
    }
}
