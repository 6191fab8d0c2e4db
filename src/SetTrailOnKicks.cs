/*
 * Animation-event handlers turn on a smoke trail for a kick, punch or sword move, then start a
 * coroutine that turns it off after a delay. The sword move also enables the sword's sphere
 * collider and a second trail, and both are cleared when its timer ends.
 */
using System.Collections;
using PigeonCoopToolkit.Effects.Trails;
using UnityEngine;

public class SetTrailOnKicks : MonoBehaviour
{
    public GameObject comboKickRay;

    public GameObject punchTrail;

    public GameObject SpKickRay;

    public GameObject SwordRay;

    public GameObject swordPlayer;

    public void ComboKickTrail()
    {
        this.comboKickRay.GetComponent<SmokeTrail>().Emit = true;
        base.StartCoroutine(this.DisableRay(this.comboKickRay));
    }

    public void SpecialKickTrail()
    {
        this.SpKickRay.GetComponent<SmokeTrail>().Emit = true;
        base.StartCoroutine(this.DisableRay(this.SpKickRay));
    }

    public void FirstPuchTrail()
    {
        this.punchTrail.GetComponent<SmokeTrail>().Emit = true;
        base.StartCoroutine(this.DisableRay(this.punchTrail));
    }

    public void SwordTrail()
    {
        this.swordPlayer.GetComponent<SphereCollider>().enabled = true;
        this.SwordRay.GetComponent<SmokeTrail>().Emit = true;
        this.SwordRay.GetComponent<Trail>().Emit = true;
        base.StartCoroutine(this.DisableRay(this.SwordRay));
    }

    private IEnumerator DisableRay(GameObject trail)
    {
        // The punch trail lasts 0.7 seconds; every other trail lasts 2 seconds.
        if (trail == this.punchTrail)
        {
            yield return new WaitForSeconds(0.7f);
        }
        else
        {
            yield return new WaitForSeconds(2f);
        }
        trail.GetComponent<SmokeTrail>().Emit = false;
        // Only the sword has the extra trail and collider to reset; if SwordTrail fires again
        // first, the earlier coroutine still disables them on its own schedule.
        if (trail == this.SwordRay)
        {
            trail.GetComponent<Trail>().Emit = false;
            this.swordPlayer.GetComponent<SphereCollider>().enabled = false;
        }
    }
}
