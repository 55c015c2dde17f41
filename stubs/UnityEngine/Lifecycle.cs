// Stand-in for the Unity engine: the script lifecycle (Awake, OnEnable, OnDisable, OnDestroy) and the
// scene's object list, used by GameObject, Component and the frame loop.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Lifecycle
    {
        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        internal static List<GameObject> AllObjects()
        {
            objects.RemoveAll(o => o.destroyed);
            return new List<GameObject>(objects);
        }

        internal static List<GameObject> Roots()
        {
            return AllObjects().FindAll(o => o.transform.parent == null);
        }

        internal static int RootIndex(GameObject go)
        {
            return Roots().IndexOf(go);
        }

        /// <summary>Active objects (or components of active objects) of the type, in creation order.</summary>
        internal static IEnumerable<Object> FindObjects(Type type, bool includeInactive)
        {
            foreach (GameObject go in AllObjects())
            {
                if (!includeInactive && !go.activeInHierarchy)
                    continue;
                if (type.IsInstanceOfType(go))
                    yield return go;
                foreach (Component c in go.components.ToArray())
                    if (!c.destroyed && type.IsInstanceOfType(c))
                        yield return c;
            }
        }

        /// <summary>All live scripts, in the order they were added.</summary>
        internal static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in AllObjects())
                foreach (Component c in go.components)
                    if (c is MonoBehaviour mb && !c.destroyed)
                        list.Add(mb);
            // Scripts are ordered by instance ID alone, and a DefaultExecutionOrder attribute is
            // ignored; Unity honours a script's execution order and otherwise guarantees no order.
            list.Sort((a, b) => a.GetInstanceID().CompareTo(b.GetInstanceID()));
            return list;
        }

        internal static void Clear()
        {
            objects.Clear();
        }

        /// <summary>Awake, then OnEnable when enabled: what Unity runs when a script first becomes active.</summary>
        internal static void Awaken(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || mb.awoken || mb.destroyed)
                return;
            mb.awoken = true;
            Call(mb, "Awake");
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy)
                SendEnable(mb);
        }

        private static void SendEnable(MonoBehaviour mb)
        {
            if (mb.enableSent)
                return;
            mb.enableSent = true;
            Call(mb, "OnEnable");
        }

        private static void SendDisable(MonoBehaviour mb)
        {
            if (!mb.enableSent)
                return;
            mb.enableSent = false;
            Call(mb, "OnDisable");
        }

        internal static void HierarchyActiveChanged(GameObject go, bool before)
        {
            bool now = go.activeInHierarchy;
            if (before == now)
                return;
            if (now)
                Activate(go);
            else
                Deactivate(go);
        }

        private static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy)
                return;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.destroyed)
                    continue;
                if (!mb.awoken)
                    Awaken(mb);
                else if (mb.enabled && go.activeInHierarchy)
                    SendEnable(mb);
            }
            foreach (Transform child in go.transform.children.ToArray())
                Activate(child.gameObject);
        }

        private static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.destroyed)
                {
                    SendDisable(mb);
                    mb.StopAllCoroutines();
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelfFlag)
                    Deactivate(child.gameObject);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb == null || mb.gameObject == null || !mb.gameObject.activeInHierarchy)
                return;
            if (!mb.enabled)
                SendDisable(mb);
            else if (!mb.awoken)
                Awaken(mb);
            else
                SendEnable(mb);
        }

        /// <summary>OnDisable and OnDestroy on the scripts of the tree, then it is gone (== null).</summary>
        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
                return;
            if (obj is GameObject go)
            {
                bool wasActive = go.activeInHierarchy;
                if (wasActive)
                    Deactivate(go);
                DestroyTree(go);
                Transform p = go.transform.parent;
                if (p != null)
                    p.children.Remove(go.transform);
                go.transform.parentT = null;
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted; destroy the GameObject instead.");
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                    DestroyScript(mb);
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        /// <summary>As in Unity, every script of the tree gets OnDestroy while the tree is still whole; then all of it is gone.</summary>
        private static void DestroyTree(GameObject go)
        {
            CallOnDestroy(go);
            MarkDestroyed(go);
        }

        private static void CallOnDestroy(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb)
                    EndScript(mb);
            foreach (Transform child in go.transform.children.ToArray())
                CallOnDestroy(child.gameObject);
        }

        private static void MarkDestroyed(GameObject go)
        {
            foreach (Component c in go.components)
                c.destroyed = true;
            go.destroyed = true;
            foreach (Transform child in go.transform.children.ToArray())
                MarkDestroyed(child.gameObject);
        }

        private static void DestroyScript(MonoBehaviour mb)
        {
            EndScript(mb);
            mb.destroyed = true;
        }

        private static void EndScript(MonoBehaviour mb)
        {
            if (mb.destroyed || mb.ended)
                return;
            mb.ended = true;
            SendDisable(mb);
            mb.StopAllCoroutines();
            mb.CancelInvoke();
            if (mb.awoken)
                Call(mb, "OnDestroy");
        }

        private static MethodInfo[] Find(Type type, string name)
        {
            MethodInfo[] found;
            if (methods.TryGetValue((type, name), out found))
                return found;
            List<MethodInfo> list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition)
                        list.Add(m);
                if (list.Count > 0)
                    break;
            }
            found = list.ToArray();
            methods[(type, name)] = found;
            return found;
        }

        internal static bool Has(MonoBehaviour mb, string name)
        {
            return Array.Exists(Find(mb.GetType(), name), m => m.GetParameters().Length == 0);
        }

        /// <summary>Calls the script's method of that name (no parameter, or one taking arg); an exception is logged, as Unity does.</summary>
        internal static object Call(MonoBehaviour mb, string name, object arg = null)
        {
            CallByName(mb, name, arg, out object result);
            return result;
        }

        internal static bool CallByName(MonoBehaviour mb, string name, object arg)
        {
            return CallByName(mb, name, arg, out _);
        }

        private static bool CallByName(MonoBehaviour mb, string name, object arg, out object result)
        {
            result = null;
            MethodInfo[] ms = Find(mb.GetType(), name);
            MethodInfo m = arg != null ? Array.Find(ms, x => x.GetParameters().Length == 1 && x.GetParameters()[0].ParameterType.IsInstanceOfType(arg)) : null;
            m = m ?? Array.Find(ms, x => x.GetParameters().Length == 0);
            if (m == null)
                return false;
            object[] args = m.GetParameters().Length == 0 ? null : new[] { arg };
            try
            {
                result = m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                PlayerLoop.Report(e);
            }
            return true;
        }
    }
}
