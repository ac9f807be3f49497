using UnityEngine;

/// <summary>
/// The player's health, 100 when full; enemy shots send SubtractHealth, and at 0 the game is over.
/// </summary>
public class PlayerHealth : MonoBehaviour
{
    public static float health = 100;

    void Start()
    {
        health = 100;
    }

    void SubtractHealth(float damage)
    {
        health = Mathf.Clamp(health - damage, 0, 100);
        if (health == 0)
            SpawnerManager.GAMEOVER = true;
    }
}
