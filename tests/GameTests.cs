/*
 * Plays the game scene through touch, click, key and frame commands and checks the HUD draw list,
 * static game state and the engine log across firing, cover, waves, game over, pause and enemy
 * behaviour. The fixed frame counts encode timings the assertions pin down, such as a kill
 * counting between 230 and 241 frames after the last hit.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : Start
{
    static GameObject Player => GameObject.Find("Player");

    /// <summary>
    /// Each call sends one Hit message aimed at the enemy's own position; six calls kill an enemy,
    /// as the last test shows.
    /// </summary>
    static void Hit(GameObject enemy, int times)
    {
        for (int i = 0; i < times; i++) enemy.SendMessage("Hit", new RaycastHit { point = enemy.transform.position });
    }

    [Fact]
    public void HudAndItsButtons()
    {
        EnterGame();
        foreach (var item in new[] { "texture clockFG (36, 112.3, 225,", "label \"KILLED: 0/1\"", "label \"30/30\"", "texture btnFire", "texture btnAim", "texture walk", "texture coverOff" })
            Assert.True(Shows(item), item);
        Do("touch 430 660");
        // The trailing space makes the match end at the texture name.
        Assert.True(Shows("texture run "));
        Do("touch 430 660");
        Assert.True(Shows("texture walk "));
        // Touch y counts up from the bottom of a 720-high screen, as the last test shows, so 720 -
        // 530 reaches GUI y 530; the touch lasts one frame and is then cleared.
        Input.touches = new[] { new Touch { position = new Vector2(1150, 720 - 530) } };
        Engine.Frame();
        Input.touches = new Touch[0];
        Assert.True(GameGUI.aim);

        RunUntil(() => SpawnerManager.ATTACK);
        Do("touch 590 660");
        Assert.True(Shows("texture coverOn"));
        Assert.Equal(0.2f, Player.transform.position.y, 3);
        Do("touch 1080 630 30");
        // Firing from cover draws no blood yet spends rounds, so the label drops from 30/30 to one
        // beginning 30/2.
        Assert.Null(GameObject.Find("blood(Clone)"));
        Assert.True(Shows("label \"30/2"));
        Do("touch 590 660", "touch 1080 630 30");
        Assert.True(Shows("texture coverOff"));
        Assert.NotNull(GameObject.Find("blood(Clone)"));
        // With one round left a single shot empties the gun, and the reload refills the label to
        // 30/30.
        Player.GetComponent<Gun>().currentRounds = 1;
        Do("touch 1080 630");
        Assert.True(Shows("label \"30/30\""));
    }

    [Fact]
    public void ClearedWaveDialogThenNextWave()
    {
        EnterGame();
        RunUntil(() => SpawnerManager.ATTACK);
        Do("touch 1080 630 60");
        Assert.Null(Enemy);
        Assert.NotNull(GameObject.Find("ragdoll(Clone)"));
        Do("frames 240");
        Assert.True(Shows("label \"KILLED: 1/1\"") && Shows("label \"Wave 1\""));
        // The wave dialog holds time at zero until its button is clicked.
        Assert.Equal(0, Time.timeScale);
        Do("frames 10");
        Assert.Equal(1, Logged("AdsManager.ShowInterstitial"));
        Do("click 640 460");
        Assert.Null(GameObject.Find("ragdoll(Clone)"));
        Assert.Equal(1, Time.timeScale);
        Assert.True(Shows("label \"KILLED: 0/2\""));
        Assert.Single(GameObject.FindGameObjectsWithTag("enemyPat1"));
        Assert.Single(GameObject.FindGameObjectsWithTag("enemyPat2"));
    }

    [Fact]
    public void Wave10PartClearedGoesByLevel()
    {
        EnterGame();
        Hit(Enemy, 6);
        // 241 frames lets the kill count; setting WAVE to 10 before the next frame turns the
        // dialog into the part-cleared one.
        Do("frames 241");
        SpawnerManager.WAVE = 10;
        Do("frames 1");
        Assert.True(Shows("label \"Part 1 Cleared\""));
        Do("click 640 460");
        // Finishing part one saves LEVEL 2, loads level 2 and restarts at wave 1.
        Assert.Equal(2, PlayerPrefs.GetInt("LEVEL"));
        Assert.Equal("LoadLevel 2", Engine.log.Last(l => l.StartsWith("LoadLevel")));
        Assert.Equal(1, SpawnerManager.WAVE);
        Assert.True(Shows("label \"KILLED: 0/1\""));

        Hit(Enemy, 6);
        Do("frames 241");
        SpawnerManager.WAVE = 10;
        // On level 2 the same click after wave 10 moves on to wave 11, with ENEMIES_GENERATED at
        // 11.
        Do("click 640 460");
        Assert.Equal(11, SpawnerManager.WAVE);
        Assert.Equal(11, SpawnerManager.ENEMIES_GENERATED);
    }

    [Fact]
    public void GameOverThenReplayAndMenuStartNewGames()
    {
        EnterGame();
        Do("frames 200");
        Assert.True(PlayerHealth.health < 100);
        RunUntil(() => SpawnerManager.GAMEOVER);
        Do("frames 1");
        Assert.True(Shows("texture dialogTitle") && SoldierController.dead);
        // The dialog and death are checked one frame after GAMEOVER, while GameManager.gameOver
        // turns true only after 36 more frames.
        Assert.False(GameManager.gameOver);
        Do("frames 36");
        Assert.True(GameManager.gameOver);
        Assert.Equal(1, Logged("UnityAds.Show"));
        // Firing after game over spends no rounds.
        Do("touch 1080 630 30");
        Assert.True(Shows("label \"30/30\""));

        Do("click 800 450");
        Assert.Equal("LoadLevel GameScene", Engine.log.Last(l => l.StartsWith("LoadLevel")));
        // Replay reloads the scene with full health and an enemy; going through the menu must
        // reset the same state.
        Assert.Equal(100, PlayerHealth.health);
        Assert.NotNull(Enemy);
        RunUntil(() => SpawnerManager.GAMEOVER);
        Do("frames 1", "click 480 450");
        Assert.Equal("LoadLevel 0", Engine.log.Last(l => l.StartsWith("LoadLevel")));
        EnterGame();
        Assert.False(SoldierController.dead || SpawnerManager.GAMEOVER);
        Assert.Equal(100, PlayerHealth.health);
        Assert.NotNull(Enemy);
    }

    [Fact]
    public void PauseResumeRestartMenu()
    {
        EnterGame();
        Do("key Escape");
        Assert.True(Shows("texture pauseTitle"));
        float time = Time.time;
        Do("frames 10");
        Assert.Equal(time, Time.time);
        Assert.Equal(1, Logged("AdsManager.ShowStartApp"));
        Do("click 960 450");
        Assert.False(Shows("texture pauseTitle"));
        Assert.True(Time.time > time);
        Do("key Escape", "click 640 450");
        Assert.Equal("LoadLevel GameScene", Engine.log.Last(l => l.StartsWith("LoadLevel")));
        Do("key Escape", "click 320 450");
        Assert.Equal("LoadLevel 0", Engine.log.Last(l => l.StartsWith("LoadLevel")));
    }

    [Fact]
    public void EnemyPatrolsAttacksReloadsAndHoldsFireBehindCover()
    {
        EnterGame();
        float z = Enemy.transform.position.z;
        Do("frames 30");
        // The patrolling enemy moves between 1.4 and 1.5 toward lower z over 30 frames.
        Assert.InRange(z - Enemy.transform.position.z, 1.4f, 1.5f);
        RunUntil(() => SpawnerManager.ATTACK);
        RunUntil(() => PlayerHealth.health < 100);
        Assert.NotNull(GameObject.Find("muzzleFlash(Clone)"));
        RunUntil(() => Enemy.GetComponent<Animation>().IsPlaying("reloadAnim"));
        // Reloading restores 20 bullets, and the enemy deals no damage for the next 100 frames.
        Assert.Equal(20, Enemy.GetComponent<playerAI>().Bullets);
        float health = PlayerHealth.health;
        Do("frames 100");
        Assert.Equal(health, PlayerHealth.health);
        RunUntil(() => PlayerHealth.health < health);
        Do("touch 590 660", "frames 120");
        // Health ends exactly 5 below its value before the awaited shot while the player sits in
        // cover for 120 frames.
        Assert.Equal(health - 5, PlayerHealth.health);
    }

    [Fact]
    public void EnemyPastTheEndOfItsPathWithLoopOffStillAttacks()
    {
        EnterGame();
        Enemy.GetComponent<playerAI>().loop = false;
        Do("touch 590 660", "frames 400");
        // With loop off the enemy walks past x 2.5, yet it must still damage the player once
        // ATTACK is forced and cover is left.
        Assert.True(Enemy.transform.position.x > 2.5f);
        SpawnerManager.ATTACK = true;
        Do("touch 590 660");
        RunUntil(() => PlayerHealth.health < 100);
    }

    [Fact]
    public void EnemyBleedsFiveHitsDiesOnTheSixthAndCountsFourSecondsLater()
    {
        EnterGame();
        var enemy = Enemy;
        Hit(enemy, 5);
        // Each of the first five hits leaves one blood clone while the enemy stays active.
        Assert.Equal(5, Engine.scene.Count(g => g.name == "blood(Clone)"));
        Assert.True(enemy.activeInHierarchy);
        Hit(enemy, 1);
        Assert.False(enemy.activeInHierarchy);
        Assert.Single(GameObject.FindGameObjectsWithTag("ragdol"));
        // The kill is not yet counted after 230 frames but is by 241.
        Do("frames 230");
        Assert.Equal(0, SpawnerManager.ENEMIES_KILLED);
        Do("frames 11");
        Assert.Equal(1, SpawnerManager.ENEMIES_KILLED);
    }

    [Fact]
    public void TouchButtonPressOnlyOnTheFirstFrameHeldWhileDown()
    {
        var button = new TouchScreenVal(new Rect(100, 100, 50, 50));
        Input.touches = new[] { new Touch { position = new Vector2(120, 720 - 120), phase = TouchPhase.Began } };
        // On a Began touch inside the rect both checks hold; once Moved only the held check does,
        // and the unflipped y of 120 falls outside the rect.
        Assert.True(button.OnTouchPress() && button.OnTouchPressed());
        Input.touches[0].phase = TouchPhase.Moved;
        Assert.True(button.OnTouchPress());
        Assert.False(button.OnTouchPressed());
        Input.touches[0].position = new Vector2(120, 120);
        Assert.False(button.OnTouchPress());
        Input.touches = new Touch[0];
    }
}
