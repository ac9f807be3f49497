/*
 * Draws the in-game touch HUD and the level-cleared, game-over and pause dialogs, and turns touch
 * input into static flags. Start sizes every rectangle once from the screen size, Update writes
 * the fire, aim, cover and walk flags each frame, and OnGUI draws the HUD before any dialog. The
 * dialogs pick up the static SpawnerManager, GameManager and PlayerHealth state and reset it when
 * a button is pressed, then resume time or load another scene. Each dialog shows an ad once, gated
 * by its own bool flag that is set back to true only by that dialog's buttons.
 */
using System;

[System.Serializable]
public class GameGUI : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Written each frame by Update; walk is also read by OnGUI to pick its icon. Being static,
    /// these values outlive a scene load unless they are reset by hand.
    /// </summary>
    public static bool fire;

    public static bool aim;

    public static bool cover;

    public static bool levelCleared;

    public static bool walk = true;

    /// <summary>
    /// Screen width and height in pixels, read once in Start, so no rectangle follows a later
    /// change of resolution.
    /// </summary>
    private int w;

    private int h;

    public Gun gun;

    private TouchScreenVal fireButton;

    private UnityEngine.Texture fireButtonTex;

    private UnityEngine.Texture aimButtonTex;

    private UnityEngine.Rect fireButtonRect;

    private TouchScreenVal aimButton;

    private UnityEngine.Rect aimButtonRect;

    private UnityEngine.Texture bulletTex;

    private TouchScreenVal walkButton;

    private UnityEngine.Rect walkBtnRect;

    private UnityEngine.Texture walkTex;

    private UnityEngine.Texture runTex;

    private TouchScreenVal coverButton;

    private UnityEngine.Rect coverBtnRect;

    private UnityEngine.Texture coverOn;

    private UnityEngine.Texture coverOff;

    public UnityEngine.Texture waveDialog;

    public UnityEngine.GUIStyle okButton;

    public UnityEngine.GUIStyle labelStyle;

    public UnityEngine.Texture gameDialog;

    public UnityEngine.Texture dialogTitle;

    public UnityEngine.GUIStyle rePlayButton;

    public UnityEngine.GUIStyle menuButton;

    public UnityEngine.GUIStyle restartButton;

    public UnityEngine.GUIStyle resumeButton;

    public UnityEngine.Texture pauseTitle;

    /// <summary>
    /// Health bar geometry, scaled from screen height only. At h = 720 the bar is 252 × 30.96 at
    /// (14.4, 86.4).
    /// </summary>
    private float healthBarX;

    private float healthBarY;

    private float healthBarWidth;

    private float healthBarHeight;

    public UnityEngine.Texture clockBG;

    public UnityEngine.Texture clockFG;

    public UnityEngine.Texture clockFR;

    /// <summary>
    /// Guards the one-time work in showGameOverDialog, because OnGUI calls it on every pass while
    /// GAMEOVER holds; the menu and replay buttons set it back to true.
    /// </summary>
    private bool sendFirstTime = true;

    /// <summary>
    /// Same one-shot role as showAd, but for the pause dialog; each of its three buttons re-arms
    /// it.
    /// </summary>
    private bool PauseMenuAd = true;

    public UnityEngine.AudioClip clickSound;

    private bool showAd;

    public UnityEngine.GameObject admobAdShow;

    public UnityEngine.GameObject stpAdShow;

    public virtual void  Awake()
    {
        // The second argument turns test mode off.
        UnityEngine.Advertisements.Advertisement.Initialize("YOUR_GAME_ID", false);
    }

    public virtual void  Start()
    {
        this.showAd = true;
        this.w = UnityEngine.Screen.width;
        this.h = UnityEngine.Screen.height;
        this.fireButtonTex = UnityEngine.Resources.Load("btnFire") as UnityEngine.Texture;
        this.aimButtonTex = UnityEngine.Resources.Load("btnAim") as UnityEngine.Texture;
        // Button sizes use w for both sides, so buttons stay square. At 1280 × 720 the fire button
        // is 128 × 128 at (1024, 576).
        this.fireButtonRect = new UnityEngine.Rect(this.w * 0.8f, this.h * 0.8f, this.w * 0.1f, this.w * 0.1f);
        this.fireButton = new TouchScreenVal(this.fireButtonRect);
        this.aimButtonRect = new UnityEngine.Rect(this.w * 0.85f, this.h * 0.65f, this.w * 0.1f, this.w * 0.1f);
        this.aimButton = new TouchScreenVal(this.aimButtonRect);
        this.walkTex = UnityEngine.Resources.Load("walk") as UnityEngine.Texture;
        this.runTex = UnityEngine.Resources.Load("run") as UnityEngine.Texture;
        this.coverOn = UnityEngine.Resources.Load("coverOn") as UnityEngine.Texture;
        this.coverOff = UnityEngine.Resources.Load("coverOff") as UnityEngine.Texture;
        this.bulletTex = UnityEngine.Resources.Load("fire_box") as UnityEngine.Texture;
        this.walkBtnRect = new UnityEngine.Rect(this.w * 0.3f, this.h * 0.85f, this.w * 0.08f, this.w * 0.08f);
        this.coverBtnRect = new UnityEngine.Rect(this.w * 0.42f, this.h * 0.85f, this.w * 0.08f, this.w * 0.08f);
        this.walkButton = new TouchScreenVal(this.walkBtnRect);
        this.coverButton = new TouchScreenVal(this.coverBtnRect);
        this.healthBarWidth = this.h * 0.35f;
        this.healthBarHeight = this.h * 0.043f;
        this.healthBarX = this.h * 0.02f;
        this.healthBarY = this.h * 0.12f;
        // A stored SOUND of 0 mutes all audio by pausing the listener; a missing key counts as 1,
        // so sound is on.
        if (UnityEngine.PlayerPrefs.GetInt("SOUND", 1) == 0)
            UnityEngine.AudioListener.pause = true;
        else
            UnityEngine.AudioListener.pause = false;
    }

    public virtual void  Update()
    {
        // Fire uses OnTouchPress, while aim, cover and walk use OnTouchPressed.
        GameGUI.fire = this.fireButton.OnTouchPress();
        GameGUI.aim = this.aimButton.OnTouchPressed();
        GameGUI.cover = this.coverButton.OnTouchPressed();
        // Walk flips each time OnTouchPressed returns true, so the button toggles between walk and
        // run and does not need to be held.
        if (this.walkButton.OnTouchPressed())
            GameGUI.walk = !GameGUI.walk;
    }

    public virtual void  OnGUI()
    {
        // The HUD is drawn first so that any dialog drawn after it covers it.
        this.mapHUD();
        if (GameGUI.walk)
            UnityEngine.GUI.DrawTexture(this.walkBtnRect, this.walkTex);
        else
            UnityEngine.GUI.DrawTexture(this.walkBtnRect, this.runTex);
        if (SoldierController.crouch)
            UnityEngine.GUI.DrawTexture(this.coverBtnRect, this.coverOn);
        else
            UnityEngine.GUI.DrawTexture(this.coverBtnRect, this.coverOff);
        if (SpawnerManager.LEVEL_CLEARED)
            this.showLevelClearedDialog();
        if (SpawnerManager.GAMEOVER)
            this.showGameOverDialog();
        // The pause dialog is suppressed while a game-over or level-cleared dialog is up, so only
        // one of them takes the buttons.
        if (SpawnerManager.GAME_PAUSED && !SpawnerManager.GAMEOVER && !SpawnerManager.LEVEL_CLEARED)
            this.showPauseDialog();
    }

    public virtual void  mapHUD()
    {
        // The 100f forces float division. The fill runs at most healthBarWidth / 1.12; at h = 720,
        // health 50 gives 50 / 100 × 252 / 1.12 = 112.5 px.
        float healthFillX = PlayerHealth.health / 100f * this.healthBarWidth / 1.12f;
        // Below 15 health the fill switches to the clockFR texture.
        if (PlayerHealth.health >= 15)
            UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(this.h * 0.05f, this.healthBarY + this.healthBarY * 0.30f, healthFillX, this.healthBarHeight - this.healthBarHeight * 1.70f), this.clockFG);
        else
            UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(this.h * 0.05f, this.healthBarY + this.healthBarY * 0.30f, healthFillX, this.healthBarHeight - this.healthBarHeight * 1.70f), this.clockFR);
        // The background frame is drawn after the fill, on top of it.
        UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(this.healthBarX, this.healthBarY, this.healthBarWidth, this.healthBarHeight), this.clockBG);
        // Font size tracks width: 3% of 1280 is 38.
        this.labelStyle.fontSize = (int)(0.03f * this.w);
        UnityEngine.GUI.Label(new UnityEngine.Rect(0.05f * this.w, 0f * this.h, 0.1f * this.w, 0.1f * this.h), "KILLED: " + SpawnerManager.ENEMIES_KILLED + "/" + SpawnerManager.ENEMIES_TO_BEKILLED, this.labelStyle);
        UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0.7f * this.w, 0.05f * this.h, 0.25f * this.w, 0.15f * this.h), this.bulletTex);
        // This label passes no style, so it uses the default GUI skin. It prints clipSize first,
        // then currentRounds.
        UnityEngine.GUI.Label(new UnityEngine.Rect(0.82f * this.w, 0.15f * this.h, 0.1f * this.w, 0.1f * this.h), "" + this.gun.clipSize + "/" + this.gun.currentRounds);
        UnityEngine.GUI.DrawTexture(this.fireButtonRect, this.fireButtonTex);
        UnityEngine.GUI.DrawTexture(this.aimButtonRect, this.aimButtonTex);
    }

    public virtual void  showLevelClearedDialog()
    {
        // If Unity Ads is not ready, the admobAdShow prefab is instantiated instead.
        if (this.showAd)
        {
            if (UnityEngine.Advertisements.Advertisement.IsReady())
                UnityEngine.Advertisements.Advertisement.Show();
            else
                UnityEngine.Object.Instantiate(this.admobAdShow);
            this.showAd = false;
        }
        this.labelStyle.fontSize = (int)(0.06f * this.w);
        // The ad runs once per cleared dialog. OnGUI runs several times a frame, so without showAd
        // Show would be called again on every pass; showAd goes back to true only when OK is
        // pressed.
        UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0.5f * this.w - 0.5f * this.w * 0.5f, 0.5f * this.h - 0.5f * this.h * 0.5f, 0.5f * this.w, 0.5f * this.h), this.waveDialog);
        // Waves 1 to 9 show their number; from wave 10 on the label reads "Part 1 Cleared".
        if (SpawnerManager.WAVE < 10)
            UnityEngine.GUI.Label(new UnityEngine.Rect(0.5f * this.w - 0.6f * this.w * 0.5f, 0.4f * this.h, 0.6f * this.w, 0.1f * this.h), "Wave " + SpawnerManager.WAVE, this.labelStyle);
        else
            UnityEngine.GUI.Label(new UnityEngine.Rect(0.5f * this.w - 0.6f * this.w * 0.5f, 0.4f * this.h, 0.6f * this.w, 0.1f * this.h), "Part 1 Cleared", this.labelStyle);
        if (UnityEngine.GUI.Button(new UnityEngine.Rect(0.5f * this.w - 0.08f * this.w * 0.5f, 0.58f * this.h, 0.08f * this.w, 0.08f * this.w), "", this.okButton))
        {
            // Below 10, OK advances to the next wave in place. At wave 10 with LEVEL still at 1,
            // it stores LEVEL = 2 and loads scene index 2. Any other case also goes through
            // ResetData.
            if (SpawnerManager.WAVE < 10)
            {
                this.ResetData();
            }
            else if (SpawnerManager.WAVE == 10 && UnityEngine.PlayerPrefs.GetInt("LEVEL", 1) == 1)
            {
                this.audio.PlayOneShot(this.clickSound);
                this.DestroyAllEnemies();
                // Static spawner state survives LoadLevel, so it is set back to wave 1 here before
                // the scene change.
                SpawnerManager.WAVE = 1;
                SpawnerManager.LEVEL_CLEARED = false;
                SpawnerManager.ENEMIES_GENERATED = 0;
                SpawnerManager.ENEMIES_KILLED = 0;
                SpawnerManager.SetWaveValues(SpawnerManager.WAVE);
                // Clearing a level may leave time stopped, so timeScale goes back to 1 before play
                // resumes.
                UnityEngine.Time.timeScale = 1;
                SpawnerManager.GENERATE_FIRST = true;
                SpawnerManager.ATTACK = false;
                UnityEngine.PlayerPrefs.SetInt("LEVEL", 2);
                UnityEngine.Application.LoadLevel(2);
            }
            else
            {
                this.ResetData();
            }
            // Re-arms the level-cleared ad only after a button press, on every branch.
            this.showAd = true;
        }
    }

    /// <summary>
    /// Moves play on to the next wave without reloading the scene. For example, WAVE 3 becomes 4
    /// and SetWaveValues(4) runs.
    /// </summary>
    public virtual void  ResetData()
    {
        this.audio.PlayOneShot(this.clickSound);
        // Object.Destroy is deferred to the end of the frame, so the enemies are gone once the
        // counters below restart.
        this.DestroyAllEnemies();
        SpawnerManager.WAVE++;
        SpawnerManager.LEVEL_CLEARED = false;
        SpawnerManager.ENEMIES_GENERATED = 0;
        SpawnerManager.ENEMIES_KILLED = 0;
        // Called after the increment, so it gets the new wave number.
        SpawnerManager.SetWaveValues(SpawnerManager.WAVE);
        UnityEngine.Time.timeScale = 1;
        SpawnerManager.GENERATE_FIRST = true;
        SpawnerManager.ATTACK = false;
    }

    public virtual void  showGameOverDialog()
    {
        if (this.sendFirstTime)
        {
            this.sendFirstTime = false;
            // Runs once per game over: it marks the soldier dead at once and sets
            // GameManager.gameOver 0.6 s later through StopGame.
            SoldierController.dead = true;
            // Invoke finds StopGame by its string name, so renaming that method breaks this call
            // silently.
            this.Invoke("StopGame", 0.6f);
            if (this.showAd)
            {
                // When the interstitial SDK has nothing ready, Unity Ads is shown without checking
                // IsReady.
                if (Heyzap.HZInterstitialAd.IsAvailable())
                    Heyzap.HZInterstitialAd.show();
                else
                    UnityEngine.Advertisements.Advertisement.Show();
                this.showAd = false;
            }
        }
        UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0.5f * this.w - 0.7f * this.w * 0.5f, 0.5f * this.h - 0.7f * this.h * 0.5f, 0.7f * this.w, 0.7f * this.h), this.gameDialog);
        UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0.5f * this.w - 0.28f * this.w * 0.5f, 0.25f * this.h, 0.28f * this.w, 0.07f * this.h), this.dialogTitle);
        // The menu and replay buttons split the dialog: x = 0.275w and 0.525w, each 0.2w wide with
        // a 0.05w gap.
        if (UnityEngine.GUI.Button(new UnityEngine.Rect(0.275f * this.w, 0.58f * this.h, 0.2f * this.w, 0.1f * this.h), "", this.menuButton))
        {
            this.audio.PlayOneShot(this.clickSound);
            UnityEngine.Application.LoadLevel(0);
            // Statics persist across scenes, so each game-over flag is cleared here by hand.
            SpawnerManager.GAMEOVER = false;
            GameManager.gameOver = false;
            this.sendFirstTime = true;
            SpawnerManager.GAME_PAUSED = false;
            UnityEngine.Time.timeScale = 1;
        }
        if (UnityEngine.GUI.Button(new UnityEngine.Rect(0.525f * this.w, 0.58f * this.h, 0.2f * this.w, 0.1f * this.h), "", this.rePlayButton))
        {
            this.audio.PlayOneShot(this.clickSound);
            UnityEngine.Application.LoadLevel("GameScene");
            SpawnerManager.GAMEOVER = false;
            GameManager.gameOver = false;
            GameManager.pause = false;
            SpawnerManager.GAME_PAUSED = false;
            // Replay restores full health itself; the menu button above does not.
            PlayerHealth.health = 100;
            this.sendFirstTime = true;
            UnityEngine.Time.timeScale = 1;
        }
    }

    public virtual void  showPauseDialog()
    {
        // The ad appears once per pause; if Unity Ads is not ready, the stpAdShow prefab is
        // instantiated instead.
        if (this.PauseMenuAd)
        {
            this.PauseMenuAd = false;
            if (UnityEngine.Advertisements.Advertisement.IsReady())
                UnityEngine.Advertisements.Advertisement.Show();
            else
                UnityEngine.Object.Instantiate(this.stpAdShow);
        }
        // The panel is 0.8w wide, from 0.1w to 0.9w. The three buttons sit at 0.15w, 0.4w and
        // 0.65w, each 0.2w wide with 0.05w gaps.
        UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0.5f * this.w - 0.8f * this.w * 0.5f, 0.5f * this.h - 0.7f * this.h * 0.5f, 0.8f * this.w, 0.7f * this.h), this.gameDialog);
        UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0.5f * this.w - 0.28f * this.w * 0.5f, 0.25f * this.h, 0.28f * this.w, 0.07f * this.h), this.pauseTitle);
        // All three buttons clear both pause flags and set timeScale back to 1. Resume stays in
        // the scene; menu and restart load another.
        if (UnityEngine.GUI.Button(new UnityEngine.Rect(0.15f * this.w, 0.58f * this.h, 0.2f * this.w, 0.1f * this.h), "", this.menuButton))
        {
            this.audio.PlayOneShot(this.clickSound);
            UnityEngine.Application.LoadLevel(0);
            GameManager.pause = false;
            SpawnerManager.GAME_PAUSED = false;
            UnityEngine.Time.timeScale = 1;
            this.PauseMenuAd = true;
        }
        if (UnityEngine.GUI.Button(new UnityEngine.Rect(0.4f * this.w, 0.58f * this.h, 0.2f * this.w, 0.1f * this.h), "", this.restartButton))
        {
            this.audio.PlayOneShot(this.clickSound);
            UnityEngine.Application.LoadLevel("GameScene");
            GameManager.pause = false;
            SpawnerManager.GAME_PAUSED = false;
            UnityEngine.Time.timeScale = 1;
            this.PauseMenuAd = true;
        }
        if (UnityEngine.GUI.Button(new UnityEngine.Rect(0.65f * this.w, 0.58f * this.h, 0.2f * this.w, 0.1f * this.h), "", this.resumeButton))
        {
            this.audio.PlayOneShot(this.clickSound);
            GameManager.pause = false;
            SpawnerManager.GAME_PAUSED = false;
            UnityEngine.Time.timeScale = 1;
            this.PauseMenuAd = true;
        }
    }

    public virtual void  DestroyAllEnemies()
    {
        // Only objects tagged "ragdol" are removed. If none are found, the array is empty and the
        // loop does nothing.
        UnityEngine.GameObject[] enemies = UnityEngine.GameObject.FindGameObjectsWithTag("ragdol");
        foreach (UnityEngine.GameObject enemy in enemies)
        {
            UnityEngine.Object.Destroy(enemy);
        }
    }

    /// <summary>
    /// Called only through Invoke from showGameOverDialog; it flags game over after the death
    /// delay.
    /// </summary>
    public virtual void  StopGame()
    {
        GameManager.gameOver = true;
    }

    public virtual void  Main()
    {
    }

}
