// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Behaviour, MonoBehaviour,
// ScriptableObject, Transform): only what the game's scripts call, run by PlayerLoop in Unity's place.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed, pendingDestroy;
        string _name;
        public virtual string name { get => _name; set => _name = value; }

        static bool Alive(Object o) => !(o is null) && !o.destroyed;
        public static implicit operator bool(Object o) => Alive(o);
        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static void Destroy(Object o) => PlayerLoop.Destroy(o);
        public static void DontDestroyOnLoad(Object o)
        {
            Transform t = o is GameObject g ? g.transform : ((Component)o).transform;
            while (t.parent != null) t = t.parent;
            t.gameObject.keep = true;
        }

        // A copy of a ScriptableObject, its lists new lists.
        public static T Instantiate<T>(T original) where T : ScriptableObject
        {
            // Unity copies serialized data in depth, but this stub clones shallowly: only generic
            // list fields get new lists, and their elements and every other reference field stay
            // shared with the original.
            var copy = (T)original.MemberwiseClone();
            foreach (FieldInfo f in Fields(copy.GetType()))
                if (f.GetValue(copy) is IList list && f.FieldType.IsGenericType)
                    f.SetValue(copy, Activator.CreateInstance(f.FieldType, list));
            return copy;
        }

        // A copy of the hierarchy under parent, references inside it pointed at the copies.
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = Copy(original, parent, map);
            foreach (Object o in map.Values)
                if (o is Component c)
                    foreach (FieldInfo f in Fields(c.GetType()))
                        if (f.GetValue(c) is Object v && map.TryGetValue(v, out Object mapped))
                            f.SetValue(c, mapped);
            PlayerLoop.RefreshTree(copy.transform);
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            // Every copy keeps the original's name, the root included, while Unity appends
            // "(Clone)" to the root's name.
            var go = new GameObject(original.name, original.transform.GetType() == typeof(RectTransform));
            go.activeSelf = original.activeSelf;
            go.layer = original.layer;
            map[original] = go;
            map[original.transform] = go.transform;
            go.transform.parent = parent;
            go.transform.localPosition = original.transform.localPosition;
            go.transform.localRotation = original.transform.localRotation;
            foreach (Component c in original.components.Skip(1))
            {
                var cc = (Component)c.MemberwiseClone();
                cc.gameObject = go;
                cc.ResetState();
                go.components.Add(cc);
                PlayerLoop.Register(cc);
                map[c] = cc;
            }
            foreach (Transform child in original.transform.children.ToList())
                Copy(child.gameObject, go.transform, map);
            return go;
        }

        internal static IEnumerable<FieldInfo> Fields(Type t)
        {
            for (; t != null && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return f;
        }

        public static T FindObjectOfType<T>(bool includeInactive = false) where T : Object
            => FindObjectsOfType<T>(includeInactive).FirstOrDefault();
        public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Object
            => PlayerLoop.Find(includeInactive).OfType<T>().ToArray();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keep;
        internal bool activeSelfField = true;
        public int layer;

        public GameObject(string name) : this(name, false) { }
        internal GameObject(string name, bool rect)
        {
            this.name = name;
            Transform t = rect ? new RectTransform() : new Transform();
            t.gameObject = this;
            components.Add(t);
            PlayerLoop.Register(t);
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf { get => activeSelfField; internal set => activeSelfField = value; }
        public bool activeInHierarchy => activeSelfField && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelfField == value) return;
            activeSelfField = value;
            PlayerLoop.RefreshTree(transform);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                Type need = r.type == typeof(Collider) ? typeof(BoxCollider) : r.type;
                if (GetComponent(r.type) == null) AddComponent(need);
            }
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            if (c is Transform t)
            {
                // a RectTransform takes the place of the Transform, as in Unity
                Transform old = transform;
                t.localPosition = old.localPosition;
                t.localRotation = old.localRotation;
                t.parentField = old.parentField;
                t.children.AddRange(old.children);
                foreach (Transform child in t.children) child.parentField = t;
                if (old.parentField != null) old.parentField.children[old.parentField.children.IndexOf(old)] = t;
                components[0] = t;
                PlayerLoop.Register(t);
                return t;
            }
            components.Add(c);
            PlayerLoop.Register(c);
            PlayerLoop.Refresh(c);
            return c;
        }

        /// <summary>
        /// Components marked by Destroy are skipped at once here, while Unity still finds them
        /// until the destroy takes effect at the end of the frame.
        /// </summary>
        IEnumerable<Component> Live => components.Where(c => !c.pendingDestroy && !c.destroyed);
        public T GetComponent<T>() => Live.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => Live.FirstOrDefault(type.IsInstanceOfType);
        public T[] GetComponents<T>() => Live.OfType<T>().ToArray();

        internal IEnumerable<GameObject> Tree(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            yield return this;
            foreach (Transform child in transform.children.ToList())
                foreach (GameObject g in child.gameObject.Tree(includeInactive))
                    yield return g;
        }

        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
            => Tree(includeInactive).SelectMany(g => g.GetComponents<T>()).ToArray();
        /// <summary>
        /// Inactive objects on the way up are searched too, while Unity's GetComponentInParent
        /// skips components on inactive objects unless includeInactive is passed.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        internal virtual void ResetState() { destroyed = pendingDestroy = false; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        bool enabledField = true;
        internal bool awoken, live, started;
        public bool enabled
        {
            get => enabledField;
            set { enabledField = value; PlayerLoop.Refresh(this); }
        }
        internal override void ResetState() { base.ResetState(); awoken = live = started = false; }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => PlayerLoop.StartCoroutine(this, routine);
        public void StopAllCoroutines() => PlayerLoop.Coroutines.RemoveAll(c => c.owner == (object)this);
        public void Invoke(string methodName, float time)
            => PlayerLoop.Invokes.Add(new PlayerLoop.Invoke { owner = this, method = methodName, next = Time.timeDouble + time });
        public void CancelInvoke(string methodName) => PlayerLoop.Invokes.RemoveAll(i => i.owner == (object)this && i.method == methodName);
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
        public override string ToString() => text;
    }

    public class Transform : Component
    {
        internal Transform parentField;
        internal readonly List<Transform> children = new List<Transform>();
        Quaternion localRotationField = Quaternion.identity;

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get => localRotationField; set => localRotationField = Quaternion.Normalize(value); }

        public Transform parent
        {
            get => parentField;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                parentField?.children.Remove(this);
                parentField = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
                PlayerLoop.RefreshTree(this);
            }
        }

        public Transform GetChild(int index) => children[index];

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.TransformPoint(localPosition);
            set => localPosition = parent == null ? value : parent.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value.x, value.y, value.z); }
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 up => rotation * Vector3.up;
        public Vector3 right => rotation * Vector3.right;

        /// <summary>
        /// The stub has no scale, so TransformPoint, InverseTransformPoint and worldToLocalMatrix
        /// use position and rotation only, while Unity also applies the scale.
        /// </summary>
        public Vector3 TransformPoint(Vector3 p) => position + rotation * p;
        public Vector3 InverseTransformPoint(Vector3 p) => Quaternion.Inverse(rotation) * (p - position);
        public Vector3 InverseTransformDirection(Vector3 d) => Quaternion.Inverse(rotation) * d;

        public Matrix4x4 worldToLocalMatrix => new Matrix4x4(InverseTransformDirection(Vector3.right), InverseTransformDirection(Vector3.up),
            InverseTransformDirection(Vector3.forward), InverseTransformPoint(Vector3.zero));
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            // Anchors and pivot are ignored: the value is just localPosition's x and y, while
            // Unity measures it from the anchors' reference point.
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }
}
