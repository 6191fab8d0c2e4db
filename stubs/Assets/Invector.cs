// Stand-in for the Invector Third Person / Melee Combat templates (controllers, AI, melee manager, Damage): a plain stand-in that keeps state and moves nothing.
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
