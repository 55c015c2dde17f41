// Stand-in for the Unity engine: Object.Instantiate, which copies a whole GameObject tree with the
// serialized fields of its components (public or [SerializeField], not [NonSerialized], static or
// readonly; Unity's serializable types only). References into the original tree point into the clone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        /// <summary>
        /// Plain serializable objects nested this deep come back null; Unity's serialization depth
        /// limit is 10 levels.
        /// </summary>
        private const int MaxDepth = 7;

        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            if (original == null)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
                return original.CloneAsset();

            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<Component> sources = new List<Component>();
            GameObject root = CloneNode(source, map, sources);
            foreach (Component c in sources)
                CopyFields(c, map[c], c.GetType(), map, 0);

            root.name = source.name + "(Clone)";
            Transform t = root.transform, st = source.transform;
            t.position = position ?? st.position;
            t.rotation = rotation ?? st.rotation;
            Lifecycle.HierarchyActiveChanged(root, false);
            return map[original];
        }

        private static GameObject CloneNode(GameObject s, Dictionary<Object, Object> map, List<Component> sources)
        {
            GameObject c = new GameObject(s.name, false);
            c.activeSelfFlag = s.activeSelfFlag;
            c.layer = s.layer;
            map[s] = c;
            map[s.transform] = c.transform;
            c.transform.localPosition = s.transform.localPosition;
            c.transform.localRotation = s.transform.localRotation;
            c.transform.localScale = s.transform.localScale;
            foreach (Component sc in s.components)
            {
                if (sc is Transform || sc.destroyed)
                    continue;
                Component cc = (Component)Activator.CreateInstance(sc.GetType(), true);
                cc.gameObject = c;
                c.components.Add(cc);
                map[sc] = cc;
                sources.Add(sc);
            }
            foreach (Transform child in s.transform.children)
            {
                if (child.destroyed)
                    continue;
                GameObject cchild = CloneNode(child.gameObject, map, sources);
                cchild.transform.parentT = c.transform;
                c.transform.children.Add(cchild.transform);
            }
            return c;
        }

        /// <summary>True for a field that Unity stores with the object.</summary>
        internal static bool IsSerialized(FieldInfo f)
        {
            return !f.IsStatic && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsLiteral
                && (f.IsPublic || f.IsDefined(typeof(SerializeField), true))
                && IsSerializableType(f.FieldType);
        }

        private static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
                return true;
            if (t.IsArray)
                return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && IsSerializableType(t.GetElementType());
            // A list of lists, or an array of lists, passes this check here; Unity serializes
            // neither kind of nested container.
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                return IsSerializableType(t.GetGenericArguments()[0]);
            return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t)
                && !(t.Namespace ?? "").StartsWith("System", StringComparison.Ordinal);
        }

        private static void CopyFields(object src, object dst, Type type, Dictionary<Object, Object> map, int depth)
        {
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (IsSerialized(f))
                        f.SetValue(dst, CloneValue(f.GetValue(src), map, depth));
        }

        private static object CloneValue(object value, Dictionary<Object, Object> map, int depth)
        {
            // A null array, list or plain serializable object stays null in the clone here;
            // Unity's serializer gives the clone an empty or default one instead.
            if (value == null)
                return null;
            if (value is Object o)
                return map.TryGetValue(o, out Object mapped) ? mapped : o;
            // The copy takes the value's runtime type, so a derived class survives; Unity
            // serializes by the field's declared type and drops the derived part.
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || value is string || t.Assembly == typeof(Object).Assembly && t.IsValueType)
                return value;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                    copy.SetValue(CloneValue(array.GetValue(i), map, depth), i);
                return copy;
            }
            if (value is IList list && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object item in list)
                    copy.Add(CloneValue(item, map, depth));
                return copy;
            }
            if (depth >= MaxDepth || !IsSerializableType(t))
                return null;
            object clone = t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null
                ? RuntimeHelpers.GetUninitializedObject(t)
                : Activator.CreateInstance(t, true);
            CopyFields(value, clone, t, map, depth + 1);
            return clone;
        }
    }
}
