/*
 * Draws the title menu with immediate-mode GUI and switches between screens held as flags: main
 * menu, stage-selection story dialog, help, quit confirmation and loading. Start caches the screen
 * size, restores the sound setting and loads the story textures from Resources. Update turns
 * clicks and the Escape key into flag changes, and OnGUI picks what to draw from those flags on
 * each GUI pass. Choosing a stage writes LEVEL to PlayerPrefs and loads scene 2, and LEVEL also
 * decides which story panels show a lock.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour
{

    public Texture title;
    public GUIStyle playButton;
    public Texture menuButtonsBar;
    public GUIStyle moreButton;
    public GUIStyle helpButton;
    public GUIStyle soundButton;
    public GUIStyle shareButton;
    public GUIStyle optionsButton;
    public Texture soundOn;
    public Texture soundOff;
    /// <summary>
    /// Screen width and height in pixels, captured once in Start; every rectangle is a fraction of
    /// these, so a later resolution change does not relayout the menu.
    /// </summary>
    private float w;
    private float h;
    private bool sound;
    private bool help;
    private bool quit;
    /// <summary>
    /// Play button area; its width and height are both 0.16 of the screen width.
    /// </summary>
    private LTRect playRect;
    public GUIStyle MainGUI;
    public Texture LoadingTex;
    public Texture HelpTex;
    private bool loading;
    public GameObject intert;
    public Texture quitDialog;
    public Texture dialogTitle;
    public Texture dialogMessage;
    public GUIStyle yesButton;
    public GUIStyle noButton;
    private Texture part1;
    private Texture part2;
    private Texture part3;
    private Texture part4;
    private Texture lockImage;
    /// <summary>
    /// True while the story dialog is open; Escape then closes it instead of toggling the quit
    /// dialog.
    /// </summary>
    private bool storyDialog;
    public Texture gameDialog;
    public Vector2 scrollPosition = Vector2.zero;
    private GUIStyle hslider;
    public GUIStyle Game1;
    public GUIStyle Game2;

    // Use this for initialization
    void Start()
    {
        AdsManager.Instance.ShowBannnerAtBottom();
        w = Screen.width;
        h = Screen.height;
        // timeScale is global, so this resets any slowdown or pause carried over from another
        // scene.
        Time.timeScale = 1;
        playRect = new LTRect(0.412f * w, 0.412f * h, 0.16f * w, 0.16f * w);
        // SOUND defaults to 1, so a first run starts with audio on. A value of 0 pauses the global
        // AudioListener, and the flag also picks the sound button's icon.
        if( (PlayerPrefs.GetInt("SOUND",1)) == 0){
            AudioListener.pause = true;
            sound = false;
        }
        else{
            AudioListener.pause = false;
            sound = true;
        }
        part1 = Resources.Load("story-box_part1") as Texture2D;
        part2 = Resources.Load("story-box_part2") as Texture2D;
        part3 = Resources.Load("story-box_part3") as Texture2D;
        part4 = Resources.Load("story-box_part4") as Texture2D;
        lockImage = Resources.Load("lockImage") as Texture2D;
        gameDialog = Resources.Load("dbox_blank") as Texture2D;
        storyDialog = false;
    }


    // Update is called once per frame
    void Update()
    {
        // While help is shown, any left click closes it and spawns a copy of intert at this
        // object's position, which is destroyed after 2 seconds.
        if (Input.GetMouseButtonDown(0) && help)
        {
            help = false;
            GameObject newIntert = Instantiate(intert, transform.position, Quaternion.identity) as GameObject;
            Destroy(newIntert, 2);
        }
        // Escape is ignored during loading and help; otherwise it closes an open story dialog, or
        // else toggles the quit dialog.
        if (Input.GetKeyDown(KeyCode.Escape) && !loading && !help)
        {
            if (!storyDialog)
                quit = !quit;
            else
                if (storyDialog)
                    storyDialog = false;
        }
    }

    void OnGUI()
    {
        if (storyDialog)
        {
            showStoryDialog();
        }
        // The main menu draws only when no other screen flag is set.
        if (!loading && !help && !quit && !storyDialog)
        {
            mapMenu();
        }
        if (loading)
        {
            ShowLoading();
        }
        if (help)
        {
            ShowHelp();
        }
        if (quit && !storyDialog && !help && !loading)
        {
            ShowQuitDialog();
        }

    }

    private void mapMenu()
    {
        // The title is centred horizontally at x = 0.5w minus half its 0.55w width; on a 1280-wide
        // screen that gives 640 − 352 = 288.
        GUI.DrawTexture(new Rect(0.5f * w - 0.55f * w * .5f, 0.075f * h, 0.55f * w, 0.27f * h), title);
        // Play only opens the story dialog; the scene loads from a panel inside it.
        if (GUI.Button(playRect.rect, string.Empty, playButton))
        {
            GetComponent<AudioSource>().PlayOneShot(GetComponent<AudioSource>().clip);
            storyDialog = true;

        }
        GUI.DrawTexture(new Rect(0.067f * w, 0.695f * h, 0.86f * w, 0.11f * h), menuButtonsBar);
        if (GUI.Button(new Rect(0.08f * w, 0.712f * h, 0.15f * w, 0.08f * h), string.Empty, moreButton))
        {
            GetComponent<AudioSource>().PlayOneShot(GetComponent<AudioSource>().clip);
            Application.OpenURL("https://play.google.com/store/apps/developer?id=FENBETEC+Games+Studios");
        }

        // Two square buttons, each 0.2 of the screen width on a side, that open external store
        // listings through Application.OpenURL.
        if (GUI.Button(new Rect(0.05f * w, 0.35f * h, 0.2f * w, 0.2f * w), string.Empty, Game1))
        {
            GetComponent<AudioSource>().PlayOneShot(GetComponent<AudioSource>().clip);
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.action.sniper.bravo.fury.game.free");
        }
        if (GUI.Button(new Rect(0.65f * w, 0.35f * h, 0.2f * w, 0.2f * w), string.Empty, Game2))
        {
            GetComponent<AudioSource>().PlayOneShot(GetComponent<AudioSource>().clip);
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.dalvilio.sniper.street.war");
        }

        if (GUI.Button(new Rect(0.24f * w, 0.714f * h, 0.12f * w, 0.07f * h), string.Empty, helpButton))
        {
            GetComponent<AudioSource>().PlayOneShot(GetComponent<AudioSource>().clip);
            help = true;
        }
        if (GUI.Button(new Rect(0.39f * w, 0.714f * h, 0.12f * w, 0.07f * h), string.Empty, shareButton))
        {
            GetComponent<AudioSource>().PlayOneShot(GetComponent<AudioSource>().clip);
            Share.CallShare("Basecamp Commando", "3D Game", "Best Shooting Game");
        }
        GUI.Button(new Rect(0.55f * w, 0.714f * h, 0.16f * w, 0.07f * h), string.Empty, optionsButton);
        // The background is swapped before the button is drawn, so the icon matches the current
        // flag in the same GUI pass.
        if (sound)
        {
            soundButton.normal.background = soundOn as Texture2D;
        }
        else
        {
            soundButton.normal.background = soundOff as Texture2D;
        }
        if (GUI.Button(new Rect(0.74f * w, 0.715f * h, 0.15f * w, 0.06f * h), string.Empty, soundButton))
        {
            GetComponent<AudioSource>().PlayOneShot(GetComponent<AudioSource>().clip);
            // Each toggle pauses or resumes the global listener and saves SOUND at once, so Start
            // reads the choice back on the next launch.
            if (sound)
            {
                sound = false;
                AudioListener.pause = true;
                PlayerPrefs.SetInt("SOUND", 0);
                PlayerPrefs.Save();
            }
            else
            {
                sound = true;
                AudioListener.pause = false;
                PlayerPrefs.SetInt("SOUND", 1);
                PlayerPrefs.Save();
            }
        }

    }

    private void showStoryDialog()
    {
        // Panels are laid out inside dialogRect, which is 0.76w by 0.75h at 0.1w, 0.05h; the
        // background texture sits slightly inset from it.
        Rect dialogRect = new Rect(0.1f * w, 0.05f * h, 0.76f * w, 0.75f * h);
        GUI.DrawTexture(new Rect(0.12f * w, 0.08f * h, 0.72f * w, 0.72f * h), gameDialog);
        GUI.BeginGroup(dialogRect);
        // The scroll content is 2.04 times the dialog height. That fits four panels, each 0.5
        // tall, placed at 0, 0.51, 1.02 and 1.53 of the height; the last ends at 2.03.
        scrollPosition = GUI.BeginScrollView(new Rect(0, 0, dialogRect.width, dialogRect.height),
            scrollPosition, new Rect(0, 0, dialogRect.width, dialogRect.height * 2.04f));

        // Each panel is 0.95 of the group width at x = 0.5W − 0.475W = 0.025W, which centres it.
        // The empty button is placed first and the texture drawn over it, so the artwork shows
        // while the button still takes the click.
        if (GUI.Button(new Rect(dialogRect.width * 0.5f - 0.5f * dialogRect.width * 0.95f, 0f, dialogRect.width * 0.95f, dialogRect.height * 0.5f), string.Empty))
        {
            GetComponent<AudioSource>().PlayOneShot(GetComponent<AudioSource>().clip);
            loading = true;
            // LEVEL holds the highest stage chosen or unlocked, so choosing stage 1 keeps later
            // stages open; the game scene at build index 2 reads it, and loading switches OnGUI to
            // the loading screen.
            PlayerPrefs.SetInt("LEVEL", Mathf.Max(1, PlayerPrefs.GetInt("LEVEL", 1)));
            PlayerPrefs.Save();
            Application.LoadLevel(2);
        }
        GUI.DrawTexture(new Rect(dialogRect.width * 0.5f - 0.5f * dialogRect.width * 0.95f, 0f, dialogRect.width * 0.95f, dialogRect.height * 0.5f), part1);
        
        GUI.DrawTexture(new Rect(dialogRect.width * 0.5f - 0.5f * dialogRect.width * 0.95f,dialogRect.height*0.51f, dialogRect.width * 0.95f, dialogRect.height * 0.5f), part2);
        
        GUI.DrawTexture(new Rect(dialogRect.width * 0.5f - 0.5f * dialogRect.width * 0.95f,dialogRect.height*1.53f, dialogRect.width * 0.95f, dialogRect.height * 0.5f), part4);
        
        GUI.DrawTexture(new Rect(dialogRect.width * 0.5f - 0.5f * dialogRect.width * 0.95f,dialogRect.height*1.53f, dialogRect.width * 0.95f, dialogRect.height * 0.5f), part4);
        // Stage 2 becomes clickable only once LEVEL is above 1; otherwise the lock image is drawn
        // over its panel.
        if (PlayerPrefs.GetInt("LEVEL", 1) > 1)
        {
            if (GUI.Button(new Rect(dialogRect.width * 0.5f - 0.5f * dialogRect.width * 0.95f, dialogRect.height * 0.51f, dialogRect.width * 0.95f, dialogRect.height * 0.5f), string.Empty))
            {
                GetComponent<AudioSource>().PlayOneShot(GetComponent<AudioSource>().clip);
                loading = true;
                // Max keeps a higher saved value: with 3 stored, Max(2, 3) writes 3 back.
                PlayerPrefs.SetInt("LEVEL", Mathf.Max(2, PlayerPrefs.GetInt("LEVEL", 1)));
                PlayerPrefs.Save();
                Application.LoadLevel(2);
            }
            GUI.DrawTexture(new Rect(dialogRect.width * 0.5f - 0.5f * dialogRect.width * 0.95f, dialogRect.height * 0.51f, dialogRect.width * 0.95f, dialogRect.height * 0.5f), part2);
        }
        else
        {
            GUI.DrawTexture(new Rect(dialogRect.width * 0.5f - 0.5f * dialogRect.width * 0.95f, dialogRect.height * 0.51f, dialogRect.width * 0.95f, dialogRect.height * 0.5f), part2);
            GUI.DrawTexture(new Rect(dialogRect.width * 0.5f - 0.5f * dialogRect.width * 0.95f, dialogRect.height * 0.51f, dialogRect.width * 0.95f, dialogRect.height * 0.5f), lockImage);
        }
        GUI.DrawTexture(new Rect(dialogRect.width * 0.5f - 0.5f * dialogRect.width * 0.95f,dialogRect.height*1.02f, dialogRect.width * 0.95f, dialogRect.height * 0.5f), part3);
        // The stage 3 panel gets the lock overlay while LEVEL is below 3, and the stage 4 panel
        // while it is below 4.
        if (PlayerPrefs.GetInt("LEVEL", 1) < 3)
        {
            GUI.DrawTexture(new Rect(dialogRect.width * 0.5f - 0.5f * dialogRect.width * 0.95f, dialogRect.height * 1.02f, dialogRect.width * 0.95f, dialogRect.height * 0.5f), lockImage);
        }
        GUI.DrawTexture(new Rect(dialogRect.width * 0.5f - 0.5f * dialogRect.width * 0.95f, dialogRect.height * 1.53f, dialogRect.width * 0.95f, dialogRect.height * 0.5f), part4);
        
        if (PlayerPrefs.GetInt("LEVEL", 1) < 4)
        {
            GUI.DrawTexture(new Rect(dialogRect.width * 0.5f - 0.5f * dialogRect.width * 0.95f, dialogRect.height * 1.53f, dialogRect.width * 0.95f, dialogRect.height * 0.5f), lockImage);
        }

        // The scroll view and group must close in reverse order of opening, or Unity's GUI clip
        // stack is left unbalanced.
        GUI.EndScrollView();

        GUI.EndGroup();

    }

    private void ShowHelp()
    {
        GUI.DrawTexture(new Rect(0f, 0f, w, h), HelpTex);
    }
    private void ShowLoading()
    {
        GUI.DrawTexture(new Rect(0f, 0f, w, h), LoadingTex);
        // (int)(0f * w) is always 0, and a GUIStyle font size of 0 makes Unity use the font's
        // default size.
        MainGUI.fontSize = (int)(0f * w);
        MainGUI.normal.textColor = Color.white;
        // The label box is 0.5w wide and 0.3w tall, centred on the screen.
        GUI.Label(new Rect(0.5f * w - 0.5f * w * 0.5f, 0.5f * h - 0.3f * w * 0.5f, 0.5f * w, 0.3f * w), "Loading...", MainGUI);
    }
    private void ShowQuitDialog()
    {
        // The panel is 0.6w by 0.5h starting at 0.2w, 0.25h, which centres it.
        GUI.DrawTexture(new Rect((0.5f * w - 0.6f * w * .5f), (0.5f * h - 0.5f * h * .5f), 0.6f * w, 0.5f * h), quitDialog);
        
        // This call runs on every OnGUI pass while the quit dialog is visible, not once when it
        // opens.
        AdsManager.Instance.ShowStartApp();
        GUI.DrawTexture(new Rect(0.5f * w - 0.25f * w * .5f, 0.31f * h, 0.25f * w, 0.07f * h), dialogTitle);
        GUI.DrawTexture(new Rect(0.5f * w - 0.5f * w * .5f, 0.5f * h - 0.15f * h * .5f, 0.5f * w, 0.07f * h), dialogMessage);
        if (GUI.Button(new Rect(0.325f * w, 0.58f * h, 0.08f * w, 0.12f * h), string.Empty, yesButton))
        {
            Application.Quit();
        }
        if (GUI.Button(new Rect(0.575f * w, 0.58f * h, 0.08f * w, 0.12f * h), string.Empty, noButton))
        {
            // No only clears quit, so the next GUI pass falls back to the main menu.
            quit = false;
        }
    }



}
