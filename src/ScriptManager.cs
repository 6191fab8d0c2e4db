using System.Collections.Generic;
using Invector.CharacterController;
using UnityEngine;

/// <summary>
/// The prison level's manager on the "GameManager" object: the level number, the kill count, the
/// destinations the guidance arrow points at, level completion and the player's movement lock.
/// </summary>
public class ScriptManager : MonoBehaviour {
    public int level;
    public int killCount;
    public int totalKillCount;
    public List<Transform> destinations = new List<Transform>();
    public GameObject gameUIContainer;
    public GameObject levelCompletePanel;
    public GameObject player;

    void Awake() {
        // Read in Awake, since other scripts read level in their Start.
        level = PlayerPrefs.GetInt("level", 1);
    }

    /// <summary>
    /// Hides the game UI, shows the level-complete panel and unlocks the next level when this one
    /// is the highest unlocked in the current mode.
    /// </summary>
    public void LevelComplete() {
        gameUIContainer.SetActive(false);
        levelCompletePanel.SetActive(true);
        string key = PlayerPrefs.GetString("CurrentMode", "Easy") + "UnlockedLevels";
        if (PlayerPrefs.GetInt(key, 1) == level) {
            PlayerPrefs.SetInt(key, level + 1);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// on false locks the player's movement, true frees it.
    /// </summary>
    public void TogglePlayerThings(bool on) {
        vTopDownController controller = player.GetComponent<vTopDownController>();
        controller.stopMove = !on;
        controller.LockMovement = !on;
    }
}
