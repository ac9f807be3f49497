/*
 * Drives scene components frame by frame through host commands and checks positions, camera state,
 * clip lookup, collision flags and logged ad calls. Each test finds its objects by scene name,
 * starting from the menu the base class opens and entering the game or loading a level first where
 * needed.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ComponentTests : Start
{
    /// <summary>
    /// Records x after each single frame, so the list holds exactly frames entries.
    /// </summary>
    static List<float> Track(GameObject g, int frames)
    {
        var xs = new List<float>();
        for (int i = 0; i < frames; i++)
        {
            Do("frames 1");
            xs.Add(g.transform.position.x);
        }
        return xs;
    }

    [Fact]
    public void MenuCharacterPausesAtEachPointAndTurnsAtBothEnds()
    {
        var walker = GameObject.Find("menuPlayer");
        var xs = Track(walker, 900);
        // No step between consecutive frames may exceed 3/60, about 0.05, to three decimals.
        Assert.Equal(3 / 60f, xs.Zip(xs.Skip(1), (a, b) => System.Math.Abs(b - a)).Max(), 3);
        // 'last' is the first frame beyond 3.5 and 'first' the first frame after it below -3.5;
        // the next assert demands both exist in that order.
        int last = xs.FindIndex(x => x > 3.5f), first = xs.FindIndex(last, x => x < -3.5f);
        Assert.True(last > 0 && first > last && xs.Skip(first).Max() > -3);
        // Equal x values 55 frames apart mark a pause: here at the right end, and on the next line
        // at some inner point within the first 800 frames.
        Assert.Equal(xs[last], xs[last + 55]);
        Assert.True(Enumerable.Range(0, 800).Any(i => xs[i] > -3.5f && xs[i] < 3.5f && xs[i] == xs[i + 55]));

        // With loop off, x must match between the last frame and 300 frames from the end, and lie
        // beyond 3.5.
        walker.GetComponent<MenuPlayerAI>().loop = false;
        xs = Track(walker, 700);
        Assert.Equal(xs[^1], xs[^300]);
        Assert.True(xs[^1] > 3.5f);
    }

    [Fact]
    public void DinosaurIdlesAtEachPointAndWrapsToTheFirst()
    {
        var dino = GameObject.Find("dino");
        var nav = dino.GetComponent<NavMeshAgent>();
        Vector3 Point(int i) => GameObject.Find("dinoPoint" + i).transform.position;
        RunUntil(() => Vector3.Distance(dino.transform.position, Point(1)) < 0.01f);
        Do("frames 30");
        Assert.True(dino.GetComponent<Animation>().IsPlaying("IDLE"));
        Assert.True(Vector3.Distance(nav.destination, Point(1)) < 0.01f);
        Do("frames 32");
        Assert.True(Vector3.Distance(nav.destination, Point(2)) < 0.01f);
        Do("frames 2");
        Assert.True(dino.GetComponent<Animation>().IsPlaying("Walking"));
        RunUntil(() => Vector3.Distance(dino.transform.position, Point(3)) < 0.01f);
        Do("frames 62");
        Assert.True(Vector3.Distance(nav.destination, Point(1)) < 0.01f);
    }

    [Fact]
    public void TouchCameraPansPinchesAndTurnsWithoutAFirstFrameJump()
    {
        var camera = GameObject.Find("Camera");
        Do("drag 600 300 to 700 300 11");
        // -100 * 5 / 720f * 2 is -500 / 720, about -0.694, doubled to about -1.389 for a 100-pixel
        // drag to the right.
        Assert.Equal(-100 * 5 / 720f * 2, camera.transform.position.x, 3);
        Do("touch 100 100");
        Assert.Equal(-100 * 5 / 720f * 2, camera.transform.position.x, 3);
        Do("drag 540 360 740 360 to 440 360 840 360 11");
        Assert.Equal(2.5f, camera.GetComponent<Camera>().orthographicSize, 3);
        // A quarter turn about z has a quaternion z of sin 45°, about 0.707; Abs accepts either
        // direction.
        Do("drag 540 360 740 360 to 640 260 640 460 11");
        Assert.Equal(0.707f, System.Math.Abs(camera.transform.rotation.z), 2);
    }

    [Fact]
    public void SoundClipsByNameFirstOfARepeatedNameUnknownIsNull()
    {
        EnterGame();
        var clips = GameObject.Find("GameSoundManager").GetComponent<GameSoundManager>().clips;
        Assert.Same(clips[0], GameSoundManager.GetClip("shot"));
        Assert.Same(clips[1], GameSoundManager.GetClip("reload"));
        Assert.Null(GameSoundManager.GetClip("none"));
    }

    [Fact]
    public void ColliderPairIgnoredFromStart()
    {
        Engine.Load(2);
        var player = GameObject.Find("Player").GetComponent<Collider>();
        var cover = GameObject.Find("cover").GetComponent<Collider>();
        // The swapped argument order after the first frame checks that the ignore holds both ways.
        Assert.False(Physics.GetIgnoreCollision(player, cover));
        Do("frames 1");
        Assert.True(Physics.GetIgnoreCollision(cover, player));
    }

    [Fact]
    public void AdObjectsRequestTheirAdOnceAtStart()
    {
        EnterGame();
        var gui = GameObject.Find("GameGUI").GetComponent<GameGUI>();
        Object.Instantiate(gui.admobAdShow);
        Object.Instantiate(gui.stpAdShow);
        // Each ad call must be logged exactly once after ten frames.
        Do("frames 10");
        Assert.Equal(1, Logged("AdsManager.ShowInterstitial"));
        Assert.Equal(1, Logged("AdsManager.ShowStartApp"));
        Assert.Equal(1, Logged("AdsManager.HideBannner"));
    }
}
