/*
 * Stand-in for the Unity engine's scene objects: a real GameObject tree with names, active flags,
 * components, Find by path, deep Instantiate and Destroy, MonoBehaviours whose Update runs each
 * frame, coroutines, logging and PlayerPrefs. EngineLoop is the frame tick the player calls.
 */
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

        public static T Instantiate<T>(T original) where T : Object
        {
            return Instantiate(original, null);
        }

        /// <summary>
        /// Copies a GameObject with its components and whole subtree; as in Unity, members that
        /// point into the copied subtree point into the copy, and the copy's name ends in "(Clone)".
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var copies = new Dictionary<Object, Object>();
            // Only a GameObject can be copied in this stub. A Component passed in becomes null at
            // the cast and throws a NullReferenceException, whereas Unity clones that component's
            // whole GameObject and returns the copied component.
            var copy = (original as GameObject).Clone(parent, copies);
            foreach (var component in copies.Values.OfType<Component>())
            {
                for (var type = component.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.GetValue(component) is Object target && copies.TryGetValue(target, out var mapped))
                        {
                            field.SetValue(component, mapped);
                        }
                    }
                }
            }
            copy.name += "(Clone)";
            return copy as T;
        }

        public static void Destroy(Object obj)
        {
            // Unlike Unity, which destroys a component or a GameObject at the end of the current
            // frame, this stub takes only a GameObject (a component fails the cast). It detaches
            // and flags that object at once, and no OnDisable or OnDestroy runs.
            var go = (GameObject)obj;
            go.transform.SetParent(null);
            go.MarkDestroyed();
        }
    }

    public class Component : Object
    {
        internal bool destroyed;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();

        internal virtual Component CloneFor(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isPrefab;
        internal bool destroyed;

        public GameObject(string name = "GameObject") : this(name, new Transform())
        {
        }

        internal GameObject(string name, Transform transform)
        {
            this.name = name;
            if (transform != null)
            {
                Add(transform);
            }
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy =>
            activeSelf && !destroyed && (transform.parent == null ? !isPrefab : transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// In this stub only the flag changes. Unity also calls OnEnable or OnDisable on the
        /// object's behaviours when this changes their active state in the hierarchy.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T GetComponent<T>()
        {
            foreach (var component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)Add(new T());
        }

        internal Component Add(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                // Unity calls Awake and OnEnable on an added behaviour, and Start before its first
                // Update. Here only Update is looked up, so none of those methods ever run.
                behaviour.Bind();
            }
            return component;
        }

        /// <summary>
        /// The components of type T on this object and its active descendants, depth first.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            Collect(transform, found);
            return found.ToArray();
        }

        static void Collect<T>(Transform node, List<T> found)
        {
            if (!node.gameObject.activeSelf)
            {
                return;
            }
            foreach (var component in node.gameObject.components)
            {
                if (component is T c)
                {
                    found.Add(c);
                }
            }
            foreach (var child in node.children)
            {
                Collect(child, found);
            }
        }

        internal GameObject Clone(Transform parent, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(name, null) { activeSelf = activeSelf };
            copies[this] = copy;
            foreach (var component in components)
            {
                copies[component] = copy.Add(component.CloneFor(copy));
            }
            copy.transform.SetParent(parent);
            foreach (var child in transform.children.ToArray())
            {
                child.gameObject.Clone(copy.transform, copies);
            }
            return copy;
        }

        internal void MarkDestroyed()
        {
            destroyed = true;
            foreach (var component in components)
            {
                component.destroyed = true;
            }
            foreach (var child in transform.children)
            {
                child.gameObject.MarkDestroyed();
            }
        }
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        Transform parentNode;

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Quaternion localRotation { get; set; }

        public Quaternion rotation
        {
            // Unlike Unity, where rotation is the world rotation, this stub reads and writes the
            // local one, so parents' rotations are never combined.
            get => localRotation;
            set => localRotation = value;
        }

        public Vector3 eulerAngles => localRotation.euler;

        public Vector3 position
        {
            // Unlike Unity, this world position ignores the parents' rotation and scale and just
            // adds local positions up the chain. For example, a child at (1,0,0) under a parent at
            // (5,0,0) with scale 2 is at (6,0,0) here, where Unity gives (7,0,0).
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Transform parent => parentNode;

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform newParent)
        {
            // Unity's SetParent keeps the world position by default and changes the local one.
            // This stub keeps localPosition, so the node moves with its new parent.
            parentNode?.children.Remove(this);
            parentNode = newParent;
            newParent?.children.Add(this);
        }

        /// <summary>
        /// The descendant at a path of child names separated by '/', inactive ones included.
        /// </summary>
        public Transform Find(string path)
        {
            Transform node = this;
            foreach (var part in path.Split('/'))
            {
                node = node.children.Find(c => c.name == part);
                if (node == null)
                {
                    return null;
                }
            }
            return node;
        }

        internal override Component CloneFor(GameObject owner)
        {
            var copy = (Transform)base.CloneFor(owner);
            copy.children = new List<Transform>();
            copy.parentNode = null;
            return copy;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }

        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal Action update;

        /// <summary>
        /// Finds the behaviour's own Update, as Unity does by name, and lets the frame tick call it;
        /// a behaviour without one is left out of the tick.
        /// </summary>
        internal void Bind()
        {
            var method = GetType().GetMethod("Update", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (method != null)
            {
                update = (Action)Delegate.CreateDelegate(typeof(Action), this, method);
                EngineLoop.behaviours.Add(this);
            }
        }
    }

    /// <summary>
    /// One engine frame, as Unity runs it between the hotfix start's Update and LateUpdate: the
    /// MonoBehaviours' Update, then the coroutines, then the tweens.
    /// </summary>
    public static class EngineLoop
    {
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<IEnumerator> coroutines = new List<IEnumerator>();

        public static void BeginFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
        }

        public static void Tick()
        {
            foreach (var behaviour in behaviours.ToArray())
            {
                if (behaviour.destroyed)
                {
                    behaviours.Remove(behaviour);
                }
                else if (behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.update();
                }
            }
            foreach (var routine in coroutines.ToArray())
            {
                if (!Step(routine))
                {
                    coroutines.Remove(routine);
                }
            }
            DG.Tweening.DOTween.Update(Time.deltaTime);
        }

        /// <summary>
        /// Runs the routine up to its first yield now, as Unity does, and the rest in later frames.
        /// </summary>
        internal static void StartCoroutine(IEnumerator routine)
        {
            if (Step(routine))
            {
                coroutines.Add(routine);
            }
        }

        static bool Step(IEnumerator routine)
        {
            return routine.Current is IEnumerator inner && inner.MoveNext() || routine.MoveNext();
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Application.Write(message + "");
        }

        public static void LogError(object message)
        {
            Application.Write("[error] " + message);
        }
    }

    public static class Application
    {
        /// <summary>
        /// Every logged line, as it is written.
        /// </summary>
        public static event Action<string> logMessageReceived;

        internal static void Write(string line)
        {
            Console.Error.WriteLine(line);
            // Unity's logMessageReceived handlers get the message, a stack trace and a LogType.
            // Here handlers get a single line, and errors are marked only by the "[error] "
            // prefix.
            logMessageReceived?.Invoke(line);
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Unlike Unity's PlayerPrefs, which persist on the device between runs, these values live
        /// only in this dictionary for the life of the process.
        /// </summary>
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public static string GetString(string key, string defaultValue = "")
        {
            return values.TryGetValue(key, out var value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }

        /// <summary>
        /// The values are held in memory for the run, as on a new device.
        /// </summary>
        public static void Save()
        {
        }
    }
}
