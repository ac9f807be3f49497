// Stand-in for the Unity engine (UnityEngine), which cannot run here: only the members the game
// calls, plus the few a host (example/, tests/) needs to drive it. It renders and plays nothing:
// GUI calls fill a display list, physics is spheres and rays, ads and links are logged.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
    /// <summary>The host's side: the scene, the frame loop, scene loading and the log.</summary>
    public static class Engine
    {
        public static readonly List<GameObject> scene = new List<GameObject>();
        /// <summary>Scene builders by build index and by name.</summary>
        public static readonly Dictionary<object, Action> levels = new Dictionary<object, Action>();
        public static readonly List<string> log = new List<string>();
        public static bool quit;
        internal static object pendingLevel;
        internal static readonly List<(MonoBehaviour b, string method, float due, float repeat)> invokes = new();
        internal static readonly List<(GameObject g, float due)> destroys = new();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new();

        public static void Log(string line)
        {
            log.Add(line);
            Console.WriteLine(line);
        }

        internal static IEnumerable<GameObject> Active() => scene.Where(g => g.activeInHierarchy);

        static List<MonoBehaviour> Behaviours() => Active().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        /// <summary>One frame at 60 frames a second, in the engine's order.</summary>
        public static void Frame()
        {
            // Time moves by a fixed 1/60 second times timeScale each frame, unlike Unity, where
            // deltaTime is the measured frame time.
            Time.deltaTime = Time.timeScale / 60f;
            Time.time += Time.deltaTime;
            foreach (var b in Behaviours().Where(b => !b.awoken)) { b.awoken = true; Call(b, "Awake"); }
            foreach (var b in Behaviours().Where(b => !b.started)) { b.started = true; Call(b, "Start"); }
            foreach (var b in Behaviours()) Call(b, "Update");
            foreach (var nav in Active().SelectMany(g => g.components.OfType<NavMeshAgent>()).ToList()) nav.Move();
            foreach (var i in invokes.Where(i => Time.time >= i.due).ToList())
            {
                invokes.Remove(i);
                if (i.repeat > 0) invokes.Add((i.b, i.method, i.due + i.repeat, i.repeat));
                Call(i.b, i.method);
            }
            GUI.Begin();
            foreach (var b in Behaviours()) Call(b, "OnGUI");
            foreach (var d in destroys.Where(d => Time.time >= d.due).ToList())
            {
                destroys.Remove(d);
                Remove(d.g);
            }
            if (pendingLevel != null) Load(pendingLevel);
        }

        /// <summary>Destroys every scene object, then builds the level.</summary>
        public static void Load(object level)
        {
            pendingLevel = null;
            foreach (var g in scene.ToList()) Remove(g);
            invokes.Clear();
            destroys.Clear();
            Log("LoadLevel " + level);
            levels[level]();
        }

        /// <summary>Takes an object and its children out of the scene, so that it stays a prefab.</summary>
        public static GameObject Prefab(GameObject g)
        {
            Remove(g);
            return g;
        }

        internal static void Remove(GameObject g)
        {
            if (!g.inScene) return;
            g.inScene = false;
            scene.Remove(g);
            foreach (var child in g.transform.children.ToList()) Remove(child.gameObject);
            invokes.RemoveAll(i => i.b.gameObject == g);
            foreach (var b in g.components.OfType<MonoBehaviour>().Where(b => b.awoken)) Send(b, "OnDestroy");
        }

        static void Call(MonoBehaviour b, string method)
        {
            if (b.gameObject.inScene && b.gameObject.activeInHierarchy) Send(b, method);
        }

        internal static void Send(MonoBehaviour b, string name, object value = null)
        {
            if (!methods.TryGetValue((b.GetType(), name), out var m))
                methods[(b.GetType(), name)] = m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            m?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
        }
    }

    public class Object
    {
        public string name;

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Only a GameObject can be copied here; any other Object throws InvalidCastException,
            // unlike Unity, which clones components too.
            var copy = (GameObject)Instantiate(original);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        /// <summary>An active copy in the scene: fields copied, arrays copied, and references into
        /// the original pointed at the copy; its behaviours get Awake at once, Start in the next frame.</summary>
        public static Object Instantiate(Object original)
        {
            var map = new Dictionary<Object, Object>();
            var copy = Copy((GameObject)original, map);
            copy.name += "(Clone)";
            foreach (var c in map.Values.OfType<Component>())
                for (var t = c.GetType(); t != typeof(Object); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        var value = f.GetValue(c);
                        if (value is Object o && map.TryGetValue(o, out var mapped)) f.SetValue(c, mapped);
                        if (value is not Array a) continue;
                        a = (Array)a.Clone();
                        for (int i = 0; i < a.Length; i++)
                            if (a.GetValue(i) is Object e && map.TryGetValue(e, out mapped)) a.SetValue(mapped, i);
                        f.SetValue(c, a);
                    }
            foreach (var b in map.Values.OfType<MonoBehaviour>().Where(b => b.gameObject.activeInHierarchy))
            {
                b.awoken = true;
                Engine.Send(b, "Awake");
            }
            return copy;
        }

        static GameObject Copy(GameObject g, Dictionary<Object, Object> map)
        {
            // MemberwiseClone copies every field, unserialized private ones too, and lists stay
            // shared with the original, unlike Unity, which clones serialized data only.
            var copy = (GameObject)g.MemberwiseClone();
            map[g] = copy;
            copy.components = g.components.Select(c => (Component)(map[c] = (Component)c.MemberwiseClone())).ToList();
            foreach (var b in copy.components.OfType<MonoBehaviour>()) b.awoken = b.started = false;
            copy.transform = (Transform)map[g.transform];
            Engine.scene.Add(copy);
            copy.inScene = true;
            copy.transform.children = g.transform.children.Select(t => Copy(t.gameObject, map).transform).ToList();
            return copy;
        }

        /// <summary>
        /// A component passed here throws InvalidCastException, unlike Unity, which destroys just
        /// that component.
        /// </summary>
        public static void Destroy(Object obj, float t = 0) => Engine.destroys.Add(((GameObject)obj, Time.time + t));
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public Transform transform;
        internal List<Component> components = new List<Component>();
        internal bool active = true, inScene;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.scene.Add(this);
            inScene = true;
        }

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Only the flag changes: no OnEnable or OnDisable is sent, unlike Unity.
        /// </summary>
        public void SetActive(bool value) => active = value;

        public T AddComponent<T>() where T : Component, new()
        {
            // Awake waits for the next Engine.Frame, unlike Unity, which calls it inside
            // AddComponent on an active object.
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            // options is ignored, so a missing receiver passes silently, unlike Unity, which logs
            // an error under RequireReceiver.
            foreach (var b in components.OfType<MonoBehaviour>().ToList()) Engine.Send(b, methodName, value);
        }

        public static GameObject Find(string name) => Engine.Active().FirstOrDefault(g => g.name == name);
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        /// <summary>
        /// A tag that is not defined gives an empty array here, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Active().Where(g => g.tag == tag).ToArray();
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Animation animation => GetComponent<Animation>();
        public AudioSource audio => GetComponent<AudioSource>();
        public Camera camera => GetComponent<Camera>();
        public Collider collider => GetComponent<Collider>();
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.invokes.Add((this, methodName, Time.time + time, repeatRate));
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get => parentTransform;
            // Only the links change and localPosition is kept, so the world position moves, unlike
            // Unity, where assigning parent keeps the world position.
            set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 forward => rotation * new Vector3(0, 0, 1);
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
        public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
    }

    public class Camera : Component
    {
        public float orthographicSize = 5;
        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;
    }

    /// <summary>A sphere of radius round its object's position plus center.</summary>
    public class Collider : Component
    {
        public Vector3 center;
        /// <summary>
        /// Every collider is a sphere here, unlike Unity, where Collider is an abstract base and
        /// the shape comes from its subclass.
        /// </summary>
        public float radius = 0.5f;
    }

    public enum CollisionFlags { None = 0, CollidedBelow = 4 }

    public class CharacterController : Collider
    {
        /// <summary>Moves the object; the ground is y = 0.</summary>
        public CollisionFlags Move(Vector3 motion)
        {
            // Only the ground at y = 0 stops it; it passes through other colliders, unlike Unity's
            // controller.
            var p = transform.position + motion;
            var flags = p.y <= 0 ? CollisionFlags.CollidedBelow : CollisionFlags.None;
            p.y = MathF.Max(p.y, 0);
            transform.position = p;
            return flags;
        }
    }

    public class NavMeshAgent : Component
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        Vector3? target;

        public Vector3 destination { get => target ?? transform.position; set => target = value; }
        public float remainingDistance => target == null ? 0 : Vector3.Distance(transform.position, target.Value);
        /// <summary>
        /// The agent moves straight toward the destination, with no path finding and no stop at
        /// stoppingDistance, unlike Unity's agent.
        /// </summary>
        internal void Move() => transform.position = Vector3.MoveTowards(transform.position, destination, speed * Time.deltaTime);
    }

    public class AnimationClip : Object
    {
        public float length = 1;
    }

    public class AnimationState
    {
        public AnimationClip clip;
        public float speed = 1;
    }

    public enum PlayMode { StopSameLayer, StopAll }

    public class Animation : Component
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        string playing;
        float started;

        public AnimationState this[string name] => states[name];
        public void AddClip(AnimationClip clip, string newName) => states[newName] = new AnimationState { clip = clip };

        /// <summary>True while the clip's length over its speed has not run out.</summary>
        public bool IsPlaying(string name) => playing == name && Time.time - started < states[name].clip.length / states[name].speed;

        /// <summary>Starts the clip, unless it is playing already.</summary>
        public bool Play(string animation, PlayMode mode = PlayMode.StopSameLayer)
        {
            if (!states.ContainsKey(animation)) return false;
            if (!IsPlaying(animation)) { playing = animation; started = Time.time; }
            return true;
        }
    }

    public class AudioClip : Object
    {
        public float length = 1;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        float end;

        public bool isPlaying => Time.time < end;
        public void Play() => end = Time.time + clip.length;
        /// <summary>
        /// The body is empty, so the clip is ignored, unlike Unity, which plays it over the current
        /// sound.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public static class Physics
    {
        static readonly HashSet<(Collider, Collider)> ignored = new();

        public static void IgnoreCollision(Collider collider1, Collider collider2) => ignored.Add((collider1, collider2));
        public static bool GetIgnoreCollision(Collider collider1, Collider collider2) => ignored.Contains((collider1, collider2)) || ignored.Contains((collider2, collider1));

        /// <summary>The nearest active collider on the ray within maxDistance and the layer mask; a
        /// collider the ray starts inside is not hit.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask = -1)
        {
            hitInfo = default;
            var d = direction.normalized;
            foreach (var c in Engine.Active().Where(g => (layerMask & 1 << g.layer) != 0).SelectMany(g => g.components.OfType<Collider>()))
            {
                var toCenter = c.transform.position + c.center - origin;
                float along = Vector3.Dot(toCenter, d), r2 = c.radius * c.radius, miss2 = toCenter.sqrMagnitude - along * along;
                if (toCenter.sqrMagnitude <= r2 || along < 0 || miss2 > r2) continue;
                float distance = along - MathF.Sqrt(r2 - miss2);
                if (distance <= maxDistance && (hitInfo.collider == null || distance < hitInfo.distance))
                    hitInfo = new RaycastHit { collider = c, point = origin + d * distance, distance = distance };
            }
            return hitInfo.collider != null;
        }
    }

    public static class Debug
    {
        /// <summary>
        /// Draws nothing, unlike Unity, which shows the line in the editor's scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public enum KeyCode { None, Escape }

    public enum TouchPhase { Began, Moved }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>What the host sets for one frame: touches (Unity's bottom-left pixels), the mouse
    /// click (GUI pixels, top-left) and the key pressed.</summary>
    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static Vector2? click;
        public static KeyCode keyDown;

        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetMouseButtonDown(int button) => button == 0 && click != null;
        public static bool GetKeyDown(KeyCode key) => key == keyDown;
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
    }

    public static class Time
    {
        public static float timeScale = 1, deltaTime, time;
    }

    public static class Application
    {
        public static void LoadLevel(int index) => Engine.pendingLevel = index;
        public static void LoadLevel(string name) => Engine.pendingLevel = name;
        public static void OpenURL(string url) => Engine.Log("OpenURL " + url);

        /// <summary>Like the engine, writes the PlayerPrefs on quitting.</summary>
        public static void Quit()
        {
            PlayerPrefs.Save();
            Engine.quit = true;
            Engine.Log("Quit");
        }
    }

    /// <summary>Ints kept in a file of KEY=value lines.</summary>
    public static class PlayerPrefs
    {
        static string file = "PlayerPrefs.txt";
        static Dictionary<string, int> values;

        /// <summary>Host: keep the prefs in path, read from there again.</summary>
        public static void Open(string path)
        {
            file = path;
            values = null;
        }

        static Dictionary<string, int> Values => values ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) => Values[key] = value;

        public static void Save()
        {
            var lines = Values.Select(p => p.Key + "=" + p.Value).ToArray();
            File.WriteAllLines(file, lines);
            Engine.Log("PlayerPrefs saved " + string.Join(" ", lines));
        }
    }

    public class Texture : Object { }

    public class Texture2D : Texture { }

    public static class Resources
    {
        /// <summary>A texture named path where Resources/path.png ships beside the program.</summary>
        public static Object Load(string path) =>
            File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png")) ? new Texture2D { name = path } : null;
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1);
        public static Color red => new Color(1, 0, 0);
        public static Color green => new Color(0, 1, 0);
    }

    public class GUIStyleState
    {
        public Texture2D background;
        public Color textColor;
    }

    public class GUIStyle
    {
        public string name;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    /// <summary>Draws nothing: each call adds a line to this frame's display list.</summary>
    public static class GUI
    {
        public static readonly List<string> list = new List<string>();
        static readonly Stack<Vector2> offsets = new Stack<Vector2>();
        static Vector2 offset;
        static bool clickUsed;

        internal static void Begin()
        {
            list.Clear();
            offsets.Clear();
            offset = Vector2.zero;
            clickUsed = false;
        }

        static Rect At(Rect r) => new Rect(r.x + offset.x, r.y + offset.y, r.width, r.height);

        public static void DrawTexture(Rect position, Texture image)
        {
            if (image == null) throw new ArgumentNullException(nameof(image), "GUI.DrawTexture at " + At(position));
            list.Add("texture " + image.name + " " + At(position));
        }

        public static void Label(Rect position, string text, GUIStyle style = null) => list.Add("label \"" + text + "\" " + At(position));

        /// <summary>True for this frame's click inside the rect, once.</summary>
        public static bool Button(Rect position, string text, GUIStyle style = null)
        {
            var r = At(position);
            list.Add("button " + (style == null ? "button" : style.name + "[" + style.normal.background?.name + "]") + " " + r);
            // The button fires in the frame of the click itself, unlike Unity, whose GUI.Button
            // reports the mouse release.
            if (clickUsed || Input.click == null || !r.Contains(Input.click.Value)) return false;
            return clickUsed = true;
        }

        public static void BeginGroup(Rect position)
        {
            offsets.Push(offset);
            offset += new Vector2(position.x, position.y);
        }

        public static void EndGroup() => offset = offsets.Pop();

        /// <summary>
        /// There is no clipping and viewRect is ignored. The scroll position comes back unchanged,
        /// unlike Unity, which returns it moved by the user's scrolling.
        /// </summary>
        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
        {
            BeginGroup(position);
            offset -= scrollPosition;
            return scrollPosition;
        }

        public static void EndScrollView() => EndGroup();
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public bool Contains(Vector2 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
        public override string ToString() => $"({x:0.#}, {y:0.#}, {width:0.#}, {height:0.#})";
    }

    public static class Mathf
    {
        public const float Deg2Rad = MathF.PI * 2f / 360f;
        public static float Asin(float f) => MathF.Asin(f);
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
        public static int Clamp(int value, int min, int max) => Math.Clamp(value, min, max);
        public static int Max(int a, int b) => Math.Max(a, b);
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
        public float magnitude => MathF.Sqrt(x * x + y * y);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public float sqrMagnitude => x * x + y * y + z * z;
        public float magnitude => MathF.Sqrt(sqrMagnitude);
        public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : default;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            var toTarget = target - current;
            return toTarget.magnitude <= maxDistanceDelta ? target : current + toTarget.normalized * maxDistanceDelta;
        }

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    /// <summary>Unity's rotations, worked out with System.Numerics (the same products and order).</summary>
    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        N.Quaternion n => new N.Quaternion(x, y, z, w);
        static Quaternion From(N.Quaternion q) => new Quaternion(q.X, q.Y, q.Z, q.W);

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);
        public static Quaternion operator *(Quaternion a, Quaternion b) => From(a.n * b.n);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var r = N.Vector3.Transform(new N.Vector3(v.x, v.y, v.z), q.n);
            return new Vector3(r.X, r.Y, r.Z);
        }

        public static Quaternion Inverse(Quaternion q) => From(N.Quaternion.Inverse(q.n));

        /// <summary>z degrees about z, then x about x, then y about y.</summary>
        public static Quaternion Euler(Vector3 euler) =>
            From(N.Quaternion.CreateFromYawPitchRoll(euler.y * MathF.PI / 180, euler.x * MathF.PI / 180, euler.z * MathF.PI / 180));

        /// <summary>Turns +z to forward, keeping y up.</summary>
        public static Quaternion LookRotation(Vector3 forward)
        {
            var f = forward.normalized;
            return From(N.Quaternion.CreateFromYawPitchRoll(MathF.Atan2(f.x, f.z), -MathF.Asin(f.y), 0));
        }

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => From(N.Quaternion.Slerp(a.n, b.n, Math.Clamp(t, 0, 1)));
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2}, {w:F2})";
    }
}
