using UnityEngine;

/// <summary>
/// Waves: wave N has N enemies, one from each of the first N prefabs (patrol tags enemyPat1 to
/// enemyPatN). When all are killed the wave is cleared and time stops until GameGUI's OK.
/// </summary>
public class SpawnerManager : MonoBehaviour
{
    public static bool ATTACK;
    public static bool GAMEOVER;
    public static bool GAME_PAUSED;
    public static bool LEVEL_CLEARED;
    public static bool GENERATE_FIRST;
    // WAVE outlives a scene load; the other counters are set up afresh in Start.
    public static int WAVE = 1;
    public static int ENEMIES_KILLED;
    public static int ENEMIES_TO_BEKILLED;
    public static int ENEMIES_GENERATED;
    public GameObject[] enemies;

    void Start()
    {
        ATTACK = false;
        GAMEOVER = false;
        GAME_PAUSED = false;
        LEVEL_CLEARED = false;
        ENEMIES_KILLED = 0;
        ENEMIES_GENERATED = 0;
        SetWaveValues(WAVE);
        GENERATE_FIRST = true;
    }

    public static void SetWaveValues(int wave)
    {
        ENEMIES_TO_BEKILLED = wave;
    }

    void Update()
    {
        if (GENERATE_FIRST)
        {
            GENERATE_FIRST = false;
            // Past the last prefab the patrols are used again from the first.
            for (int i = 0; i < ENEMIES_TO_BEKILLED; i++)
            {
                Instantiate(enemies[i % enemies.Length]);
                ENEMIES_GENERATED++;
            }
        }
        if (!LEVEL_CLEARED && ENEMIES_KILLED >= ENEMIES_TO_BEKILLED)
        {
            LEVEL_CLEARED = true;
            Time.timeScale = 0;
        }
    }
}
