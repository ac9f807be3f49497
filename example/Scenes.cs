// The two scenes, built in code as the editor's inspector would fill them: placeholder textures and
// styles named after their fields, clips, prefabs kept out of the scene.
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Each builder runs from Engine.Load once the scene is emptied. Every new GameObject joins the
/// scene at once, so template objects go through Engine.Prefab, and components added to them
/// afterwards stay on the template.
/// </summary>
public static class Scenes
{
    /// <summary>The menu, build index 0.</summary>
    public static void Menu()
    {
        var menu = new GameObject("MainMenu");
        menu.AddComponent<AudioSource>().clip = new AudioClip { name = "click" };
        var intert = Engine.Prefab(new GameObject("intert"));
        intert.AddComponent<admobAdShow>();
        // Fill leaves non-null fields alone and only sets Texture and GUIStyle fields, so the
        // prefab reference is assigned by hand.
        Fill(menu.AddComponent<MainMenu>()).intert = intert;

        var camera = new GameObject("Camera");
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<TouchCamera>();

        // Markers point1 to point3 sit at x = -4, 0 and 4 (4 * i - 8) and z = 5, so the walker
        // below starts on point1.
        for (int i = 1; i <= 3; i++)
            Point("point" + i, new Vector3(4 * i - 8, 0, 5));
        var walker = Character("menuPlayer", "enemyPat1", new Vector3(-4, 0, 5));
        var menuPlayer = walker.AddComponent<MenuPlayerAI>();
        menuPlayer.waypoint = new Transform[3];
        menuPlayer.pauseDuration = 1;
        menuPlayer.idleAnim = Clip(walker, "idle");
        menuPlayer.walkAnim = Clip(walker, "walk");

        var dino = new GameObject("dino");
        dino.AddComponent<NavMeshAgent>();
        dino.AddComponent<Animation>();
        // The dino's clips are only registered on its Animation under these names; no field keeps
        // them.
        Clip(dino, "IDLE");
        Clip(dino, "Walking");
        // Patrol points dinoPoint1 to dinoPoint3 sit at x = -6, 0 and 6 (6 * i - 12) and z = 12.
        dino.AddComponent<DinoAI>().patrolWayPoints = Enumerable.Range(1, 3).Select(i => Point("dinoPoint" + i, new Vector3(6 * i - 12, 0, 12))).ToArray();
    }

