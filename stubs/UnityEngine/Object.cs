// Stand-in for the Unity engine, which is not rebuilt here: the object model that the game's
// scripts call (objects, components, scripts, transforms), with only the members they use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in Unity, a destroyed object equals null and tests false.
        public static bool operator ==(Object a, Object b)
        {
            if (b is null) return a is null || a.destroyed;
            if (a is null) return b.destroyed;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) => original.clone(position, rotation);
        /// <summary>
        /// Destroys at once and only whole GameObjects, whereas Unity waits until the end of the
        /// frame and also destroys a component passed alone.
        /// </summary>
        public static void Destroy(Object o) => (o as GameObject)?.destroy();
        public static void DestroyImmediate(Object o) => Destroy(o);
        /// <summary>
        /// The cast throws for a component, unlike Unity, which keeps the component's GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object o) => ((GameObject)o).kept = true;
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true, kept;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            AddComponent<Transform>();
            PlayerLoop.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value) PlayerLoop.wakeAll();
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component, new() => (T)add(new T());

        internal Component add(Component c)
        {
            c.gameObject = this;
            if (c is Transform t)
            {
                components.RemoveAll(x => x is Transform);
                transform = t;
            }
            components.Add(c);
            return c;
        }

        public static GameObject Find(string name) => PlayerLoop.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        // Reaches public and private methods of every script on the object.
        public void SendMessage(string methodName, object value = null)
        {
            // A method no script has is skipped silently, unlike Unity, whose default SendMessage
            // logs an error when nothing receives it.
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
                script.call(methodName, value);
        }

        // A copy with a new instance of each component, its public and [SerializeField] fields
        // copied (lists and arrays into new ones) and the rest left to their initialisers.
        internal GameObject clone(Vector3 position, Quaternion rotation)
        {
            // Children are not copied and references between components keep pointing at the
            // original, unlike Unity's Instantiate, which copies the whole hierarchy and repoints
            // internal references.
            GameObject copy = new GameObject(name + "(Clone)") { tag = tag, activeSelf = activeSelf };
            foreach (Component c in components)
            {
                Component n = copy.add((Component)Activator.CreateInstance(c.GetType()));
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.IsPublic || f.IsDefined(typeof(SerializeField)))
                        {
                            object v = f.GetValue(c);
                            f.SetValue(n, v is Array a ? a.Clone() : v is IList ? Activator.CreateInstance(v.GetType(), v) : v);
                        }
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            PlayerLoop.wakeAll();
            return copy;
        }

        internal void destroy()
        {
            if (destroyed) return;
            destroyed = true;
            PlayerLoop.objects.Remove(this);
            transform.parent?.children.Remove(transform);
            foreach (Component c in components)
            {
                c.destroyed = true;
                if (c is MonoBehaviour script && script.awoken) script.call("OnDestroy");
            }
            foreach (Transform child in transform.children.ToList())
                child.gameObject.destroy();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)call(methodName));
        public Coroutine StartCoroutine(IEnumerator routine) => PlayerLoop.start(this, routine);

        internal object call(string method, object arg = null)
        {
            MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return m?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { arg }, null);
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public Transform Find(string n) => children.FirstOrDefault(c => c.gameObject.name == n);

        public void SetParent(Transform p)
        {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        }
    }

    public class RectTransform : Transform { }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }
}
