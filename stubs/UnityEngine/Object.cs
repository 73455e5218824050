// Part of the plain engine stand-in (not Unity): Object, GameObject, Component, Behaviour, Transform, RectTransform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : Attribute
    {
        /// <summary>
        /// The tooltip text is dropped in this stub, while Unity's TooltipAttribute keeps it in its
        /// tooltip field.
        /// </summary>
        public TooltipAttribute(string tooltip) { }
    }

    public class Object
    {
        internal bool destroyed;
        internal bool isAsset;
        string m_Name = "";

        public virtual string name { get { return m_Name; } set { m_Name = value; } }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
        public override int GetHashCode() { return base.GetHashCode(); }

        // Unity's "fake null": a destroyed object compares equal to null.
        // A button the engine supplied because the object had none is, to the game's null checks, not there.
        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed || (o is Component c && !c.Listed); }
        public static bool operator ==(Object x, Object y)
        {
            bool xn = IsNull(x), yn = IsNull(y);
            return xn || yn ? xn && yn : ReferenceEquals(x, y);
        }
        public static bool operator !=(Object x, Object y) { return !(x == y); }
        public static implicit operator bool(Object exists) { return !IsNull(exists); }

        public static Object Instantiate(Object original) { return Instantiate(original, null); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent); }

        /// Copies the object (a GameObject with its children and components); a component gives its copy on the copied object.
        public static Object Instantiate(Object original, Transform parent)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject go = original as GameObject ?? (original as Component)?.gameObject;
            if (go == null)
            {
                // Objects other than GameObjects and components are copied by MemberwiseClone
                // here. Their arrays and other reference fields are therefore shared with the
                // original, unlike Unity, which copies the serialized data.
                Object copy = (Object)original.MemberwiseClone();
                copy.isAsset = false;
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject clone = GameObject.CloneTree(go, parent, map);
            foreach (KeyValuePair<object, object> pair in map)
                if (pair.Key is Component c)
                {
                    Serial.CopyFields(c, (Component)pair.Value, map);
                    // Persistent calls of UnityEvents come over only from a prefab's components,
                    // since CopyFields skips UnityEvent fields. Unity's copy of a scene object
                    // carries them as well.
                    if (c.isAsset) Serial.CopyPersistentCalls(c, (Component)pair.Value, map);
                }
            clone.name = go.name + "(Clone)";
            if (clone.activeInHierarchy) EngineHost.Activate(clone);
            return (Object)map[original];
        }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        /// Destroys at the end of the frame (or t seconds later).
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            if (obj.isAsset) { Debug.LogError("Destroying assets is not permitted to avoid data loss: " + obj.name); return; }
            EngineHost.destroys.Add(new KeyValuePair<Object, double>(obj, EngineHost.time + t));
        }

        public static void DontDestroyOnLoad(Object target)
        {
            // Any object is marked here, whether it is a root or a child. Unity only honours
            // DontDestroyOnLoad for root objects.
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.dontDestroy = true;
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in EngineHost.objects)
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) return go;
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c)) return c;
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;
        // attached by GetComponent because the object had none (there are no prefabs to hold it)
        internal bool supplied;

        // A supplied Button, Toggle... is not listed by the component lists: code that probes every
        // object with GetComponent<Button>() != null would otherwise make every object a button.
        internal bool Listed { get { return !(supplied && this is UI.Selectable); } }

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject.transform; } }
        public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }

        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
        public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
        public void SendMessage(string methodName) { m_GameObject.SendMessage(methodName, null); }
        public void SendMessage(string methodName, object value) { m_GameObject.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (this is MonoBehaviour mb) EngineHost.EnabledChanged(mb);
            }
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly RectTransform m_Transform;
        internal bool m_Active = true;
        internal bool dontDestroy;
        /// <summary>
        /// Any int is accepted in this stub. Unity's layer setter rejects values outside 0 to 31.
        /// </summary>
        public int layer;
        /// <summary>
        /// Any string is accepted in this stub. Unity's tag setter throws for a tag that is not
        /// defined.
        /// </summary>
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }

        // Every object here carries a RectTransform, so UI code and plain code find what they look for.
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            m_Transform = new RectTransform();
            Attach(m_Transform);
            if (!asset) EngineHost.objects.Add(this);
        }

        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_Active; } }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = m_Transform; (object)t != null; t = t.m_Parent)
                    if (!t.m_GameObject.m_Active) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (m_Active == value || destroyed) return;
            bool was = activeInHierarchy;
            m_Active = value;
            if (isAsset || was == activeInHierarchy) return;
            if (value) EngineHost.Activate(this);
            else EngineHost.Deactivate(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType)) return m_Transform;
            var c = (Component)Activator.CreateInstance(componentType, true);
            Serial.Defaults(c);
            Attach(c);
            if (c is MonoBehaviour mb && !isAsset && activeInHierarchy) EngineHost.Wake(mb);
            return c;
        }

        // A live object put under a prefab becomes part of that prefab.
        internal void MakeAsset()
        {
            isAsset = true;
            EngineHost.objects.Remove(this);
            foreach (Component c in components)
            {
                c.isAsset = true;
                if (c is MonoBehaviour mb) EngineHost.behaviours.Remove(mb);
            }
            foreach (Transform child in m_Transform.children) child.m_GameObject.MakeAsset();
        }

        internal void Attach(Component c)
        {
            c.m_GameObject = this;
            c.isAsset = isAsset;
            components.Add(c);
            if (c is MonoBehaviour mb && !isAsset) EngineHost.behaviours.Add(mb);
        }

        /// With no such component here, a new T of the engine's own (Text, Image, Button...) is attached:
        /// no art is made, so nothing else holds it. Scripts come only from the scenes and prefabs the
        /// host fills and from AddComponent; for a missing one this gives null, as in Unity.
        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T found && c.Listed) return found;
            foreach (Component c in components)
                if (c is T found) return found;
            Type type = typeof(T);
            if (destroyed || type.IsAbstract || type.IsInterface || !typeof(Component).IsAssignableFrom(type) || type.Assembly != typeof(GameObject).Assembly) return default(T);
            Component supplied = AddComponent(type);
            supplied.supplied = true;
            return (T)(object)supplied;
        }

        public T GetComponentInChildren<T>()
        {
            T found = FindInChildren<T>(this, false);
            // When no active match exists, this stub takes an inactive one next and then falls
            // back to GetComponent, which may attach a new engine component. Unity's
            // GetComponentInChildren<T>() returns null instead.
            if (found == null) found = FindInChildren<T>(this, true);
            return found != null ? found : GetComponent<T>();
        }

        static T FindInChildren<T>(GameObject go, bool includeInactive)
        {
            if (!includeInactive && !go.activeInHierarchy) return default(T);
            foreach (Component c in go.components)
                if (c is T found && c.Listed) return found;
            foreach (Transform child in go.m_Transform.children)
            {
                T found = FindInChildren<T>(child.m_GameObject, includeInactive);
                if (found != null) return found;
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            Collect(this, list, includeInactive);
            return list.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> list, bool includeInactive)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            foreach (Component c in go.components)
                if (c is T found && c.Listed) list.Add(found);
            foreach (Transform child in go.m_Transform.children)
                Collect(child.m_GameObject, list, includeInactive);
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in components)
                if (c is T found && c.Listed) list.Add(found);
            return list.ToArray();
        }

        /// Calls the named method (no parameter, or one taking value) on every script of this object.
        public void SendMessage(string methodName, object value)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                if (!(c is MonoBehaviour)) continue;
                MethodInfo m = EngineHost.FindMethod(c.GetType(), methodName, 1);
                if (m == null) continue;
                received = true;
                EngineHost.Call(c, m, m.GetParameters().Length == 0 ? null : new object[] { value });
            }
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// An active object of that name, or at the end of that path ("a/b"; "/a/b" from a root); null if none.
        public static GameObject Find(string name)
        {
            bool rooted = name.StartsWith("/");
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject go in EngineHost.objects)
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                Transform t = go.m_Transform;
                int i = parts.Length - 1;
                while (i >= 0 && (object)t != null && t.m_GameObject.name == parts[i]) { t = t.m_Parent; i--; }
                if (i < 0 && (!rooted || (object)t == null)) return go;
            }
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var list = new List<GameObject>();
            foreach (GameObject go in EngineHost.objects)
                if (!go.destroyed && go.tag == tag && go.activeInHierarchy) list.Add(go);
            return list.ToArray();
        }

        // Copies the tree without running any script; Object.Instantiate then copies the fields and wakes it.
        internal static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name, false);
            go.m_Active = src.m_Active;
            go.layer = src.layer;
            go.tag = src.tag;
            map[src] = go;
            map[src.m_Transform] = go.m_Transform;
            if ((object)parent != null) go.m_Transform.Link(parent);
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.supplied = c.supplied;
                go.Attach(copy);
                map[c] = copy;
            }
            foreach (Transform child in src.m_Transform.children.ToArray())
                CloneTree(child.m_GameObject, go.m_Transform, map);
            return go;
        }
    }

    public class Transform : Component
    {
        internal Transform m_Parent;
        internal readonly List<Transform> children = new List<Transform>();
        [SerializeField] Vector3 m_LocalPosition;
        [SerializeField] Vector3 m_LocalScale = Vector3.one;
        [SerializeField] Vector3 m_LocalEuler;

        public Transform parent { get { return m_Parent; } set { SetParent(value, true); } }
        public int childCount { get { return children.Count; } }
        public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
        public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }
        public Vector3 localEulerAngles { get { return m_LocalEuler; } set { m_LocalEuler = value; } }
        public Quaternion localRotation { get { return Quaternion.Euler(m_LocalEuler); } set { m_LocalEuler = value.eulerAngles; } }

        // World values are the parent's plus the local ones (no rotation or scale of the parent applied).
        public Vector3 position
        {
            get { return (object)m_Parent == null ? m_LocalPosition : m_Parent.position + m_LocalPosition; }
            set { m_LocalPosition = (object)m_Parent == null ? value : value - m_Parent.position; }
        }

        public Vector3 eulerAngles { get { return (object)m_Parent == null ? m_LocalEuler : m_Parent.eulerAngles + m_LocalEuler; } }

        public Vector3 TransformVector(Vector3 vector)
        {
            // Only the scales of this transform and its parents are applied in this stub. Unity's
            // TransformVector also applies their rotations.
            for (Transform t = this; (object)t != null; t = t.m_Parent)
                vector = new Vector3(vector.x * t.m_LocalScale.x, vector.y * t.m_LocalScale.y, vector.z * t.m_LocalScale.z);
            return vector;
        }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == null) p = null; // a destroyed parent counts as none
            if (ReferenceEquals(p, m_Parent)) return;
            GameObject go = m_GameObject;
            bool was = go.activeInHierarchy;
            Vector3 world = position;
            Link(p);
            if (worldPositionStays) position = world;
            if ((object)p != null && p.m_GameObject.isAsset && !go.isAsset) go.MakeAsset();
            if (go.isAsset || go.destroyed) return;
            bool now = go.activeInHierarchy;
            if (!was && now) EngineHost.Activate(go);
            else if (was && !now) EngineHost.Deactivate(go);
        }

        internal void Link(Transform p)
        {
            if ((object)m_Parent != null) m_Parent.children.Remove(this);
            m_Parent = p;
            if ((object)p != null) p.children.Add(this);
        }

        /// Finds the child at that name or path; a missing one is made blank (there are no prefabs to hold it).
        public Transform Find(string n)
        {
            // A child that is not found is created here, while Unity's Transform.Find returns
            // null.
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.children)
                    if (c.m_GameObject.name == part) { next = c; break; }
                t = (object)next != null ? next : NewChild(t, part);
            }
            return t;
        }

        /// Children missing up to index are made blank, named "Child<i>".
        public Transform GetChild(int index)
        {
            while (index >= children.Count) NewChild(this, "Child" + children.Count);
            // Unity throws for an index at or past childCount, but here the loop above has just
            // created the missing children. A negative index still throws, from the list.
            return children[index];
        }

        // Under a destroyed object nothing is made: Unity throws there.
        static Transform NewChild(Transform parent, string name)
        {
            if (parent.destroyed) throw new NullReferenceException("The object of type 'Transform' has been destroyed but you are still trying to access it.");
            var go = new GameObject(name, parent.isAsset);
            go.m_Transform.Link(parent);
            return go.m_Transform;
        }

        /// <summary>
        /// In this stub every root transform reports index 0, and SetSiblingIndex ignores roots.
        /// Unity orders root objects within their scene.
        /// </summary>
        public int GetSiblingIndex() { return (object)m_Parent == null ? 0 : m_Parent.children.IndexOf(this); }

        public void SetSiblingIndex(int index)
        {
            if ((object)m_Parent == null) return;
            List<Transform> list = m_Parent.children;
            list.Remove(this);
            list.Insert(Math.Max(0, Math.Min(index, list.Count)), this);
        }

        public void SetAsFirstSibling() { SetSiblingIndex(0); }
        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }
    }

    /// Anchored values are plain: anchoredPosition3D is localPosition, the rect is sizeDelta around a centre pivot.
    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);

        public Vector3 anchoredPosition3D { get { return localPosition; } set { localPosition = value; } }

        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Rect rect { get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }

        public Vector2 offsetMin
        {
            get { return anchoredPosition - sizeDelta * 0.5f; }
            set { Vector2 max = offsetMax; sizeDelta = max - value; anchoredPosition = value + sizeDelta * 0.5f; }
        }

        public Vector2 offsetMax
        {
            get { return anchoredPosition + sizeDelta * 0.5f; }
            set { Vector2 min = offsetMin; sizeDelta = value - min; anchoredPosition = min + sizeDelta * 0.5f; }
        }
    }

    // Which fields Unity would serialize: used to copy scripts on Instantiate and by JsonUtility.
    internal static class Serial
    {
        internal static IEnumerable<FieldInfo> Fields(Type type)
        {
            var chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType) chain.Insert(0, t);
            foreach (Type t in chain)
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serializable(f.FieldType))
                        yield return f;
        }

        internal static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]);
            if (t.IsAbstract || t.IsInterface || typeof(Delegate).IsAssignableFrom(t) || typeof(Events.UnityEventBase).IsAssignableFrom(t)) return false;
            if (t.Assembly == typeof(object).Assembly) return false;
            return t.IsDefined(typeof(SerializableAttribute), false) || (t.IsValueType && t.Assembly == typeof(Object).Assembly);
        }

        // As Unity's serializer does for a new script: serialized strings, arrays, lists and
        // [Serializable] objects left null by the script's code start empty.
        internal static void Defaults(Component c)
        {
            foreach (FieldInfo f in Fields(c.GetType()))
            {
                if (f.DeclaringType.Assembly == typeof(Object).Assembly || f.GetValue(c) != null) continue;
                Type t = f.FieldType;
                if (t == typeof(string)) f.SetValue(c, "");
                else if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
                else if (!typeof(Object).IsAssignableFrom(t) && !t.IsValueType && t.GetConstructor(Type.EmptyTypes) != null) f.SetValue(c, Activator.CreateInstance(t));
            }
        }

        // The UnityEvents of a prefab's script (Button.onClick...) bring their persistent calls along.
        internal static void CopyPersistentCalls(Component src, Component dst, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in src.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                if (typeof(Events.UnityEventBase).IsAssignableFrom(f.FieldType) && f.GetValue(src) is Events.UnityEventBase from && f.GetValue(dst) is Events.UnityEventBase to)
                    from.CopyPersistent(to, o => map.TryGetValue(o, out object copy) ? copy : null);
        }

        internal static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in Fields(src.GetType()))
                f.SetValue(dst, CopyValue(f.GetValue(src), map));
        }

        // References into the copied tree point at the copies; arrays and lists are copied one level.
        static object CopyValue(object v, Dictionary<object, object> map)
        {
            object mapped;
            if (v is Object) return map.TryGetValue(v, out mapped) ? mapped : v;
            if (v is Array a)
            {
                var n = (Array)a.Clone();
                for (int i = 0; i < n.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map), i);
                return n;
            }
            if (v is IList l && v.GetType().IsGenericType)
            {
                var n = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in l) n.Add(CopyValue(e, map));
                return n;
            }
            // A [Serializable] class instance is returned as it is, so the original and the copy
            // share one object. Unity's Instantiate gives the copy its own instance.
            return v;
        }
    }
}
