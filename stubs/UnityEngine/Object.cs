// Stand-in for the Unity engine's objects: Object with Unity's null (a destroyed object equals null),
// GameObject, Component, Behaviour, MonoBehaviour, ScriptableObject and the Transform hierarchy.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        static bool Gone(Object o) => o is null || o.destroyed;
        public static implicit operator bool(Object o) => !Gone(o);
        public static bool operator ==(Object a, Object b) => Gone(a) ? Gone(b) : !Gone(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static T Instantiate<T>(T original) where T : Object => Engine.Clone(original, true, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Engine.Clone(original, true, position, rotation);
        public static void Destroy(Object obj, float t = 0f) => Engine.Destroy(obj, t);
        /// <summary>
        /// Passing a component throws an invalid cast here, unlike Unity, which keeps that
        /// component's GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).persistent = true;
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf { get; internal set; } = true;
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene, persistent;

        public GameObject(string name = "New Game Object", params System.Type[] components) : this(name, true, components) { }

        internal GameObject(string name, bool inScene, params System.Type[] types)
        {
            this.name = name;
            transform = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            Attach(transform);
            if (inScene) Engine.Register(this);
            foreach (var type in types.Where(t => !typeof(Transform).IsAssignableFrom(t))) AddComponent(type);
        }

        public bool activeInHierarchy => activeSelf && (transform.parentTransform is null || transform.parentTransform.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool live = inScene && !Engine.building && (transform.parentTransform is null || transform.parentTransform.gameObject.activeInHierarchy);
            if (live && !value) Engine.Disable(this);
            activeSelf = value;
            if (live && value) Engine.Awaken(this);
        }

        /// <summary>
        /// Any string compares plainly here, unlike Unity, which reports an error for a tag that is
        /// not defined.
        /// </summary>
        public bool CompareTag(string tag) => this.tag == tag;

        public Component AddComponent(System.Type type)
        {
            var component = (Component)System.Activator.CreateInstance(type);
            Attach(component);
            if (inScene && !Engine.building && activeInHierarchy && component is Behaviour behaviour) Engine.Awaken(behaviour);
            return component;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        internal void Attach(Component component) { component.gameObject = this; components.Add(component); }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Tree(includeInactive).SelectMany(g => g.components.OfType<T>()).ToArray();

        /// <summary>
        /// Inactive parents and their components are searched too, unlike Unity, whose default
        /// skips inactive GameObjects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t is not null; t = t.parentTransform)
                foreach (var c in t.gameObject.components.OfType<T>()) return c;
            return default;
        }

        /// <summary>This object and its descendants, depth first; only the active ones unless includeInactive.</summary>
        internal IEnumerable<GameObject> Tree(bool includeInactive = true)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            yield return this;
            foreach (var child in transform.children.ToList())
                foreach (var g in child.gameObject.Tree(includeInactive)) yield return g;
        }

        public void SendMessage(string methodName, object value)
        {
            foreach (var b in components.OfType<MonoBehaviour>().ToList()) b.Call(methodName, value);
        }

        public static GameObject Find(string name) => Engine.Find(name, true);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.activeInHierarchy && o.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool awake, started;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Engine.Method(GetType(), methodName).Invoke(this, null));
        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    [System.AttributeUsage(System.AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : System.Attribute
    {
        public string menuName;
    }

    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class HideInInspector : System.Attribute { }

    public enum Space { World, Self }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get => parentTransform; set => SetParent(value); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public Transform FindChild(string name) => children.FirstOrDefault(c => c.name == name);

        /// <summary>
        /// Parent scale is ignored both ways, unlike Unity, where a parent's scale also scales the
        /// child's world position.
        /// </summary>
        public Vector3 position
        {
            get => parentTransform is null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
            set => localPosition = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
        }

        public Quaternion rotation
        {
            get => parentTransform is null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;

        /// <summary>Moves under the new parent, keeping the world position and rotation.</summary>
        public void SetParent(Transform parent)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = parent;
            parentTransform?.children.Add(this);
            position = worldPosition;
            rotation = worldRotation;
        }

        public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }

        public void Translate(Vector3 translation, Space relativeTo) => position += relativeTo == Space.World ? translation : rotation * translation;
        public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
    }

    public class RectTransform : Transform { }
}
