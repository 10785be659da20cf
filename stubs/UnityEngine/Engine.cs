// Stand-in for the Unity engine (UnityEngine.dll); it is not Unity. It holds only the members that the
// game's scripts, its managers and the console player (player/) call, and behaves as Unity does where a
// script relies on it: object lookup, the messages Awake, OnEnable, Start, Update and OnDisable,
// Instantiate and Destroy, coroutines and Invoke on a clock that the frame loop advances, RectTransform
// geometry and scene loading. Nothing is drawn, and sound is a device: an AudioSource keeps its state and
// logs what it starts and stops. Engine, at the end of this file, is the stand-in's own frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        internal Vector2 Scale(Vector2 by) => new Vector2(x * by.x, y * by.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Rect
    {
        public float width, height;
        public Vector2 size => new Vector2(width, height);
    }

    public class Object
    {
        public virtual string name { get; set; }

        public static void Destroy(Object obj) => ((GameObject)obj).DestroyTree();

        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).keepOnLoad = true;

        /// <summary>Copies the whole object tree of original under parent and returns the copy's counterpart of original.</summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            Engine.building++;
            GameObject copy = source.CopyTree(parent);
            Engine.building--;
            copy.name = source.name + "(Clone)";
            Engine.Refresh(copy);
            return original is GameObject ? (T)(Object)copy : (T)(Object)copy.components[source.components.IndexOf((Component)(Object)original)];
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keepOnLoad, destroyed;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            Attach(new RectTransform());
            Engine.roots.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            Engine.Refresh(this);
        }

        public static GameObject Find(string name) => Engine.roots.SelectMany(root => root.Tree()).FirstOrDefault(go => go.name == name && go.activeInHierarchy);

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>Looks in this object, then depth first in its children whose own active flag is set.</summary>
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
                if (found == null && child.gameObject.activeSelf) found = child.gameObject.GetComponentInChildren<T>();
            return found;
        }

        public T AddComponent<T>() where T : Component
        {
            T component = Activator.CreateInstance<T>();
            Attach(component);
            Engine.Refresh(this);
            return component;
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour) Engine.behaviours.Add(behaviour);
        }

        internal IEnumerable<GameObject> Tree() => new[] { this }.Concat(transform.children.ToList().SelectMany(child => child.gameObject.Tree()));

        internal GameObject CopyTree(Transform parent)
        {
            GameObject copy = new GameObject(name) { activeSelf = activeSelf };
            copy.transform.SetParent(parent);
            ((RectTransform)copy.transform).CopyGeometry((RectTransform)transform);
            foreach (Component component in components.Skip(1)) copy.Attach(component.Copy());
            foreach (Transform child in transform.children) child.gameObject.CopyTree(copy.transform);
            return copy;
        }

        internal void DestroyTree()
        {
            transform.SetParent(null);
            Engine.roots.Remove(this);
            foreach (GameObject go in Tree()) go.destroyed = true;
            Engine.Refresh(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        internal virtual Component Copy() => (Component)MemberwiseClone();
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public virtual Vector3 localPosition { get; set; }

        public void SetParent(Transform newParent)
        {
            if (parent == null) Engine.roots.Remove(gameObject); else parent.children.Remove(this);
            parent = newParent;
            if (parent == null) Engine.roots.Add(gameObject); else parent.children.Add(this);
            Engine.Refresh(gameObject);
        }

        /// <summary>Finds a descendant by a path of names, inactive ones too.</summary>
        public Transform Find(string path)
        {
            Transform found = this;
            foreach (string part in path.Split('/'))
                if ((found = found?.children.FirstOrDefault(child => child.name == part)) == null) return null;
            return found;
        }
    }

    /// <summary>Anchored at the parent's centre: the rect's size is sizeDelta and its local position the anchored one.</summary>
    public sealed class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta = new Vector2(100, 100);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        float z;

        public Rect rect => new Rect { width = sizeDelta.x, height = sizeDelta.y };

        public override Vector3 localPosition
        {
            get => new Vector3(anchoredPosition.x, anchoredPosition.y, z);
            set { anchoredPosition = value; z = value.z; }
        }

        /// <summary>The lower left corner; setting it keeps the upper right one where it is.</summary>
        public Vector2 offsetMin
        {
            get => anchoredPosition - sizeDelta.Scale(pivot);
            set => SetCorners(value, offsetMax);
        }

        /// <summary>The upper right corner; setting it keeps the lower left one where it is.</summary>
        public Vector2 offsetMax
        {
            get => anchoredPosition + sizeDelta.Scale(new Vector2(1 - pivot.x, 1 - pivot.y));
            set => SetCorners(offsetMin, value);
        }

        void SetCorners(Vector2 min, Vector2 max)
        {
            sizeDelta = max - min;
            anchoredPosition = min + sizeDelta.Scale(pivot);
        }

        internal void CopyGeometry(RectTransform source)
        {
            anchoredPosition = source.anchoredPosition;
            sizeDelta = source.sizeDelta;
            pivot = source.pivot;
            z = source.z;
        }
    }

    public class Canvas : Component { }

    public class MonoBehaviour : Component
    {
        internal bool awake, on, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Engine.Advance(this, routine);
            return new Coroutine();
        }

        public void StopAllCoroutines() => Engine.coroutines.RemoveAll(coroutine => coroutine.owner == this);

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.time + time));
    }

    public sealed class Coroutine { }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitUntil
    {
        internal readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
    }

    public class AsyncOperation { }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogException(Exception exception) => Console.Error.WriteLine(exception);
    }

    public static class Application
    {
        /// <summary>The player's writable data folder: PERSISTENT_DATA_PATH when it is set.</summary>
        public static string persistentDataPath => Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "AcientSoldier");

        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
    }

    public static class Screen
    {
        public static int width => 720;
        public static int height => 1280;
    }

    public sealed class AudioClip : Object
    {
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) => new AudioClip { name = name };
    }

    /// <summary>Plays nothing: keeps clip, volume, loop and playing, and logs what it starts and stops.</summary>
    public sealed class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Debug.Log($"sound: play {clip?.name} (loop {loop}, volume {volume})");
        }

        public void Stop()
        {
            isPlaying = false;
            Debug.Log($"sound: stop {clip?.name}");
        }
    }

    /// <summary>The stand-in's own frame loop, which the console player drives; not a Unity API.</summary>
    public static class Engine
    {
        /// <summary>Builds the objects of the scene of that name; set by the player.</summary>
        public static Action<string> sceneBuilder;
        /// <summary>The objects at the top of the loaded scenes.</summary>
        public static readonly List<GameObject> roots = new List<GameObject>();

        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<(MonoBehaviour owner, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine, Func<bool> ready)> coroutines = new List<(MonoBehaviour, IEnumerator, Func<bool>)>();
        internal static int building;
        internal static double time;
        internal static string pendingScene;

        /// <summary>Runs one frame: a scene load asked for, Start where due, Update, then due Invokes and coroutines.</summary>
        public static void Step(float deltaTime)
        {
            if (pendingScene != null) LoadScene();
            time += deltaTime;
            behaviours.RemoveAll(behaviour => behaviour.gameObject.destroyed);
            foreach (MonoBehaviour behaviour in behaviours.ToList())
                if (behaviour.on && !behaviour.started)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            foreach (MonoBehaviour behaviour in behaviours.ToList())
                if (behaviour.on && behaviour.started) Send(behaviour, "Update");
            foreach (var call in invokes.Where(call => call.at <= time).ToList())
            {
                invokes.Remove(call);
                if (!call.owner.gameObject.destroyed) Send(call.owner, call.method);
            }
            foreach (var coroutine in coroutines.ToList())
            {
                if (coroutine.owner.on && !coroutine.ready()) continue;
                coroutines.Remove(coroutine);
                if (coroutine.owner.on) Advance(coroutine.owner, coroutine.routine);
            }
        }

        static void LoadScene()
        {
            string name = pendingScene;
            pendingScene = null;
            foreach (GameObject root in roots.Where(root => !root.keepOnLoad).ToList()) root.DestroyTree();
            building++;
            try { sceneBuilder(name); }
            finally { building--; }
            foreach (GameObject root in roots.ToList()) Refresh(root);
        }

        /// <summary>Calls Awake, OnEnable and OnDisable where a behaviour's object came into or left the hierarchy's active part.</summary>
        internal static void Refresh(GameObject top)
        {
            foreach (GameObject go in top.Tree())
                foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().ToList())
                {
                    bool active = building == 0 && go.activeInHierarchy;
                    if (active == behaviour.on) continue;
                    behaviour.on = active;
                    if (active && !behaviour.awake)
                    {
                        behaviour.awake = true;
                        Send(behaviour, "Awake");
                    }
                    Send(behaviour, active ? "OnEnable" : "OnDisable");
                }
        }

        internal static void Advance(MonoBehaviour owner, IEnumerator routine)
        {
            bool more = false;
            Run(() => more = routine.MoveNext());
            if (!more) return;
            // WaitForSeconds takes float seconds; the small allowance keeps their rounding from costing a frame.
            double until = time + ((routine.Current as WaitForSeconds)?.seconds ?? 0) - 1e-4;
            Func<bool> ready = routine.Current is WaitUntil wait ? wait.predicate : () => time >= until;
            coroutines.Add((owner, routine, ready));
        }

        static void Send(MonoBehaviour behaviour, string message)
        {
            MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (method != null) Run(() => method.Invoke(behaviour, null));
        }

        /// <summary>As in Unity, an exception in a script is logged and the frame goes on.</summary>
        public static void Run(Action action)
        {
            try { action(); }
            catch (Exception exception) { Debug.LogException(exception is TargetInvocationException invocation ? invocation.InnerException : exception); }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene is switched at the start of the next frame.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            Engine.pendingScene = sceneName;
            return new AsyncOperation();
        }
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>The scripts only import this namespace; the console player takes the clicks.</summary>
    public class EventSystem : Component { }
}
