// Stand-in for Unity's objects: Object, GameObject, Component, Transform, MonoBehaviour and the plain components
// that src/ names. Only the members that src/ calls; no physics, rendering, audio or animation.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed, dying;

        // a destroyed object is false in if (obj)
        public static implicit operator bool(Object obj) => (object)obj != null && !obj.destroyed;

        // takes effect at the end of the frame
        public static void Destroy(Object obj)
        {
            obj.dying = true;
            Engine.dead.Add(obj);
        }

        /// <summary>
        /// Anything but a GameObject throws a cast exception here, where Unity also takes a
        /// component and keeps its game object.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            // No check for RequireComponent, unlike Unity, which adds the required components too.
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() =>
            transform.children.Select(child => child.gameObject.GetComponentInChildren<T>()).Prepend(GetComponent<T>()).FirstOrDefault(found => found != null);

        public static GameObject Find(string name) => all.Find(g => g.activeInHierarchy && g.name == name);

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        /// <summary>
        /// Any tag string is accepted here, where Unity throws for a tag that is not defined.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => all.Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Vector3 position
        {
            get => parent ? parent.position + parent.rotation * localPosition : localPosition;
            set => localPosition = parent ? Quaternion.Inverse(parent.rotation) * (value - parent.position) : value;
        }

        public Quaternion rotation
        {
            get => parent ? parent.rotation * localRotation : localRotation;
            set => localRotation = parent ? Quaternion.Inverse(parent.rotation) * value : value;
        }

        public Vector3 forward => rotation * Vector3.forward;

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }

        // keeps the world position and rotation
        public void SetParent(Transform newParent)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            position = worldPosition;
            rotation = worldRotation;
        }
    }

    public class Rigidbody : Component { }

    public class BoxCollider : Component { }

    public class AudioListener : Component { }

    public class Camera : Component { }

    // only keeps the values set
    public class Animator : Component
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetFloat(string name, float value) => floats[name] = value;

        /// <summary>
        /// A name that was never set throws KeyNotFoundException here, where Unity warns and
        /// returns 0.
        /// </summary>
        public float GetFloat(string name) => floats[name];
    }
}
