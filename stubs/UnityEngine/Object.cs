// Stand-in for the Unity engine, written for this project: objects, components and transforms.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in the engine, a destroyed object compares equal to null.
        static bool Gone(Object o) => ReferenceEquals(o, null) || o.destroyed || o is Component c && c.gameObject.destroyed;
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || Gone(a) && Gone(b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Unity also destroys components, but this stub casts to GameObject, so a component throws
        /// here. The object goes at the end of the frame, as in Unity.
        /// </summary>
        public static void Destroy(Object o) => Player.doomed.Add((GameObject)o);
        public static void DontDestroyOnLoad(Object o) => ((GameObject)o).keep = true;
        public static Object FindObjectOfType(Type type) =>
            GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var prefab = (GameObject)original;
            var clone = new GameObject(prefab.name + "(Clone)");
            clone.activeSelf = prefab.activeSelf;
            // Each component is a memberwise copy that shares lists and other references with the
            // prefab, and child objects are not cloned, whereas Unity clones the whole hierarchy.
            foreach (var c in prefab.components) clone.Add(c.Copy());
            clone.transform.localPosition = position;
            clone.transform.euler = rotation.euler;
            return clone;
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        internal bool keep;
        public Transform transform { get; private set; }
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            all.Add(this);
        }

        public static GameObject Find(string name) => all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        public void SetActive(bool value) => activeSelf = value;
        public T AddComponent<T>() where T : Component, new() => (T)Add(new T());
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        internal Component Add(Component c)
        {
            c.gameObject = this;
            // A RectTransform takes the place of the Transform.
            if (c is Transform t)
            {
                components.Remove(transform);
                transform = t;
            }
            components.Add(c);
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        internal Component Copy() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
    }

    public class Transform : Component
    {
        internal Vector3 local, euler;
        internal bool moved;
        public Transform parent { get; private set; }
        public Vector3 position => parent == null ? local : parent.position + local;
        public Vector3 localPosition { get => local; set { local = value; moved = true; } }
        public Quaternion localRotation => new Quaternion(euler);

        public void Rotate(Vector3 eulers)
        {
            euler = euler + eulers;
            moved = true;
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            // With worldPositionStays true a null parent throws here, where Unity moves the
            // transform to the scene root.
            if (worldPositionStays) local = position - p.position;
            parent = p;
        }
    }

    public class RectTransform : Transform { }

    [AttributeUsage(AttributeTargets.Method)]
    public class ContextMenu : Attribute
    {
        public string menuItem;
        public ContextMenu(string itemName) { menuItem = itemName; }
    }
}
