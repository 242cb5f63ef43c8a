// Stand-in for the Unity engine: objects, components, the transform hierarchy and Instantiate.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed, dying;

        // A destroyed object equals null, as in Unity.
        public static bool operator ==(Object a, Object b) =>
            a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            var copy = Copy(original as GameObject ?? ((Component)(Object)original).gameObject, null, map);
            // A field that points inside the original points to the copy's counterpart.
            foreach (var c in map.Values.OfType<Component>())
                for (var t = c.GetType(); t != typeof(Object); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is Object o && map.TryGetValue(o, out var to)) f.SetValue(c, to);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var b in Engine.Tree(copy).Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
                Engine.Awake(b);
            return (T)map[original];
        }

        static GameObject Copy(GameObject g, Transform parent, Dictionary<Object, Object> map)
        {
            // The copy keeps the original's name, unlike Unity, which appends (Clone).
            var n = new GameObject(g.name) { tag = g.tag, layer = g.layer, active = g.active };
            map[g] = n;
            map[g.transform] = n.transform;
            n.transform.Attach(parent);
            n.transform.localPosition = g.transform.localPosition;
            n.transform.localRotation = g.transform.localRotation;
            n.transform.localScale = g.transform.localScale;
            foreach (var c in g.components.Skip(1))
            {
                var k = (Component)c.MemberwiseClone();
                k.gameObject = n;
                if (k is MonoBehaviour b) b.awoken = b.started = false;
                n.components.Add(k);
                map[c] = k;
            }
            foreach (var child in g.transform.children.ToList()) Copy(child.gameObject, n.transform, map);
            return n;
        }

        public static void Destroy(Object o)
        {
            if (o == null) return;
            o.dying = true;
            Engine.doomed.Add(o);
        }

        public static void DontDestroyOnLoad(Object o) => ((o as Component)?.gameObject ?? (GameObject)o).transform.root.gameObject.kept = true;

        public static T FindObjectOfType<T>() where T : Object => Engine.All<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal bool active = true, prefab, kept;
        internal readonly List<Component> components = new();

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            Engine.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        internal bool gone => destroyed || dying || transform.parent is not null && transform.parent.gameObject.gone;
        internal bool inScene => !gone && !transform.root.gameObject.prefab;
        public void SetActive(bool value) => active = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        /// <summary>
        /// A tag that is not defined just finds nothing here, unlike Unity, which throws for a tag
        /// not defined in the project.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.Live().FirstOrDefault(g => g.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public void StartCoroutine(System.Collections.IEnumerator routine) => Engine.Run(new Engine.Routine { owner = this, it = routine });
        public void StopAllCoroutines() => Engine.routines.RemoveAll(r => r.owner == this);
    }

    public class Transform : Component
    {
        public Vector3 localPosition, localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;
        Transform up_;
        internal readonly List<Transform> children = new();

        internal void Attach(Transform p)
        {
            up_?.children.Remove(this);
            up_ = p;
            p?.children.Add(this);
        }

        // Re-parenting keeps the world position and rotation, as in Unity.
        public Transform parent
        {
            get => up_;
            set
            {
                var (p, r) = (position, rotation);
                Attach(value);
                position = p;
                rotation = r;
            }
        }

        public Transform root => up_ is null ? this : up_.root;

        public Vector3 position
        {
            get => up_ is null ? localPosition : up_.position + up_.rotation * localPosition;
            set => localPosition = up_ is null ? value : Quaternion.Inverse(up_.rotation) * (value - up_.position);
        }

        public Quaternion rotation
        {
            get => up_ is null ? localRotation : up_.rotation * localRotation;
            set => localRotation = up_ is null ? value : Quaternion.Inverse(up_.rotation) * value;
        }

        public Vector3 forward => rotation * new Vector3(0, 0, 1);
        public Vector3 right => rotation * new Vector3(1, 0, 0);
        public Vector3 up => rotation * Vector3.up;

        public void Rotate(float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(x, y, z);

        public void LookAt(Vector3 point)
        {
            if ((point - position).magnitude > 1e-5f) rotation = Quaternion.LookRotation(point - position);
        }

        /// <summary>
        /// Searches only direct children by exact name, unlike Unity's Find, which also accepts a
        /// slash-separated path.
        /// </summary>
        public Transform Find(string n) => children.FirstOrDefault(c => c.gameObject.name == n);
    }
}
