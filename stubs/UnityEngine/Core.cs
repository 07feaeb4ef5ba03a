// Stand-in for the Unity engine (not the engine): objects, components, the frame loop and coroutines,
// written from what the game's scripts and the example host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// Removal waits in a coroutine with no owner, so it happens in the Resume that follows the
        /// frame's Updates, or t seconds later. Unlike Unity, the removed behaviours are never sent
        /// OnDisable or OnDestroy.
        /// </summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            Engine.Run(null, DestroyAfter(obj, t));
        }

        static IEnumerator DestroyAfter(Object obj, float t)
        {
            yield return new WaitForSeconds(t);
            obj.Remove();
        }

        // Copies the object and its components, not its children.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer };
            foreach (Component component in original.components)
            {
                Component clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        internal virtual void Remove()
        {
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only turning an object on sends a message here, OnEnable. Turning it off sends no
        /// OnDisable, which Unity would call on its enabled behaviours.
        /// </summary>
        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy)
            {
                Engine.Enable(this);
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() where T : class
        {
            if (!activeInHierarchy)
            {
                return null;
            }
            T found = GetComponent<T>();
            foreach (Transform child in transform)
            {
                found = found ?? child.gameObject.GetComponentInChildren<T>();
            }
            return found;
        }

        public T GetComponentInParent<T>() where T : class => GetComponent<T>() ?? transform.parent?.gameObject.GetComponentInParent<T>();

        /// <summary>
        /// A tag that no active object carries, including one never defined, gives null here,
        /// unlike Unity, which throws for an undefined tag.
        /// </summary>
        public static GameObject FindWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);

        internal override void Remove()
        {
            Engine.objects.Remove(this);
            foreach (Transform child in transform)
            {
                child.gameObject.Remove();
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public bool CompareTag(string tag) => gameObject.tag == tag;
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
        public T GetComponentInParent<T>() where T : class => gameObject.GetComponentInParent<T>();
        public T GetComponentInChildren<T>() where T : class => gameObject.GetComponentInChildren<T>();

        internal override void Remove()
        {
            gameObject.components.Remove(this);
        }
    }

    // Positions and rotations are local to the parent; there is no scale.
    public class Transform : Component, IEnumerable
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 keptPosition = position;
                Quaternion keptRotation = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = keptPosition;
                rotation = keptRotation;
            }
        }

        public int childCount => children.Count;
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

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

        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

        public void Rotate(Vector3 eulers)
        {
            localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool awoken, started;

        // Unity calls a script's messages by name, private or not.
        internal void Call(string message)
        {
            MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                method?.Invoke(this, null);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Run(this, routine);
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame
    {
    }

    // The host's side: the scenes by build index and the frames that Unity's player loop runs.
    // A scene loaded in one frame replaces all objects before the next.
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        public static bool quit;
        internal static int activeScene, pendingScene = -1;

        sealed class Routine
        {
            public Behaviour owner;
            public IEnumerator body;
            public float until;
            public bool endOfFrame;
        }

        static readonly List<Routine> routines = new List<Routine>();

        public static void Step(float deltaTime, float mouseX, float mouseY, params KeyCode[] keys)
        {
            if (pendingScene >= 0)
            {
                objects.Clear();
                routines.Clear();
                activeScene = pendingScene;
                pendingScene = -1;
                scenes[activeScene].build();
            }
            Input.Feed(keys, mouseX, mouseY);
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            // Behaviours added during a frame get Awake and OnEnable only at the next Step, while
            // Unity calls them as soon as the component is added to an active object.
            ForEach(b => !b.awoken, b =>
            {
                b.awoken = true;
                b.Call("Awake");
                if (b.enabled)
                {
                    b.Call("OnEnable");
                }
            });
            ForEach(b => b.enabled && !b.started, b =>
            {
                b.started = true;
                b.Call("Start");
            });
            ForEach(b => b.enabled && b.started, b => b.Call("Update"));
            Resume(false);
            Resume(true);
        }

        static void ForEach(Func<Behaviour, bool> when, Action<Behaviour> call)
        {
            foreach (Behaviour behaviour in objects.ToList().SelectMany(o => o.components.OfType<Behaviour>().ToList()))
            {
                if (behaviour.gameObject.activeInHierarchy && behaviour.gameObject.components.Contains(behaviour) && when(behaviour))
                {
                    call(behaviour);
                }
            }
        }

        internal static void Enable(GameObject gameObject)
        {
            foreach (Behaviour behaviour in gameObject.components.OfType<Behaviour>().Where(b => b.awoken && b.enabled).ToList())
            {
                behaviour.Call("OnEnable");
            }
            foreach (Transform child in gameObject.transform)
            {
                if (child.gameObject.activeSelf)
                {
                    Enable(child.gameObject);
                }
            }
        }

        // Runs a coroutine to its first yield; it goes on in later frames until its object is deactivated.
        internal static void Run(Behaviour owner, IEnumerator body)
        {
            Advance(new Routine { owner = owner, body = body });
        }

        static void Advance(Routine routine)
        {
            if (routine.body.MoveNext())
            {
                routine.endOfFrame = routine.body.Current is WaitForEndOfFrame;
                // A yield of null, or of any value other than WaitForSeconds, sets until to the
                // current time, and so does WaitForSeconds(0). A coroutine started during Awake,
                // Start or Update therefore resumes in this same Step's Resume(false), where Unity
                // would wait for the next frame.
                routine.until = Time.time + (routine.body.Current is WaitForSeconds wait ? wait.seconds : 0f);
                routines.Add(routine);
            }
        }

        static void Resume(bool endOfFrame)
        {
            foreach (Routine routine in routines.ToList())
            {
                if (routine.owner != null && !routine.owner.gameObject.activeInHierarchy)
                {
                    routines.Remove(routine);
                }
                else if (routine.endOfFrame == endOfFrame && Time.time >= routine.until)
                {
                    routines.Remove(routine);
                    Advance(routine);
                }
            }
        }
    }
}
