/*
 * Drives the title menu through clicks and the Escape key and checks the GUI draw list,
 * AudioListener state, the prefs file and the engine log for sound, stage selection, help, quit,
 * share and store actions. Restarting the host on the test's own prefs file shows which settings
 * persist.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Start
{
    [Fact]
    public void TitleMenuAndSoundToggleSaved()
    {
        Do("frames 1");
        Assert.Equal(1, Logged("AdsManager.ShowBannnerAtBottom"));
        foreach (var item in new[] { "texture title", "button playButton", "texture menuButtonsBar", "button moreButton", "button Game1", "button Game2", "button helpButton", "button shareButton", "button optionsButton", "button soundButton[soundOn]" })
            Assert.True(Shows(item), item);
        // The sound button toggles AudioListener.pause and writes SOUND=0 to the prefs file on
        // mute.
        Do("click 1040 535");
        Assert.True(AudioListener.pause);
        Assert.True(Shows("button soundButton[soundOff]"));
        Assert.Contains("SOUND=0", File.ReadAllText(prefs));
        Do("click 1040 535");
        Assert.False(AudioListener.pause);
        Assert.True(Shows("button soundButton[soundOn]"));
        Do("click 1040 535");
        // After a third click mutes again, restarting the host on the same file must come back
        // muted.
        Host.Start(prefs);
        Do("frames 1");
        Assert.True(AudioListener.pause);
        Assert.True(Shows("button soundButton[soundOff]"));
    }

    [Fact]
    public void StageOneLoadsTheGameStageTwoLockedAtLevelOne()
    {
        Do("click 600 350");
        // The stage list shows four distinct story-box textures and three locks at the starting
        // level.
        Assert.Equal(4, GUI.list.Where(l => l.StartsWith("texture story-box_part")).Distinct().Count());
        Assert.Equal(3, GUI.list.Count(l => l.StartsWith("texture lockImage")));
        // Stage two is locked, so clicking it loads nothing.
        Do("click 600 450");
        Assert.DoesNotContain("LoadLevel 2", Engine.log);
        // A raw click held for one frame picks stage one, which shows the loading screen, saves
        // LEVEL=1 and loads level 2.
        Input.click = new Vector2(600, 150);
        Engine.Frame();
        Input.click = null;
        Assert.True(Shows("texture LoadingTex") && Shows("label \"Loading...\""));
        Assert.Equal(1, PlayerPrefs.GetInt("LEVEL"));
        Assert.Contains("LEVEL=1", File.ReadAllText(prefs));
        Assert.Equal("LoadLevel 2", Engine.log.Last());
    }

    [Fact]
    public void StageTwoOpensAboveLevelOneAndStageOneKeepsItOpen()
    {
        PlayerPrefs.SetInt("LEVEL", 2);
        Do("click 600 350");
        // At LEVEL 2 one lock fewer is drawn, and stage two loads level 2.
        Assert.Equal(2, GUI.list.Count(l => l.StartsWith("texture lockImage")));
        Do("click 600 450");
        Assert.Contains("LoadLevel 2", Engine.log);
        Assert.Equal(2, PlayerPrefs.GetInt("LEVEL"));
        // Restarting on the same prefs and entering stage one must keep LEVEL at 2 rather than
        // lowering it.
        Host.Start(prefs);
        EnterGame();
        Assert.Equal("LoadLevel 2", Engine.log.Last(l => l.StartsWith("LoadLevel")));
        Assert.Equal(2, PlayerPrefs.GetInt("LEVEL"));
    }

    [Fact]
    public void EscapeClosesTheStageListIsIgnoredInHelpElseTogglesQuit()
    {
        // Escape from the stage list returns to the title without the quit dialog. It is ignored
        // while help shows, and otherwise opens and closes the quit dialog.
        Do("click 600 350", "key Escape");
        Assert.True(Shows("button playButton"));
        Assert.False(Shows("texture quitDialog"));
        Do("click 380 540", "key Escape");
        Assert.True(Shows("texture HelpTex"));
        Assert.False(Shows("texture quitDialog"));
        Do("click 640 100", "key Escape");
        Assert.True(Shows("texture quitDialog"));
        Do("key Escape");
        Assert.True(Shows("button playButton"));
    }

    [Fact]
    public void HelpThenClickSpawnsTheInterstitialForTwoSeconds()
    {
        Do("click 380 540");
        Assert.True(Shows("texture HelpTex (0, 0, 1280, 720)"));
        // Closing help spawns the interstitial object and logs one interstitial call, and the
        // object is gone within 120 frames.
        Do("click 640 100");
        Assert.False(Shows("texture HelpTex"));
        Assert.NotNull(GameObject.Find("intert(Clone)"));
        Assert.Equal(1, Logged("AdsManager.ShowInterstitial"));
        Do("frames 120");
        Assert.Null(GameObject.Find("intert(Clone)"));
    }

    [Fact]
    public void QuitDialogNoClosesYesQuits()
    {
        Do("key Escape");
        Assert.True(Shows("texture quitDialog"));
        Assert.True(Logged("AdsManager.ShowStartApp") > 0);
        // No closes the dialog without quitting; Yes quits and logs Quit last.
        Do("click 780 460");
        Assert.False(Shows("texture quitDialog"));
        Assert.False(Engine.quit);
        Do("key Escape", "click 460 460");
        Assert.True(Engine.quit);
        Assert.Equal("Quit", Engine.log.Last());
    }

    [Fact]
    public void ShareAndStoreLinks()
    {
        Do("click 570 540", "click 200 540", "click 150 300", "click 950 300");
        Assert.Contains(Engine.log, l => l.StartsWith("Share \"") && l.EndsWith("\" \"3D Game\" \"Best Shooting Game\""));
        // The three store clicks must log three different URLs.
        Assert.Equal(3, Engine.log.Where(l => l.StartsWith("OpenURL https://play.google.com/store/apps/")).Distinct().Count());
    }
}
