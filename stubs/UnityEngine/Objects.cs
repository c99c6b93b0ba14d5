// Stands in for the Unity engine: objects, components and transforms, written from the game's calls.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) =>
            ReferenceEquals(a, b) || (a is null || a.destroyed) && (b is null || b.destroyed);
        public static bool operator !=(Object a, Object b) => !(a == b);
        /// <summary>
        /// Equals is plain reference equality here, so a destroyed object does not Equals null;
        /// Unity's Object.Equals treats it as null, as == does.
        /// </summary>
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Copies the hierarchy with its components and their field values; a field, list or array
        /// that refers to an object inside the original refers to its copy. The copy has no parent.
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            var map = new Dictionary<object, object>();
            void Collect(GameObject g)
            {
                map[g] = g.MemberwiseClone();
                foreach (var c in g.components) map[c] = c.MemberwiseClone();
                foreach (var t in g.transform.children) Collect(t.gameObject);
            }
            Collect(original);
            foreach (var copy in map.Values)
                for (var type = copy.GetType(); type != null; type = type.BaseType)
                    foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(copy, Remap(f.GetValue(copy), map));
            // The copy keeps the original's name, whereas Unity appends "(Clone)".
            var root = (GameObject)map[original];
            root.transform.parentTransform = null;
            foreach (var copy in map.Values)
            {
                if (copy is GameObject g) Engine.objects.Add(g);
                if (copy is MonoBehaviour b) b.awoken = b.started = false;
            }
            Engine.Activate(root);
            return root;
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out var copy) ? copy : o;
            if (value is Array a)
            {
                var n = (Array)a.Clone();
                for (int i = 0; i < n.Length; i++) n.SetValue(Remap(a.GetValue(i), map), i);
                return n;
            }
            if (value is IList l && value.GetType().IsGenericType)
            {
                var n = (IList)Activator.CreateInstance(value.GetType());
                foreach (var e in l) n.Add(Remap(e, map));
                return n;
            }
            return value;
        }

        /// <summary>
        /// A component passed here is ignored, whereas Unity's DestroyImmediate removes that
        /// component.
        /// </summary>
        public static void DestroyImmediate(Object obj) => (obj as GameObject)?.Destroy();

        /// <summary>Keeps the object's whole root hierarchy when a scene loads.</summary>
        public static void DontDestroyOnLoad(Object obj)
        {
            var t = ((obj as Component)?.gameObject ?? (GameObject)obj).transform;
            while (t.parent != null) t = t.parent;
            t.gameObject.kept = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        bool active = true;
        public int layer;
        public string tag = "Untagged";
        public Transform transform { get; private set; }
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            Engine.objects.Add(this);
            AddComponent<Transform>();
        }

        public bool CompareTag(string tag) => this.tag == tag;

        /// <summary>Activating runs Awake where it has not run yet, then OnEnable, through the hierarchy.</summary>
        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            // Deactivating only clears the flag, whereas Unity calls OnDisable on the enabled
            // scripts.
            active = value;
            if (!was) Engine.Activate(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            if (c is Transform t)
            {
                components.Remove(transform);
                transform = t;
            }
            components.Add(c);
            // While a scene is being built, Awake and OnEnable wait until the build ends; Unity
            // runs them inside AddComponent on an active object.
            if (c is MonoBehaviour b && activeInHierarchy && !Engine.building) Engine.Wake(b);
            return c;
        }

        /// <summary>
        /// No OnDisable or OnDestroy runs here, unlike Unity.
        /// </summary>
        internal void Destroy()
        {
            foreach (var child in transform.children.ToArray()) child.gameObject.Destroy();
            transform.parent?.children.Remove(transform);
            destroyed = true;
            foreach (var c in components) c.destroyed = true;
            Engine.objects.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Changing enabled calls nothing here; in Unity it runs OnEnable or OnDisable.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
    }

    /// <summary>Position and turn about z; a child keeps its place relative to its parent.</summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        internal Transform parentTransform;
        Vector3 localPosition;
        float localAngle;
        /// <summary>
        /// Only stored: scale does not affect children's positions here, as it does in Unity.
        /// </summary>
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                var p = position;
                var a = angle;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                angle = a;
            }
        }

        float angle
        {
            get => localAngle + (parentTransform?.angle ?? 0);
            set => localAngle = value - (parentTransform?.angle ?? 0);
        }

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + Turn(localPosition, parentTransform.angle);
            set => localPosition = parentTransform == null ? value : Turn(value - parentTransform.position, -parentTransform.angle);
        }

        public Vector3 eulerAngles
        {
            get => new Vector3(0, 0, (angle % 360 + 360) % 360);
            set => angle = value.z;
        }

        public Vector3 right
        {
            get => Turn(new Vector3(1, 0), angle);
            set => angle = MathF.Atan2(value.y, value.x) * 180 / MathF.PI;
        }

        public Vector3 up
        {
            get => Turn(new Vector3(0, 1), angle);
            set => angle = MathF.Atan2(value.y, value.x) * 180 / MathF.PI - 90;
        }

        internal static Vector3 Turn(Vector3 v, float degrees)
        {
            float r = degrees * MathF.PI / 180, c = MathF.Cos(r), s = MathF.Sin(r);
            return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
        }
    }

    public class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }
        public Vector2 sizeDelta;

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            if (axis == Axis.Horizontal) sizeDelta.x = size;
            else sizeDelta.y = size;
        }
    }
}
