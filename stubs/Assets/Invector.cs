// Stand-in for the Invector Third Person / Melee Combat templates (controllers, AI, melee manager, Damage): a plain stand-in that keeps state and moves nothing; its melee manager hits the enemies in reach on each press of the "Attack" axis.
using System;
using UnityEngine;
using UnityEngine.Events;

namespace Invector.CharacterController
{
    public class vThirdPersonController : MonoBehaviour
    {
    }

    public class vTopDownController : vThirdPersonController
    {
        public bool stopMove;
        public bool LockMovement;
        public bool crouch;

        // The real controller's input sets crouch from its crouch button; here the host holds it with `axis Crouch 1`.
        void Update()
        {
            crouch = Input.GetAxis("Crouch") > 0;
        }
    }
}

namespace Invector
{
    /// <summary>
    /// Enemy AI: health, TakeDamage and the onDead event; it dies once when its health reaches 0.
    /// </summary>
    public class v_AIController : MonoBehaviour
    {
        public float health = 100f;
        public UnityEvent onDead = new UnityEvent();

        bool mDead;

        public bool isDead
        {
            get { return mDead; }
        }

        public void TakeDamage(Damage damage)
        {
            if (mDead || damage == null)
                return;
            health -= damage.damageValue;
            if (health <= 0f)
            {
                health = 0f;
                mDead = true;
                onDead.Invoke();
            }
        }
    }
}

[Serializable]
public class Damage
{
    public int damageValue;
}

public class vMeleeWeapon : MonoBehaviour
{
    public int combatID;
}

public class vMeleeManager : MonoBehaviour
{
    public vMeleeWeapon currentMeleeWeaponRA;
    public float hitReach = 2f;
    public Damage hitDamage = new Damage { damageValue = 25 };
    bool attacking;

    /// <summary>
    /// The real melee plays the attack from its attack button; here the host holds it with `axis Attack 1`.
    /// A press sets the Animator's InAttack and hits every enemy within hitReach once; letting go clears it.
    /// </summary>
    void Update()
    {
        bool pressed = Input.GetAxis("Attack") > 0;
        if (pressed == attacking)
            return;
        attacking = pressed;
        GetComponent<Animator>().SetBool("InAttack", pressed);
        if (pressed)
            foreach (Invector.v_AIController enemy in FindObjectsOfType<Invector.v_AIController>())
                if (Vector3.Distance(enemy.transform.position, transform.position) <= hitReach)
                    enemy.TakeDamage(hitDamage);
    }

    /// <summary>The real one refreshes the hit boxes of the held weapon; the stand-in has none.</summary>
    public void UpdateHandler()
    {
    }

    /// <summary>The combat id of the weapon in the right hand, 0 without one.</summary>
    public int GetCombatID()
    {
        return currentMeleeWeaponRA ? currentMeleeWeaponRA.combatID : 0;
    }
}
