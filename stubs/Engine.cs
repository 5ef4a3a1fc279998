// A stand-in for the Unity engine, not the engine: the objects, components and player loop that
// the game's scripts call, and the few calls (class Engine) with which the host drives them.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// This Object has no == overload, so a destroyed object still compares unequal to null, unlike
    /// Unity, where it compares equal to null.
    /// </summary>
    public class Object
    {
        public string name;

        /// <summary>Clones a GameObject with its children and components (which then get Awake).</summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            // Only GameObjects are cloned here, and each component is a shallow copy whose fields
            // still point at the original's objects, unlike Unity, which clones any Object and
            // remaps references within the copied hierarchy.
            return Clone(original as GameObject, parent, original.name + "(Clone)") as T;
        }

        static GameObject Clone(GameObject original, Transform parent, string name)
        {
            GameObject copy = new GameObject(name);
            copy.SetActive(original.activeSelf);
            copy.transform.parent = parent;
            foreach (Component component in original.components)
            {
                if (!(component is Transform))
                    copy.Attach((Component)component.MemberwiseClone());
            }
            foreach (Transform child in original.transform.children)
                Clone(child.gameObject, copy.transform, child.gameObject.name);
            return copy;
        }

        /// <summary>The object leaves the scene at the end of the step that reaches t seconds from now.</summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            // Only GameObjects are handled here, while Unity can also destroy a single component.
            Engine.destroys.Add((obj as GameObject, Time.time + t));
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>Runs the routine up to its first yield at once; the steps resume it.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(routine);
            if (routine.MoveNext() && !coroutine.stopped)
                Engine.coroutines.Add(coroutine);
            return coroutine;
        }

        public void StopCoroutine(Coroutine routine)
        {
            routine.stopped = true;
            Engine.coroutines.Remove(routine);
        }
    }

    public sealed class Coroutine
    {
        internal readonly IEnumerator routine;
        internal bool stopped;

        internal Coroutine(IEnumerator routine) => this.routine = routine;
    }

    public class WaitForFixedUpdate { }

    public class WaitForEndOfFrame { }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Transform Find(string n) => children.Find(child => child.gameObject.name == n);
    }

    public class RectTransform : Transform { }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>A new object in the scene. Every object here is a UI object, with a RectTransform.</summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = Attach(new RectTransform());
            Engine.objects.Add(this);
        }

        internal T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour)
                Engine.Call(component, "Awake");
            return component;
        }

        public T AddComponent<T>() where T : Component, new() => Attach(new T());

        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in components)
            {
                if (component is T found)
                    return found;
            }
            return null;
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            // Inactive children are searched too in this stub, unlike Unity, which by default
            // returns components only from active GameObjects.
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
                found ??= child.gameObject.GetComponentInChildren<T>();
            return found;
        }

        /// <summary>Sees active objects only.</summary>
        public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name && o.activeInHierarchy);
    }

    /// <summary>Not Unity's: what the host calls to drive the scene.</summary>
    public static class Engine
    {
        /// <summary>The scene's objects in the order they were made.</summary>
        public static readonly List<GameObject> objects = new List<GameObject>();
        /// <summary>What SceneManager.LoadScene asked for: a build index or a scene name.</summary>
        public static object loadedScene;
        public static bool quit;

        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(GameObject, float)> destroys = new List<(GameObject, float)>();
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), heldBefore = new HashSet<KeyCode>();

        /// <summary>An empty scene with this build index, at time 0.</summary>
        public static void Reset(int buildIndex)
        {
            objects.Clear();
            coroutines.Clear();
            destroys.Clear();
            assets.Clear();
            held.Clear();
            heldBefore.Clear();
            loadedScene = null;
            quit = false;
            Time.time = 0f;
            Time.timeScale = 1f;
            SceneManagement.SceneManager.activeBuildIndex = buildIndex;
        }

        /// <summary>Makes a prefab loadable by Resources.Load; it leaves the scene.</summary>
        public static void Register(string path, GameObject prefab)
        {
            Remove(prefab);
            assets[path] = prefab;
        }

        /// <summary>One frame with these keys held: Start, Update, coroutines, then due Destroy calls.</summary>
        public static void Step(params KeyCode[] keys)
        {
            heldBefore = held;
            held = new HashSet<KeyCode>(keys);
            Time.time += Time.deltaTime;
            Coroutine[] waiting = coroutines.ToArray();
            List<MonoBehaviour> running = new List<MonoBehaviour>();
            foreach (GameObject o in objects.FindAll(o => o.activeInHierarchy))
            {
                foreach (Component component in o.components)
                {
                    if (component is MonoBehaviour behaviour && behaviour.enabled)
                        running.Add(behaviour);
                }
            }
            foreach (MonoBehaviour behaviour in running)
            {
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in running)
                Call(behaviour, "Update");
            // Every yield, whether WaitForFixedUpdate, WaitForEndOfFrame or null, resumes on the
            // next step, and coroutines keep running after their object is deactivated, unlike
            // Unity, which stops them then.
            foreach (Coroutine coroutine in waiting)
            {
                if (!coroutine.stopped && !coroutine.routine.MoveNext())
                    coroutines.Remove(coroutine);
            }
            foreach ((GameObject, float) due in destroys.ToArray())
            {
                if (due.Item2 <= Time.time)
                {
                    destroys.Remove(due);
                    Remove(due.Item1);
                    due.Item1.transform.parent = null;
                }
            }
        }

        static void Remove(GameObject o)
        {
            objects.Remove(o);
            foreach (Transform child in o.transform.children)
                Remove(child.gameObject);
        }

        internal static void Call(object target, string method)
        {
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }
}
