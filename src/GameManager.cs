using UnityEngine;

/// <summary>
/// Game scene state: Escape pauses the game (time stops); GameGUI's pause dialog resumes it.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static bool gameOver;
    public static bool pause;

    void Start()
    {
        gameOver = false;
        pause = false;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            pause = true;
            SpawnerManager.GAME_PAUSED = true;
            Time.timeScale = 0;
        }
    }
}
