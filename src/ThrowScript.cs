/*
 * Spawns a copy of the game's sample cube above the player, launches it along a child direction
 * marker, then clears the game's throwing flag after two seconds.
 */
using System;
using System.Collections;
using UnityEngine;

public class ThrowScript : MonoBehaviour
{
    private GameScript GS;

    private void Start()
    {
        // Needs an object named GameScript in the scene, and Start must run before ThrowObject.
        this.GS = GameObject.Find("GameScript").GetComponent<GameScript>();
    }

    public void ThrowObject()
    {
        GameObject fidget = UnityEngine.Object.Instantiate(this.GS.sampleCube, this.GS.Player.transform.position + new Vector3(0f, 2f, 0f), this.GS.Player.transform.rotation);
        fidget.GetComponent<BoxCollider>().isTrigger = true;
        fidget.AddComponent<Rigidbody>();
        fidget.GetComponent<Rigidbody>().AddForce(this.GS.Player.transform.FindChild("fidgetDirection").transform.forward * this.GS.throwPower, ForceMode.Impulse);
        base.StartCoroutine(this.EnableThrowing());
    }

    private IEnumerator EnableThrowing()
    {
        yield return new WaitForSeconds(2f);
        this.GS.isFidgetThrowing = false;
    }
}
