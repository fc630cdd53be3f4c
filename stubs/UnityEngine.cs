/*
 * Stand-in for the Unity engine (namespace UnityEngine), which cannot run here. It is not rebuilt:
 * it is a plain engine that runs the game's scripts the way Unity calls them. Objects and their
 * components, the lifecycle (Awake, OnEnable, Start, Update, OnDisable, found by name), Invoke,
 * coroutines, SendMessage, scenes and PlayerPrefs work for real; there is no renderer, physics or
 * sound device. Engine is the host's side: build scenes, frames, keys, mouse, reset.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        internal bool destroyed;
        public virtual string name { get { return objectName; } set { objectName = value; } }

        static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b) { return Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !Dead(o); }
        public override bool Equals(object o) { return o is Object other ? this == other : o == null && Dead(this); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        static GameObject Owner(Object o) { return o as GameObject ?? (o as Component)?.gameObject; }
        public static void DontDestroyOnLoad(Object target) { Owner(target).kept = true; }
        /// <summary>
        /// Given a component, this destroys its whole GameObject and that object's children, unlike
        /// Unity, which removes only that component.
        /// </summary>
        public static void DestroyImmediate(Object target) { Engine.Destroy(Owner(target)); }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, kept;
        public Transform transform { get; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform here, whereas Unity gives a plain Transform to
            // objects outside UI.
            transform = new RectTransform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy { get { return !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (active == value) { return; }
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy) { Engine.Activate(this, !was); }
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (!Engine.building && activeInHierarchy) { Engine.Wake(c); }
            return c;
        }
        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

        public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy); }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool heard = false;
            foreach (var b in components.OfType<MonoBehaviour>().ToArray())
            {
                var m = Engine.Method(b.GetType(), methodName, value != null);
                if (m == null) { continue; }
                heard = true;
                var p = m.GetParameters();
                Engine.Call(b, m, p.Length == 0 ? null : new[] { value ?? (p[0].ParameterType.IsValueType ? Activator.CreateInstance(p[0].ParameterType) : null) });
            }
            if (!heard && options == SendMessageOptions.RequireReceiver) { Debug.LogError("SendMessage " + methodName + " has no receiver!"); }
        }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        internal bool awoken, started;
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { gameObject.SendMessage(methodName, value, options); }
        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            gameObject.SendMessage(methodName, value, options);
            foreach (var child in transform.children.ToArray())
            {
                if (child.gameObject.activeInHierarchy) { child.BroadcastMessage(methodName, value, SendMessageOptions.DontRequireReceiver); }
            }
        }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        /// <summary>
        /// position is a plain field: moving a parent leaves its children's positions unchanged,
        /// unlike Unity, where a child's world position follows its parent. localScale likewise
        /// affects nothing.
        /// </summary>
        public Vector3 position;
        public Vector3 localScale = Vector3.one;
        public Transform parent
        {
            get { return parentTransform; }
            set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
        }
    }

    public class RectTransform : Transform { }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) { return; }
                isEnabled = value;
                if (awoken && gameObject.activeInHierarchy) { Engine.Call(this, value ? "OnEnable" : "OnDisable"); }
            }
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal IEnumerator routine;
        internal float wakeTime;
        internal int wakeFrame;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0); }
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, at = Time.time + time, rate = repeatRate });
        }

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.Begin(this, routine, null); }
        public Coroutine StartCoroutine(string methodName)
        {
            return Engine.Begin(this, (IEnumerator)Engine.Method(GetType(), methodName, false).Invoke(this, null), methodName);
        }
        public void StopCoroutine(string methodName) { Engine.routines.RemoveAll(r => r.owner == (object)this && r.methodName == methodName); }
        public void StopAllCoroutines() { Engine.routines.RemoveAll(r => r.owner == (object)this); }
    }

    public class Camera : Behaviour { }

    public class AnimationState
    {
        public float speed = 1, time, length = 1;
        internal bool playing;
    }

    public enum PlayMode { StopSameLayer }

    /// <summary>Clips are art, so every clip name has a blank one-second clip.</summary>
    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public AnimationState this[string clip]
        {
            get
            {
                if (!states.TryGetValue(clip, out var s)) { states[clip] = s = new AnimationState(); }
                return s;
            }
        }
        public bool Play(string clip, PlayMode mode = PlayMode.StopSameLayer)
        {
            foreach (var other in states.Values) { other.playing = false; }
            var s = this[clip];
            if (s.speed >= 0 && s.time >= s.length) { s.time = 0; }
            return s.playing = true;
        }
        public bool IsPlaying(string clip) { return states.TryGetValue(clip, out var s) && s.playing; }
        void Update()
        {
            foreach (var s in states.Values.Where(s => s.playing))
            {
                s.time += Time.deltaTime * s.speed;
                if (s.time > s.length || s.time < 0) { s.playing = false; s.time = 0; }
            }
        }
    }

    public class AudioClip : Object { }

    /// <summary>There is no sound device: a clip that would sound prints one line naming it.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Play only sets isPlaying, which stays true until Pause. In Unity, a clip that does not
        /// loop stops playing when it ends.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Pause() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { Debug.Log("Sound: " + clip.name); }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f) { Debug.Log("Sound: " + clip.name); }
    }

    public static class AudioListener { public static float volume = 1; }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static float Distance(Vector3 a, Vector3 b) { var d = a - b; return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z); }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Mathf.Clamp01(t); }
        public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
    }

    public static class Mathf
    {
        public const float Infinity = float.PositiveInfinity;
        public static float Abs(float f) { return Math.Abs(f); }
        public static float Clamp(float v, float min, float max) { return Math.Clamp(v, min, max); }
        public static int Clamp(int v, int min, int max) { return Math.Clamp(v, min, max); }
        public static int Max(int a, int b) { return Math.Max(a, b); }
        public static float Clamp01(float v) { return Math.Clamp(v, 0f, 1f); }
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
        public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
        public static bool Approximately(float a, float b) { return Math.Abs(b - a) < Math.Max(1E-06f * Math.Max(Math.Abs(a), Math.Abs(b)), float.Epsilon * 8); }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) { return random.Next(min, max); }
        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static int GetInt(string key) { return values.TryGetValue(key, out var v) && v is int i ? i : 0; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static string GetString(string key) { return values.TryGetValue(key, out var v) && v is string s ? s : ""; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }
        public static void Save() { }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; }
    public static class Screen { public static int sleepTimeout; }

    /// <summary>
    /// Only these three keys exist here, while Unity's KeyCode covers every key.
    /// </summary>
    public enum KeyCode { None, Escape, L }

    public static class Input
    {
        internal static KeyCode pressed;
        public static Vector3 mousePosition;
        /// <summary>
        /// This is true only for the single key Engine.Press set, and Frame clears it at its end.
        /// So a press lasts one frame, as in Unity, but here no two keys can be down in the same
        /// frame.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) { return key == pressed; }
    }

    public static class Time
    {
        /// <summary>
        /// Time moves only when Engine.Frame runs, by the fixed FrameTime scaled by timeScale, and
        /// deltaTime is 0 before the first frame. Unity measures real frame times.
        /// </summary>
        public static float timeScale = 1, deltaTime, time;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation
    {
        internal int scene;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }

    public static class Application
    {
        public static int loadedLevel { get { return SceneManager.GetActiveScene().buildIndex; } }
        public static void LoadLevel(int index) { SceneManager.LoadScene(index); }
        /// <summary>
        /// Quit only sets a flag, which the host's loop checks before reading each command; Unity
        /// closes the player.
        /// </summary>
        public static void Quit() { Engine.quit = true; }
    }

    [AttributeUsage(AttributeTargets.All)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.All)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.All)] public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.All)] public class ContextMenu : Attribute { public ContextMenu(string itemName) { } }

    /// <summary>The host's side of the engine: the start and the tests drive it.</summary>
    public static class Engine
    {
        public const float FrameTime = 1f / 60;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static readonly List<Action> later = new List<Action>();
        internal static bool building, quit;
        internal static int activeScene = -1, frame;

        internal class Invocation { public MonoBehaviour owner; public string method; public float at, rate; }

        public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }
        public static bool QuitCalled { get { return quit; } }
        public static void AddScene(string name, Action build) { scenes.Add((name, build)); }

        /// <summary>Destroys every object, empties PlayerPrefs and the build scenes, and resets time.</summary>
        public static void Reset()
        {
            foreach (var o in objects.ToArray()) { Destroy(o); }
            invokes.Clear(); routines.Clear(); scenes.Clear(); loads.Clear(); later.Clear();
            PlayerPrefs.DeleteAll();
            activeScene = -1; frame = 0; quit = false;
            Time.timeScale = 1; Time.time = 0; Time.deltaTime = 0;
            Input.pressed = KeyCode.None; Input.mousePosition = Vector3.zero;
        }

        public static void Press(KeyCode key) { Input.pressed = key; Frame(); }
        public static void Run(float seconds) { for (float t = 0; t < seconds - FrameTime / 2; t += FrameTime) { Frame(); } }

        /// <summary>For a service's answer: runs at the start of the next frame.</summary>
        internal static void Later(Action answer) { later.Add(answer); }

        /// <summary>One frame: answers and loads pending, then Start, Update, due invokes and coroutines.</summary>
        public static void Frame()
        {
            frame++;
            var answers = later.ToArray();
            later.Clear();
            foreach (var answer in answers)
            {
                try { answer(); }
                catch (Exception e) { Debug.LogError(e); }
            }
            foreach (var op in loads.ToArray())
            {
                // An asynchronous load's progress climbs 0.3 a frame and is capped at 0.9: from 0
                // it reads 0.3, 0.6 and 0.9 over three frames, and the scene is built on the
                // fourth. Unity's progress follows the real loading. LoadScene starts at 0.9, so
                // it builds on the next frame.
                if (op.progress < 0.9f) { op.progress = Math.Min(0.9f, op.progress + 0.3f); continue; }
                loads.Remove(op);
                Load(op.scene);
                op.progress = 1; op.isDone = true;
            }
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            var live = Live().ToArray();
            foreach (var b in live.Where(b => !b.started && Live(b))) { b.started = true; Call(b, "Start"); }
            foreach (var b in live.Where(b => b.started && Live(b))) { Call(b, "Update"); }
            foreach (var i in invokes.ToArray())
            {
                if (i.at > Time.time || !invokes.Contains(i)) { continue; }
                if (i.owner.destroyed || i.rate <= 0) { invokes.Remove(i); }
                else { i.at += i.rate; }
                if (!i.owner.destroyed) { Call(i.owner, Method(i.owner.GetType(), i.method, false)); }
            }
            foreach (var r in routines.ToArray())
            {
                if (routines.Contains(r) && r.wakeFrame <= frame && r.wakeTime <= Time.time) { Step(r); }
            }
            Input.pressed = KeyCode.None;
        }

        static IEnumerable<Behaviour> Live() { return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Behaviour>()); }
        static bool Live(Behaviour b) { return !b.destroyed && b.enabled && b.awoken && b.gameObject.activeInHierarchy; }

        internal static void Load(int index)
        {
            foreach (var o in objects.Where(o => !o.kept && o.transform.parent == null).ToArray()) { Destroy(o); }
            routines.RemoveAll(r => r.owner.destroyed);
            activeScene = index;
            int first = objects.Count;
            building = true;
            try { scenes[index].build(); }
            finally { building = false; }
            foreach (var o in objects.Skip(first).ToArray())
            {
                if (o.activeInHierarchy) { foreach (var c in o.components.ToArray()) { if (!c.awoken) { Wake(c); } } }
            }
        }

        internal static void Wake(Component c)
        {
            c.awoken = true;
            Call(c, "Awake");
            if (c is Behaviour b && b.enabled && !c.destroyed) { Call(c, "OnEnable"); }
        }

        internal static void Activate(GameObject o, bool on)
        {
            if (building) { return; }
            foreach (var c in o.components.ToArray())
            {
                if (on && !c.awoken) { Wake(c); }
                else if (c is Behaviour b && b.enabled && c.awoken) { Call(c, on ? "OnEnable" : "OnDisable"); }
                if (!on) { routines.RemoveAll(r => r.owner == (object)c); }
            }
            foreach (var child in o.transform.children.ToArray()) { if (child.gameObject.active) { Activate(child.gameObject, on); } }
        }

        internal static void Destroy(GameObject o)
        {
            if (o.destroyed) { return; }
            foreach (var child in o.transform.children.ToArray()) { Destroy(child.gameObject); }
            bool wasActive = o.activeInHierarchy;
            foreach (var c in o.components.ToArray())
            {
                if (wasActive && c.awoken && c is Behaviour b && b.enabled) { Call(c, "OnDisable"); }
                c.destroyed = true;
            }
            o.destroyed = true;
            objects.Remove(o);
            routines.RemoveAll(r => r.owner.gameObject == (object)o);
        }

        internal static Coroutine Begin(MonoBehaviour owner, IEnumerator routine, string name)
        {
            var r = new Coroutine { owner = owner, routine = routine, methodName = name };
            routines.Add(r);
            Step(r);
            return r;
        }

        static void Step(Coroutine r)
        {
            bool more;
            try { more = r.routine.MoveNext(); }
            catch (Exception e) { Debug.LogError(e); more = false; }
            if (!more || r.owner.destroyed) { routines.Remove(r); return; }
            // Only WaitForSeconds delays a routine: anything else it yields, including a
            // Coroutine, resumes it on the next frame. Unity instead waits for a yielded coroutine
            // to finish.
            var wait = r.routine.Current as WaitForSeconds;
            r.wakeTime = wait == null ? 0 : Time.time + wait.seconds;
            r.wakeFrame = frame + 1;
        }

        static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
        internal static MethodInfo Method(Type type, string name, bool withArgument)
        {
            if (!methods.TryGetValue((type, name, withArgument), out var m))
            {
                var all = new List<MethodInfo>();
                for (var t = type; t != null; t = t.BaseType)
                {
                    all.AddRange(t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly).Where(x => x.Name == name && x.GetParameters().Length <= 1));
                }
                methods[(type, name, withArgument)] = m = all.OrderBy(x => x.GetParameters().Length == (withArgument ? 1 : 0) ? 0 : 1).FirstOrDefault();
            }
            return m;
        }

        internal static void Call(Component c, string name) { Call(c, Method(c.GetType(), name, false)); }
        internal static void Call(Component c, MethodInfo m, object[] args = null)
        {
            if (m == null) { return; }
            try { m.Invoke(c, args); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static int sceneCountInBuildSettings { get { return Engine.scenes.Count; } }
        public static Scene GetActiveScene()
        {
            int i = Engine.activeScene;
            // Before the first load is built, the active scene has buildIndex -1, whereas Unity
            // always has an active scene.
            return new Scene { buildIndex = i, name = i < 0 ? "" : Engine.scenes[i].name };
        }
        public static void LoadScene(int sceneBuildIndex) { Engine.loads.Add(new AsyncOperation { scene = sceneBuildIndex, progress = 0.9f }); }
        public static void LoadScene(string sceneName) { LoadScene(Engine.scenes.FindIndex(s => s.name == sceneName)); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            var op = new AsyncOperation { scene = sceneBuildIndex };
            Engine.loads.Add(op);
            return op;
        }
    }
}
