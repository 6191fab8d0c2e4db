using UnityEngine;

/// <summary>
/// The player's health, which the guards read to stop attacking once it reaches 0.
/// </summary>
public class PlayerHealth : MonoBehaviour {
    public float playerHealth = 100f;
}