    /// <summary>The game, build index 2 and "GameScene": the player faces +z, the cover low in front
    /// of it, and each patrol walks in along the gun's line of fire.</summary>
    public static void Game()
    {
        var player = new GameObject("Player") { tag = "Player", layer = 8 };
        player.transform.position = new Vector3(0, 1, 0);
        player.AddComponent<Collider>();
        player.AddComponent<PlayerHealth>();
        var gun = player.AddComponent<Gun>();
        player.AddComponent<SoldierController>();
        // The cover sphere (centre (0, 0, 1), radius 0.6) lies below the gun's line while the
        // player stands: a ray from y = 1 along +z passes 1 unit from its centre and misses.
        // Crouched by 0.8, the ray passes 0.2 from the centre and hits the sphere about 0.43 units
        // out. The ray starts inside the player's own sphere, so that sphere is skipped.
        var cover = new GameObject("cover") { layer = 9 };
        cover.transform.position = new Vector3(0, 0, 1);
        cover.AddComponent<Collider>().radius = 0.6f;
        player.AddComponent<IgnoreCollider>().otherCollider = cover.GetComponent<Collider>();

        var hud = new GameObject("GameGUI");
        hud.AddComponent<AudioSource>();
        var gui = Fill(hud.AddComponent<GameGUI>());
        gui.gun = gun;
        gui.clickSound = new AudioClip { name = "click" };
        gui.admobAdShow = Engine.Prefab(new GameObject("admobAdShow"));
        gui.admobAdShow.AddComponent<admobAdShow>();
        gui.stpAdShow = Engine.Prefab(new GameObject("stpAdShow"));
        gui.stpAdShow.AddComponent<stpAdshow>();

        var blood = Engine.Prefab(new GameObject("blood"));
        var muzzleFlash = Engine.Prefab(new GameObject("muzzleFlash"));
        var ragdoll = Engine.Prefab(new GameObject("ragdoll") { tag = "ragdol" });
        // Enemy k gets three markers numbered from firstPoints[k - 1]. For k = 1 these are point1
        // at (0, 0, 20), where it spawns; point2 at (0, 0, 12), on the gun's line x = 0; and
        // point3 at (3, 0, 20).
        int[] firstPoints = { 1, 6, 12, 16, 22, 28, 31, 34, 37, 40 };
        var spawner = new GameObject("SpawnerManager").AddComponent<SpawnerManager>();
        spawner.enemies = new GameObject[10];
        for (int k = 1; k <= 10; k++)
        {
            Point("point" + firstPoints[k - 1], new Vector3(0, 0, 18 + 2 * k));
            Point("point" + (firstPoints[k - 1] + 1), new Vector3(0, 0, 12));
            Point("point" + (firstPoints[k - 1] + 2), new Vector3(3, 0, 18 + 2 * k));
            var enemy = Character("enemy" + k, "enemyPat" + k, new Vector3(0, 0, 18 + 2 * k));
            enemy.AddComponent<AudioSource>().clip = new AudioClip { name = "shot" };
            var posGo = new GameObject("PosGo");
            posGo.transform.parent = enemy.transform;
            // This is set after the parent, so it is relative to the enemy: (0, 1.5, 20.5) for
            // enemy 1.
            posGo.transform.localPosition = new Vector3(0, 1.5f, 0.5f);
            var ai = enemy.AddComponent<playerAI>();
            ai.waypoint = new Transform[3];
            ai.RunSpeed = 6;
            ai.Bullets = 10;
            ai.PosGo = posGo.transform;
            // Shift binds tighter than |, so this is 256 | 512 = 768, the player's and the cover's
            // layers.
            ai.playerLayer = 1 << player.layer | 1 << cover.layer;
            ai.muzleFlash = muzzleFlash;
            ai.blood = blood;
            ai.ragdoll = ragdoll;
            // Every public AnimationClip field of playerAI gets a clip named after the field,
            // registered on the enemy under that name.
            foreach (var f in typeof(playerAI).GetFields().Where(f => f.FieldType == typeof(AnimationClip)))
                f.SetValue(ai, Clip(enemy, f.Name));
            // Taking the finished enemy out of the scene takes PosGo with it. Instantiate later
            // points each copy's references, such as PosGo, at the copy's own parts.
            spawner.enemies[k - 1] = Engine.Prefab(enemy);
        }

        new GameObject("GameManager").AddComponent<GameManager>();
        new GameObject("GameSoundManager").AddComponent<GameSoundManager>().clips =
            new[] { "shot", "reload", "shot" }.Select(n => new AudioClip { name = n }).ToArray();
        new GameObject("hideBannerad").AddComponent<hideBannerad>();
    }

    /// <summary>Each empty public Texture and GUIStyle field gets a placeholder named after it.</summary>
    static T Fill<T>(T behaviour)
    {
        // Only null public instance fields of T are replaced, so values set before the call are
        // kept.
        foreach (var f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.GetValue(behaviour) == null))
            if (f.FieldType == typeof(Texture))
                f.SetValue(behaviour, new Texture2D { name = f.Name });
            else if (f.FieldType == typeof(GUIStyle))
                f.SetValue(behaviour, new GUIStyle { name = f.Name, normal = { background = new Texture2D { name = f.Name } } });
        return behaviour;
    }

    static GameObject Point(string name, Vector3 position)
    {
        var point = new GameObject(name);
        point.transform.position = position;
        return point;
    }

    /// <summary>A walking character: a character controller one unit wide and two high, and animations.</summary>
    static GameObject Character(string name, string tag, Vector3 position)
    {
        // The controller keeps Collider's default radius 0.5 with centre (0, 1, 0), so its sphere
        // spans heights 0.5 to 1.5 above the position.
        var character = Point(name, position);
        character.tag = tag;
        character.AddComponent<CharacterController>().center = new Vector3(0, 1, 0);
        character.AddComponent<Animation>();
        return character;
    }

    static AnimationClip Clip(GameObject owner, string name)
    {
        // reloadAnim lasts 1.5 seconds and every other clip 1; Animation.IsPlaying measures
        // against length over speed.
        var clip = new AnimationClip { name = name, length = name == "reloadAnim" ? 1.5f : 1 };
        // The owner must already have an Animation, or this throws; Character and the dino add one
        // first.
        owner.GetComponent<Animation>().AddClip(clip, name);
        return clip;
    }
}
