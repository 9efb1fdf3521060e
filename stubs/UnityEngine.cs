// Stand-in for Unity's engine core (UnityEngine), not Unity itself: objects, components, the
// lifecycle messages, coroutines and the frame loop, enough for the game's scene scripts to run
// unchanged. Scenes are built in code by the host (Player), and nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public string name { get; set; }

        /// <summary>
        /// Destroys a GameObject and its children at once: their components get OnDisable, their
        /// coroutines stop, and every reference to them compares equal to null from then on.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject gameObject = (GameObject)obj;
            foreach (GameObject go in gameObject.Tree())
            {
                go.destroyed = true;
                go.components.ForEach(component => component.destroyed = true);
            }
            Engine.Refresh(gameObject);
            Engine.roots.Remove(gameObject);
            gameObject.transform.parent?.children.Remove(gameObject.transform);
        }

        /// <summary>
        /// As in Unity, only a root object is kept through a Single scene load; on a child it does
        /// nothing.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject gameObject = (GameObject)target;
            if (gameObject.transform.parent == null)
            {
                gameObject.kept = true;
            }
        }

        // Unity's "fake null": a destroyed object equals null and converts to false.
        public static bool operator ==(Object a, Object b)
        {
            bool aDead = (object)a == null || a.destroyed;
            bool bDead = (object)b == null || b.destroyed;
            return aDead || bDead ? aDead && bDead : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object obj)
        {
            return obj != null;
        }

        public override bool Equals(object other)
        {
            return this == other as Object;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        bool active = true;

        /// <summary>
        /// A new object is a root of the loaded scenes until a parent is set.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.roots.Add(this);
        }

        public Transform transform { get; }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            active = value;
            Engine.Refresh(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(type.IsInstanceOfType);
        }

        /// <summary>
        /// Finds an active object by name, as Unity does; inactive ones are passed over.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.All().FirstOrDefault(go => go.activeInHierarchy && go.name == name);
        }

        internal IEnumerable<GameObject> Tree()
        {
            yield return this;
            foreach (Transform child in transform.children.ToList())
            {
                foreach (GameObject go in child.gameObject.Tree())
                {
                    yield return go;
                }
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 position;
        public Vector3 eulerAngles;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Engine.roots.Remove(gameObject);
                parentTransform?.children.Remove(this);
                parentTransform = value;
                if (value == null)
                {
                    Engine.roots.Add(gameObject);
                }
                else
                {
                    value.children.Add(this);
                }
            }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>
        /// A direct child by name, active or not.
        /// </summary>
        public Transform Find(string name)
        {
            return children.FirstOrDefault(child => child.gameObject.name == name);
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                isEnabled = value;
                Engine.Refresh(gameObject);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, live, started;

        /// <summary>
        /// Runs the routine at once up to its first yield; the frame loop resumes it after that.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void StopAllCoroutines()
        {
            Engine.coroutines.RemoveAll(coroutine => coroutine.owner == this);
        }

        /// <summary>
        /// Calls a lifecycle message (Awake, Start, Update, ...) by reflection, private or public,
        /// when the script has one.
        /// </summary>
        internal void Send(string message)
        {
            MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int resumeFrame;
        internal double resumeTime;

        /// <summary>
        /// Advances to the next yield: null or a number waits one frame, WaitForSeconds waits scaled
        /// time from now.
        /// </summary>
        internal void Step()
        {
            if (!routine.MoveNext())
            {
                Engine.coroutines.Remove(this);
                return;
            }
            resumeFrame = Engine.frame + 1;
            WaitForSeconds wait = routine.Current as WaitForSeconds;
            resumeTime = wait == null ? 0 : Time.now + wait.seconds;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// The frame loop that Unity's player runs, driven by the host and the tests.
    /// </summary>
    public static class Engine
    {
        const float step = 0.02f;

        public static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static int frame;
        internal static bool building;

        /// <summary>
        /// Every object of the loaded scenes, active or not, parents before children.
        /// </summary>
        public static IEnumerable<GameObject> All()
        {
            return roots.ToList().SelectMany(root => root.Tree());
        }

        /// <summary>
        /// One frame: time moves on by a fixed step times the time scale, scenes asked for load,
        /// Start runs for scripts that have not started, then Update, then due coroutines resume.
        /// </summary>
        public static void Frame()
        {
            frame++;
            Time.deltaTime = step * Time.timeScale;
            Time.now += Time.deltaTime;
            SceneManagement.SceneManager.LoadPending();
            foreach (MonoBehaviour behaviour in Live())
            {
                if (behaviour.live && !behaviour.started)
                {
                    behaviour.started = true;
                    behaviour.Send("Start");
                }
            }
            foreach (MonoBehaviour behaviour in Live())
            {
                if (behaviour.live && behaviour.started)
                {
                    behaviour.Send("Update");
                }
            }
            foreach (Coroutine coroutine in coroutines.ToList())
            {
                // Half a step of tolerance keeps float rounding from costing a frame.
                if (coroutines.Contains(coroutine) && frame >= coroutine.resumeFrame && Time.now + step / 2 >= coroutine.resumeTime)
                {
                    coroutine.Step();
                }
            }
        }

        /// <summary>
        /// Runs frames for that much unscaled time.
        /// </summary>
        public static void Wait(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / step); i++)
            {
                Frame();
            }
        }

        /// <summary>
        /// A clean engine: no objects, no coroutines or scene loads waiting, empty PlayerPrefs and
        /// time scale 1.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject root in roots.ToList())
            {
                Object.Destroy(root);
            }
            coroutines.Clear();
            SceneManagement.SceneManager.pending.Clear();
            PlayerPrefs.saved.Clear();
            Time.timeScale = 1;
        }

        static List<MonoBehaviour> Live()
        {
            return All().SelectMany(go => go.components.OfType<MonoBehaviour>()).Where(behaviour => behaviour.live).ToList();
        }

        /// <summary>
        /// Brings the scripts under root up to date with their objects: Awake once when first
        /// active in the hierarchy, OnEnable and OnDisable when active-and-enabled changes, and
        /// coroutines stopped when the object is no longer active. Nothing runs while a scene is
        /// being built, so every field is wired before the first Awake.
        /// </summary>
        internal static void Refresh(GameObject root)
        {
            if (building)
            {
                return;
            }
            foreach (GameObject go in root.Tree().ToList())
            {
                foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().ToList())
                {
                    if (go.activeInHierarchy && !go.destroyed && !behaviour.awoken)
                    {
                        behaviour.awoken = true;
                        behaviour.Send("Awake");
                    }
                    bool active = go.activeInHierarchy && !go.destroyed;
                    bool live = active && behaviour.enabled;
                    if (live != behaviour.live)
                    {
                        behaviour.live = live;
                        behaviour.Send(live ? "OnEnable" : "OnDisable");
                    }
                    if (!active)
                    {
                        coroutines.RemoveAll(coroutine => coroutine.owner == behaviour);
                    }
                }
            }
        }
    }
}
