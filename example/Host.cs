// The example host: does the engine's part for the game (see README), starting in the menu at
// 1280x720 and reading one command a line from standard input.
using System;
using System.Linq;
using UnityEngine;

public static class Host
{
    public static void Main()
    {
        Start("PlayerPrefs.txt");
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
            Command(line);
    }

    /// <summary>Starts the program in the menu, its PlayerPrefs kept in prefsFile.</summary>
    public static void Start(string prefsFile)
    {
        PlayerPrefs.Open(prefsFile);
        Screen.width = 1280;
        Screen.height = 720;
        Time.timeScale = 1;
        Engine.quit = false;
        Engine.log.Clear();
        Engine.levels[0] = Scenes.Menu;
        Engine.levels[2] = Engine.levels["GameScene"] = Scenes.Game;
        Engine.Load(0);
    }

    public static void Command(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        switch (words[0])
        {
            case "frames":
                Frames(int.Parse(words[1]));
                break;
            case "click":
                Input.click = new Vector2(float.Parse(words[1]), float.Parse(words[2]));
                Frames(2);
                break;
            case "key":
                Input.keyDown = Enum.Parse<KeyCode>(words[1]);
                Frames(1);
                break;
            case "touch":
                var fingers = Points(words[1..]);
                Drag(fingers, fingers, words.Length % 2 == 0 ? int.Parse(words[^1]) : 1);
                break;
            case "drag":
                int to = Array.IndexOf(words, "to");
                Drag(Points(words[1..to]), Points(words[(to + 1)..^1]), int.Parse(words[^1]));
                break;
            case "screen":
                GUI.list.ForEach(Console.WriteLine);
                break;
            case "where":
                var g = GameObject.Find(words[1]);
                var camera = g?.GetComponent<Camera>();
                Console.WriteLine(g == null ? words[1] + " not found" : $"{words[1]} position {g.transform.position} rotation {g.transform.rotation}"
                    + (camera == null ? "" : $" size {camera.orthographicSize:F2}"));
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
    }

    /// <summary>Runs n frames; a click or key lasts the first of them.</summary>
    static void Frames(int n)
    {
        for (int i = 0; i < n && !Engine.quit; i++)
        {
            Engine.Frame();
            Input.click = null;
            Input.keyDown = KeyCode.None;
        }
    }

    /// <summary>Pixel pairs (from the top left) in Unity's touch positions (from the bottom left).</summary>
    static Vector2[] Points(string[] numbers) =>
        Enumerable.Range(0, numbers.Length / 2).Select(i => new Vector2(float.Parse(numbers[2 * i]), Screen.height - float.Parse(numbers[2 * i + 1]))).ToArray();

    /// <summary>The fingers move evenly from their first places to the second over n frames, then lift.</summary>
    static void Drag(Vector2[] from, Vector2[] to, int n)
    {
        for (int i = 0; i < n; i++)
        {
            float k = n < 2 ? 1 : i / (n - 1f);
            Input.touches = from.Select((p, f) => new Touch { position = p + (to[f] - p) * k, phase = i == 0 ? TouchPhase.Began : TouchPhase.Moved }).ToArray();
            Frames(1);
        }
        Input.touches = new Touch[0];
        Frames(1);
    }
}
