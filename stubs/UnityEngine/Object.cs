// Stand-in for the Unity engine (UnityEngine): objects, components, the transform tree and the
// messages that scripts receive. Not Unity: only what src/, host/ and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int ids;
        internal readonly int id = ++ids;
        internal bool destroyed;
        public virtual string name { get; set; }

        static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || ((a is null || b is null) && Dead(a) && Dead(b));
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);
        public override bool Equals(object o) => o is Object other && this == other;
        public override int GetHashCode() => id;

        public static void Destroy(GameObject obj, float t = 0f) => Engine.Destroy(obj, t);
        public static void DontDestroyOnLoad(GameObject obj) => obj.keep = true;

        /// <summary>
        /// Unity's Instantiate also runs Awake on the new components and copies every serialized
        /// field, private ones marked SerializeField included; this stub copies only public fields
        /// and leaves the waking to Engine.Wake.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = Copy(original, parent, map);
            copy.name = original.name + "(Clone)";
            foreach (var pair in map)
            {
                if (pair.Key is Component c)
                {
                    CopyFields(c, (Component)pair.Value, map);
                }
            }
            Engine.Wake(copy);
            return copy;
        }

        static GameObject Copy(GameObject g, Transform parent, Dictionary<Object, Object> map)
        {
            // Only the name, the active flag, the local position and the component types carry
            // over, while Unity also copies rotation and scale.
            var copy = new GameObject(g.name) { active = g.active };
            copy.transform.SetParent(parent);
            copy.transform.localPosition = g.transform.localPosition;
            foreach (Component c in g.components)
            {
                map[c] = copy.AddComponent(c.GetType());
            }
            foreach (Transform t in g.transform)
            {
                Copy(t.gameObject, copy.transform, map);
            }
            return copy;
        }

        // Public fields are copied; an event keeps its listeners, aimed at the copies of the prefab's components.
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in from.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                object value = f.GetValue(from);
                if (value is Events.UnityEventBase e)
                {
                    value = e.CopyFor(map);
                }
                f.SetValue(to, value);
            }
        }
    }

    public class GameObject : Object
    {
        public readonly Transform transform = new Transform();
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool keep;

        public GameObject(string name)
        {
            this.name = name;
            transform.gameObject = this;
            Engine.roots.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed &&
            (transform.parent == null ? Engine.roots.Contains(this) : transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            if (value)
            {
                Engine.Wake(this);
            }
        }

        public Component AddComponent(Type type)
        {
            // Unity runs Awake and OnEnable at once when a component is added to an active object,
            // but this stub only creates the component and attaches it.
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>() =>
            Engine.Tree(this).Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

        // An active object by name, or by a path of names "parent/child".
        public static GameObject Find(string name)
        {
            string[] names = name.Split('/');
            return Engine.roots.ToList().SelectMany(Engine.Tree)
                .FirstOrDefault(g => g.activeInHierarchy && Named(g.transform, names, names.Length - 1));
        }

        static bool Named(Transform t, string[] names, int i) =>
            t != null && t.name == names[i] && (i == 0 || Named(t.parent, names, i - 1));
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component, IEnumerable
    {
        readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Transform parent { get; private set; }
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        public Vector3 position
        {
            // Only the parents' offsets are summed here, while Unity also applies each parent's
            // rotation and scale.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        // Keeps the local position; the host and Instantiate lay out children by it.
        public void SetParent(Transform p)
        {
            // Unity's one-argument SetParent keeps the world position instead, so a child moved
            // under an offset parent lands elsewhere in Unity.
            parent?.children.Remove(this);
            Engine.roots.Remove(gameObject);
            parent = p;
            p?.children.Add(this);
            if (p == null)
            {
                Engine.roots.Add(gameObject);
            }
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine) => Engine.Run(new Engine.Routine { owner = this, body = routine });
        public void StopAllCoroutines() => Engine.routines.RemoveAll(r => r.owner == this);
        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.time + time));
    }
}
