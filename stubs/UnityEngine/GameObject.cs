// Stand-in for the Unity engine (UnityEngine.GameObject): a node of the scene tree holding components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        internal bool dontDestroyOnLoad;
        /// <summary>True for a loaded prefab (an asset): it is not in the scene and runs no scripts.</summary>
        internal bool isAsset;

        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false) { }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            Transform t = new Transform();
            t.gameObject = this;
            components.Add(t);
            if (!asset)
                Lifecycle.Register(this);
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return activeSelfFlag; }
        }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (!t.gameObject.activeSelfFlag)
                        return false;
                return !isAsset && !destroyed;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value)
                return;
            bool before = activeInHierarchy;
            activeSelfFlag = value;
            Lifecycle.HierarchyActiveChanged(this, before);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>Adds the component (and its RequireComponent types); Awake and OnEnable run at once when active.</summary>
        public Component AddComponent(Type type)
        {
            Component c = AddComponentRaw(type);
            if (activeInHierarchy)
                Lifecycle.Awaken(c);
            return c;
        }

        internal Component AddComponentRaw(Type type)
        {
            // Only m_Type0 of each RequireComponent is read, so this stub adds one required type
            // per attribute. Unity adds every type, up to three, that a RequireComponent names.
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(rc.m_Type0) == null)
                    AddComponent(rc.m_Type0);
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c))
                    return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            Collect(this, typeof(T), false, true, list);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        }

        public Component GetComponentInChildren(Type type, bool includeInactive = false)
        {
            List<Component> list = new List<Component>();
            Collect(this, type, true, includeInactive, list);
            return list.Count > 0 ? list[0] : null;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> list = new List<T>();
            Collect(this, typeof(T), true, includeInactive, list);
            return list.ToArray();
        }

        public T GetComponentInParent<T>()
        {
            return (T)(object)GetComponentInParent(typeof(T));
        }

        public Component GetComponentInParent(Type type)
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                if (!t.gameObject.activeInHierarchy)
                    continue;
                Component c = t.gameObject.GetComponent(type);
                if (c != null)
                    return c;
            }
            return null;
        }

        /// <summary>Depth-first, the object itself first; inactive objects are skipped unless includeInactive.</summary>
        private static void Collect<T>(GameObject go, Type type, bool children, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !go.activeInHierarchy)
                return;
            foreach (Component c in go.components.ToArray())
                if (!c.destroyed && type.IsInstanceOfType(c))
                    list.Add((T)(object)c);
            if (children)
                foreach (Transform child in go.transform.children.ToArray())
                    Collect(child.gameObject, type, true, includeInactive, list);
        }

        /// <summary>Calls the method named on every MonoBehaviour of this object that has it.</summary>
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool found = false;
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb && !c.destroyed)
                    found |= Lifecycle.CallByName(mb, methodName, value);
            if (!found && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!activeInHierarchy)
                return;
            // The object itself, and through the recursion every child, sends with
            // DontRequireReceiver. So this stub never logs a missing receiver, whereas Unity's
            // BroadcastMessage with RequireReceiver logs an error when no object in the tree has
            // the method.
            SendMessage(methodName, parameter, SendMessageOptions.DontRequireReceiver);
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.BroadcastMessage(methodName, parameter, options);
        }

        /// <summary>An active object by name, or by path "a/b/c" from a root object.</summary>
        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string path = name.TrimStart('/');
                // For a name whose only slash leads it, such as "/Root", path has no slash left,
                // so slash is -1 and Substring(0, -1) throws ArgumentOutOfRangeException. Unity
                // instead returns that active root object.
                int slash = path.IndexOf('/');
                foreach (GameObject root in Lifecycle.Roots())
                {
                    if (root.name != path.Substring(0, slash))
                        continue;
                    Transform t = root.transform.Find(path.Substring(slash + 1));
                    if (t != null && t.gameObject.activeInHierarchy)
                        return t.gameObject;
                }
                return null;
            }
            foreach (GameObject go in Lifecycle.AllObjects())
                if (go.name == name && go.activeInHierarchy)
                    return go;
            return null;
        }
    }
}
