// Stand-in for Unity's UnityEngine.GameObject (the engine can't be had here): the object tree,
// active state with OnEnable/OnDisable, components, Find, SendMessage, and the cloning that
// Instantiate does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        static readonly List<GameObject> roots = new List<GameObject>();
        readonly List<Component> components = new List<Component>();
        bool selfActive = true;
        // A view loaded with Resources.Load is an asset: it is not in the scene and its scripts don't run.
        internal bool isAsset;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false) { }

        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (Type t in components) AddComponent(t);
        }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            Transform t = new Transform();
            t.Attach(this);
            components.Add(t);
            if (!asset) roots.Add(this);
        }

        public GameObject gameObject { get { return this; } }

        public Transform transform { get { return (Transform)components[0]; } }

        /// <summary>
        /// Any int is kept here, while Unity rejects a layer outside 0 to 31 with an error.
        /// </summary>
        public int layer { get; set; }

        /// <summary>
        /// Any string is taken as a tag here, while Unity throws when the tag is not defined in the
        /// project.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public bool CompareTag(string t) { return tag == t; }

        public bool activeSelf { get { return selfActive; } }

        public bool activeInHierarchy
        {
            get
            {
                // A destroyed object answers false here, while Unity throws
                // MissingReferenceException when a destroyed object is used.
                if (destroyed || isAsset) return false;
                for (Transform t = transform; t != null; t = t.parent)
                    if (!t.gameObject.selfActive) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (selfActive == value || destroyed) return;
            bool wasActive = activeInHierarchy;
            selfActive = value;
            bool nowActive = activeInHierarchy;
            if (wasActive != nowActive) HierarchyActiveChanged(nowActive);
        }

        internal void HierarchyActiveChanged(bool nowActive)
        {
            // Parents first on activation, as Unity awakes and enables a tree from its root down.
            foreach (GameObject go in SelfAndDescendants())
            {
                if (go != this && !go.activeInHierarchy && nowActive) continue;
                if (go != this && !go.selfActive) continue;
                foreach (Component c in go.components.ToArray())
                {
                    if (c is Behaviour b)
                    {
                        if (nowActive) EngineLoop.Activate(b);
                        else EngineLoop.Deactivate(b);
                    }
                }
            }
        }

        internal IEnumerable<GameObject> SelfAndDescendants()
        {
            yield return this;
            foreach (Transform child in transform.Children().ToArray())
                foreach (GameObject go in child.gameObject.SelfAndDescendants())
                    yield return go;
        }

        internal Component[] AllComponents() { return components.ToArray(); }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.Attach(this);
            components.Add(c);
            foreach (Type needed in Required(componentType))
                if (GetComponent(needed) == null) AddComponent(needed);
            if (c is Behaviour b && activeInHierarchy) EngineLoop.Activate(b);
            return c;
        }

        /// <summary>Adds a component without running it, with the components it requires: a view's or a clone's.</summary>
        internal void AddComponentSilently(Component c, bool withRequired = true)
        {
            c.Attach(this);
            components.Add(c);
            if (withRequired)
                foreach (Type needed in Required(c.GetType()))
                if (GetComponent(needed) == null) AddComponentSilently((Component)Activator.CreateInstance(needed, true));
        }

        static IEnumerable<Type> Required(Type componentType)
        {
            foreach (RequireComponent rc in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type needed in new[] { rc.m_Type0, rc.m_Type1 })
                    if (needed != null) yield return needed;
        }

        internal void RemoveComponent(Component c) { components.Remove(c); }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T[] GetComponents<T>() { return components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray(); }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            foreach (GameObject go in SelfAndDescendants())
            {
                if (!includeInactive && !go.activeInHierarchy && !go.isAsset) continue;
                found.AddRange(go.GetComponents<T>());
            }
            return found.ToArray();
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }

        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            // Behaviours on inactive objects get the message here too, while Unity sends no
            // messages to inactive objects.
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) received |= EngineLoop.CallMessage(mb, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>The active scene object of that name; a name with '/' is a path from a root object.</summary>
        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                // "/a/b" starts at a root object; "a/b" at an object named a anywhere.
                string path = name.TrimStart('/');
                int slash = path.IndexOf('/');
                string rootName = slash < 0 ? path : path.Substring(0, slash);
                IEnumerable<GameObject> starts = name.StartsWith("/") ? roots.ToArray().Where(r => !r.destroyed) : SceneObjects();
                foreach (GameObject root in starts)
                {
                    if (root.name != rootName) continue;
                    Transform t = slash < 0 ? root.transform : root.transform.Find(path.Substring(slash + 1));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            foreach (GameObject go in SceneObjects())
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            foreach (GameObject root in roots.ToArray())
                if (!root.destroyed)
                    foreach (GameObject go in root.SelfAndDescendants())
                        yield return go;
        }

        internal static void SetRoot(GameObject go, bool isRoot)
        {
            if (go.isAsset) return;
            roots.Remove(go);
            if (isRoot) roots.Add(go);
        }

        /// <summary>Every scene object: the engine's "unload the scene" for the host and the tests.</summary>
        internal static void ClearScene()
        {
            foreach (GameObject root in roots.ToArray()) root.DestroyNow();
            roots.Clear();
        }

        internal override void DestroyNow()
        {
            if (destroyed) return;
            if (activeInHierarchy) HierarchyActiveChanged(false);
            foreach (GameObject go in SelfAndDescendants().Reverse().ToArray())
            {
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour mb) EngineLoop.Destroyed(mb);
                foreach (Component c in go.components) c.destroyed = true;
                go.destroyed = true;
            }
            Transform parent = transform.parent;
            if (parent != null) parent.RemoveChild(transform);
            roots.Remove(this);
        }

        // ---- Instantiate ----

        internal static GameObject CloneTree(GameObject source, Transform parent, bool worldSpace)
        {
            Dictionary<object, object> map = new Dictionary<object, object>();
            GameObject copy = CopyObjects(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<object, object> pair in map.ToArray())
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            if (parent != null) copy.transform.SetParent(parent, worldSpace);
            if (copy.activeInHierarchy) copy.HierarchyActiveChanged(true);
            return copy;
        }

        static GameObject CopyObjects(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(source.name, false);
            copy.selfActive = false;
            copy.layer = source.layer;
            copy.tag = source.tag;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.CopyLocal(source.transform);
            if (parent != null) copy.transform.SetParent(parent, false);
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.AddComponentSilently(cc, false);
                map[c] = cc;
            }
            foreach (Transform child in source.transform.Children().ToArray())
                CopyObjects(child.gameObject, copy.transform, map);
            copy.selfActive = source.selfActive;
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            if (from is Behaviour fb) ((Behaviour)to).SetEnabledSilently(fb.enabled);
            for (Type t = from.GetType(); t != null && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Only fields are copied, so built-in components keep their defaults in a
                    // clone: a renderer's material, a collider's radius and enabled flag, a
                    // particle system's shape and rate. Their settings live in auto-properties or
                    // internal fields, while Unity's Instantiate copies those settings.
                    if (f.IsInitOnly || f.IsLiteral || !Serialization.IsSerialized(f)) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            // A null field of a [Serializable] class type stays null in the clone, while Unity's
            // serializer gives such a field a new instance.
            if (value == null) return null;
            if (map.TryGetValue(value, out object mapped)) return mapped;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            Type type = value.GetType();
            if (type.IsClass && !(value is Object) && type != typeof(string) && type.IsDefined(typeof(SerializableAttribute), false))
            {
                // A serializable class is copied field by field, as Unity's serialization copies it.
                object copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (Serialization.IsSerialized(f)) f.SetValue(copy, Remap(f.GetValue(value), map));
                return copy;
            }
            return value;
        }
    }

    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    /// <summary>Which fields Unity serializes: public or [SerializeField], not static, not [NonSerialized].</summary>
    internal static class Serialization
    {
        internal static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
            return (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && CanSerialize(f.FieldType);
        }

        /// <summary>Unity keeps only these: no dictionaries, delegates or other collections.</summary>
        static bool CanSerialize(Type t)
        {
            // A jagged array passes here, as does a list of lists on the next line, and both are
            // copied, while Unity serializes no nested containers.
            if (t.IsArray) return t.GetArrayRank() == 1 && CanSerialize(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return CanSerialize(t.GetGenericArguments()[0]);
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.Namespace == "UnityEngine" && t.IsValueType) return true;
            return !t.IsGenericType && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false);
        }
    }
}
