/*
 * Stand-in for the game engine: not the engine itself, which is not to be had here. It holds the
 * scene's objects and runs the frame loop (Awake, Start, Update, Invoke, coroutines, delayed
 * destroys, animation events, scene loads) for the example, which plays the engine's part through
 * this class. It draws nothing and simulates no physics.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>What the engine's console printed, for the host to show.</summary>
        public static readonly List<string> Console = new List<string>();
        /// <summary>The host's builders of each scene, by index.</summary>
        public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();
        public static int Scene { get; private set; }
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(double due, int frame, GameObject owner, Action action)> timers = new List<(double, int, GameObject, Action)>();
        static readonly List<GameObject> dying = new List<GameObject>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static double now;
        static int frame;
        static int? sceneToLoad;

        /// <summary>The objects of the loaded scenes, in the order they were made.</summary>
        public static IReadOnlyList<GameObject> Objects => objects;

        /// <summary>A fresh engine, as at a new start of the game, keeping its data in dataPath.</summary>
        public static void Reset(string dataPath)
        {
            objects.Clear();
            timers.Clear();
            dying.Clear();
            Console.Clear();
            Scenes.Clear();
            now = 0;
            frame = 0;
            sceneToLoad = null;
            Time.timeScale = 1;
            Input.Phase = null;
            Directory.CreateDirectory(dataPath);
            Application.persistentDataPath = dataPath;
            PlayerPrefs.Load();
            Advertisements.Advertisement.Reset();
            ChartboostSDK.Chartboost.Reset();
            Vungle.Reset();
            GoogleMobileAds.Api.RewardBasedVideoAd.Reset();
        }

        /// <summary>Loads scene i now; a load that a script asks for waits for the end of its frame.</summary>
        public static void LoadScene(int i)
        {
            foreach (var g in objects.Where(g => !g.kept && g.transform.parent == null).ToList())
                Remove(g);
            Scene = i;
            Scenes[i]();
        }

        /// <summary>Takes a template out of the scene: it gets no calls until Instantiate copies it in.</summary>
        public static GameObject Prefab(GameObject g)
        {
            foreach (var o in g.Tree())
                objects.Remove(o);
            return g;
        }

        /// <summary>One frame; the player's move, if any, is taken after Start and before Update.</summary>
        public static void Frame(float step, Action move = null)
        {
            frame++;
            Time.deltaTime = step * Time.timeScale;
            now += Time.deltaTime;
            var live = objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (var b in live.Where(b => !b.awoken && b.gameObject.activeInHierarchy).ToList())
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            foreach (var b in live.Where(b => b.awoken && !b.started && !b.gameObject.dying && b.gameObject.activeInHierarchy).ToList())
            {
                b.started = true;
                Call(b, "Start");
            }
            if (move != null)
                Try(move);
            foreach (var b in live)
                if (b.started && !b.gameObject.gone && !b.gameObject.dying && b.gameObject.activeInHierarchy)
                    Call(b, "Update");
            var due = timers.Where(t => t.due <= now + 1e-6 && t.frame < frame).OrderBy(t => t.due).ToList();
            foreach (var t in due)
            {
                timers.Remove(t);
                if (t.owner == null || !t.owner.gone)
                    Try(t.action);
            }
            if (Input.Phase == TouchPhase.Began)
                Input.Phase = TouchPhase.Stationary;
            else if (Input.Phase == TouchPhase.Ended)
                Input.Phase = null;
            dying.ForEach(Remove);
            dying.Clear();
            if (sceneToLoad is int scene)
            {
                sceneToLoad = null;
                LoadScene(scene);
            }
        }

        internal static void Load(int i) => sceneToLoad = i;

        /// <summary>Runs action after seconds of game time, on a later frame, unless owner is gone by then.</summary>
        internal static void Schedule(GameObject owner, float seconds, Action action) => timers.Add((now + seconds, frame, owner, action));

        internal static void Destroy(GameObject g)
        {
            if (!g.dying && !g.gone)
            {
                g.dying = true;
                dying.Add(g);
            }
        }

        static void Remove(GameObject g)
        {
            g.transform.SetParent(null, false);
            foreach (var o in g.Tree().ToList())
            {
                o.gone = true;
                objects.Remove(o);
            }
            timers.RemoveAll(t => t.owner != null && t.owner.gone);
        }

        internal static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out var m))
            {
                for (var t = type; m == null && t != null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
                methods[(type, name)] = m;
            }
            return m;
        }

        internal static void Call(object target, string name, object arg = null)
        {
            var m = Method(target.GetType(), name);
            if (m != null)
                Try(() => m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg }));
        }

        /// <summary>Runs a script's code; what it throws is printed as the engine's console would.</summary>
        internal static void Try(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null)
                    e = e.InnerException;
                var at = e.StackTrace?.Split('\n').FirstOrDefault(l => !l.Contains("UnityEngine.") && !l.Contains("System."));
                Console.Add(e.GetType().Name + ": " + e.Message + (at == null ? "" : "\n " + at.Trim()));
            }
        }

        internal static void Step(MonoBehaviour b, IEnumerator routine)
        {
            if (routine.MoveNext())
                Schedule(b.gameObject, routine.Current is WaitForSeconds w ? w.seconds : 0, () => Step(b, routine));
        }

        internal static GameObject Copy(GameObject original, Dictionary<object, object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.activeSelf = original.activeSelf;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (var c in original.components.Skip(1))
            {
                var k = c.Copy();
                k.Attach(copy);
                map[c] = k;
            }
            foreach (var child in original.transform.children)
                Copy(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }
    }

    /// <summary>
    /// Object has no == overload in this stub, so a destroyed object never equals null as it does
    /// in Unity; GameObject's gone field marks removal instead.
    /// </summary>
    public class Object
    {
        public string name;

        /// <summary>
        /// In this stub the copy keeps the original's name, while Unity adds (Clone) to it.
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            var map = new Dictionary<object, object>();
            var copy = Engine.Copy(original, map);
            foreach (var c in copy.Tree().SelectMany(g => g.components).OfType<MonoBehaviour>())
                for (var t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is object v && map.TryGetValue(v, out var inCopy))
                            f.SetValue(c, inCopy);
            return copy;
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = Instantiate(original);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        /// <summary>
        /// Given a component, this stub destroys its whole GameObject, while Unity's Destroy
        /// removes only that component.
        /// </summary>
        public static void Destroy(Object obj, float t = 0)
        {
            var g = obj as GameObject ?? ((Component)obj).gameObject;
            if (t > 0)
                Engine.Schedule(null, t, () => Engine.Destroy(g));
            else
                Engine.Destroy(g);
        }

        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

        public static T FindObjectOfType<T>() => Engine.objects.Where(g => g.activeInHierarchy && !g.dying).SelectMany(g => g.components.OfType<T>()).FirstOrDefault();

        internal object CloneFields() => MemberwiseClone();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        internal bool kept, dying, gone;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.Attach(this);
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool was = activeSelf;
            activeSelf = value;
            if (value && !was)
                foreach (var a in components.OfType<Animator>().Where(a => a.defaultState != null))
                    a.Play(a.defaultState);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        /// <summary>
        /// This stub also searches inactive children, while Unity's GetComponentInChildren()
        /// returns only components on active objects.
        /// </summary>
        public T GetComponentInChildren<T>() => Tree().SelectMany(g => g.components.OfType<T>()).FirstOrDefault();

        /// <summary>
        /// Awake runs at the start of the next Engine.Frame in this stub, not inside AddComponent
        /// or Instantiate as in Unity.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            c.Attach(this);
            return c;
        }

        /// <summary>
        /// Only a plain name matches in this stub, while Unity's Find also takes a path such as
        /// a/b.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        /// <summary>
        /// This stub calls every component, not only scripts, and silently skips a method no
        /// component has, while Unity's SendMessage logs an error when there is no receiver.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var c in components.ToList())
                Engine.Call(c, methodName, value);
        }

        internal IEnumerable<GameObject> Tree() => new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree()));
    }

    public class Component : Object
    {
        /// <summary>
        /// Component.name is its own field in this stub, null unless set, while Unity's returns the
        /// GameObject's name.
        /// </summary>
        public GameObject gameObject { get; private set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal void Attach(GameObject g)
        {
            gameObject = g;
            g.components.Add(this);
        }

        internal virtual Component Copy() => (Component)CloneFields();
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) => Engine.Schedule(gameObject, time, () => Engine.Call(this, methodName));

        /// <summary>
        /// Coroutines in this stub run on while the object is inactive and stop only when it is
        /// removed, while Unity stops them when the object is deactivated.
        /// </summary>
        public void StartCoroutine(string methodName) => Engine.Step(this, (IEnumerator)Engine.Method(GetType(), methodName).Invoke(this, null));

        internal override Component Copy()
        {
            var c = (MonoBehaviour)base.Copy();
            c.awoken = c.started = false;
            return c;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = new Quaternion(0, 0, 0, 1);

        public Transform parent => parentTransform;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// Only direct children match, by plain name, in this stub; Unity's Find also takes paths.
        /// </summary>
        public Transform Find(string n) => children.FirstOrDefault(c => c.gameObject.name == n);
        public Vector3 forward => rotation * new Vector3(0, 0, 1);

        /// <summary>
        /// Positions ignore scale here, since this stub's Transform has none.
        /// </summary>
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : parent.rotation.Inverse() * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value.Normalized() : parent.rotation.Inverse() * value.Normalized();
        }

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            var (pos, rot) = (position, rotation);
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
            if (worldPositionStays)
                (position, rotation) = (pos, rot);
        }
    }

    /// <summary>Plays states; events that the host sets call a method of the object's scripts that long after their state starts.</summary>
    public class Animator : Component
    {
        public string defaultState;
        public readonly List<(string state, float time, string method)> events = new List<(string, float, string)>();
        public string state { get; private set; }

        public void Play(string stateName)
        {
            state = stateName;
            foreach (var e in events.Where(e => e.state == stateName))
                Engine.Schedule(gameObject, e.time, () => gameObject.SendMessage(e.method));
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public static class Application
    {
        public static string persistentDataPath { get; internal set; }
        public static void LoadLevel(int index) => Engine.Load(index);
        public static void OpenURL(string url) => Debug.Log("open " + url);
    }

    /// <summary>Kept as lines of key and value in a file in persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        internal static void Load()
        {
            values.Clear();
            if (File.Exists(FilePath))
                foreach (var line in File.ReadAllLines(FilePath).Select(l => l.Split('\t')))
                    values[line[0]] = line[1];
        }

        static void Set(string key, string value)
        {
            // Each set rewrites the file at once in this stub, while Unity keeps changes in memory
            // until Save is called or the application quits.
            values[key] = value;
            File.WriteAllLines(FilePath, values.Select(p => p.Key + "\t" + p.Value));
        }

        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out var v) ? int.Parse(v) : defaultValue;
        public static float GetFloat(string key, float defaultValue) => values.TryGetValue(key, out var v) ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value.ToString());
        public static void SetFloat(string key, float value) => Set(key, value.ToString("R", System.Globalization.CultureInfo.InvariantCulture));
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
    }

    /// <summary>One finger at most; the host sets its phase and position.</summary>
    public static class Input
    {
        public static TouchPhase? Phase;
        public static Vector3 mousePosition;
        public static int touchCount => Phase == null ? 0 : 1;
        public static Touch GetTouch(int index) => new Touch { phase = Phase.Value };
    }

    /// <summary>Screen and world coordinates are the same here.</summary>
    public class Camera
    {
        public static readonly Camera main = new Camera();
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Console.Add(message?.ToString());
        public static void LogWarning(object message) => Engine.Console.Add("warning: " + message);
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class HideInInspector : Attribute { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.Load(sceneBuildIndex);
    }
}
