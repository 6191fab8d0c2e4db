/*
 * Equips and unequips melee weapons: Switch_Weapon steps a slot index through bare hands and then
 * each of the first Used_Weapon slots, shows only that slot's handler and in-hand objects, and
 * hands its vMeleeWeapon to meleeManager. The attack button sprite follows as sword or punch, and
 * each change broadcasts SetCombatID with the manager's new combat ID.
 */
using UnityEngine;
using UnityEngine.UI;

public class Attack_System : MonoBehaviour {

    public GameObject[] WeaponsHandlers;
    public GameObject[] WeaponsInHand;
    public vMeleeManager meleeManager;
    public Image Attack_Image;
    public Sprite Punch_Sprite;
    public Sprite Sword_Sprite;
    public int Used_Weapon = 1;
    /// <summary>
    /// -1 means bare hands; otherwise an index into WeaponsHandlers and WeaponsInHand, which both
    /// need at least Used_Weapon entries.
    /// </summary>
    int CurrentIndex = -1;
    GameObject CurrentWeapon;

    public void Switch_Weapon()
    {
        if(CurrentIndex == -1)
        {
            CurrentIndex = CurrentIndex+1;
            CurrentWeapon = WeaponsInHand[CurrentIndex];
        }
        else
        {
            // Example with Used_Weapon 2: index 0 goes to 1, and index 1, the last slot, goes back
            // to -1. With Used_Weapon 1 each call toggles between -1 and 0.
            for (int i = 0; i < Used_Weapon; i++)
            {
              
                if (CurrentIndex == i)
                {
                    if(CurrentIndex+1 == Used_Weapon)
                    {
                        CurrentIndex = -1;
                        CurrentWeapon = null;
                    }
                    else
                    {
                        CurrentIndex = i + 1;
                        CurrentWeapon = WeaponsInHand[i + 1];
                        break;
                    }
                }
            }
        }
        // Everything is hidden first so at most one slot stays shown.
        for (int i = 0; i < Used_Weapon; i++)
        {
            
            WeaponsHandlers[i].SetActive(false);
            WeaponsInHand[i].SetActive(false);
        }
        if(CurrentIndex != -1)
        {
            WeaponsHandlers[CurrentIndex].SetActive(true);
            WeaponsInHand[CurrentIndex].SetActive(true);
            
        }
        meleeManager.UpdateHandler();
        SetWeaponCharacterstics();
    }
    /// <summary>
    /// Shows and arms slot 0 directly without touching CurrentIndex, so a later Switch_Weapon
    /// continues from the old index.
    /// </summary>
    public void SwordToggle()
    {      
        NoWeapon();
        meleeManager.UpdateHandler();
        WeaponsHandlers[0].SetActive(true);
        WeaponsInHand[0].SetActive(true);
        meleeManager.currentMeleeWeaponRA = WeaponsInHand[0].GetComponentInChildren<vMeleeWeapon>();
        SendMessage("SetCombatID", meleeManager.GetCombatID(), SendMessageOptions.DontRequireReceiver);
    }
    void SetWeaponCharacterstics()
    {
        if (CurrentIndex != -1)
        {
            if(Attack_Image != null)
            {
                Attack_Image.sprite = Sword_Sprite;
            }
            meleeManager.currentMeleeWeaponRA = WeaponsInHand[CurrentIndex].GetComponentInChildren<vMeleeWeapon>();
            SendMessage("SetCombatID", meleeManager.GetCombatID(), SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            if (Attack_Image != null)
            {
                Attack_Image.sprite = Punch_Sprite;
            }
            NoWeapon();
        }
    }
    public void NoWeapon()
    {
        WeaponsHandlers[0].SetActive(false);
        WeaponsInHand[0].SetActive(false);
        meleeManager.currentMeleeWeaponRA = null;
        SendMessage("SetCombatID", meleeManager.GetCombatID(), SendMessageOptions.DontRequireReceiver);
    }
}
