// Stand-in for the Unity engine's prefabs: a prefab "UI/LoginWindow(.prefab)" is read from the plain-text
// layout Resources/UI/LoginWindow.prefab.txt.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Layout syntax, one object a line, each indented (2 spaces) under its parent; one root:
    /// <code>
    /// LoginWindow: LoginWindow(login=login, accountpanel=AccountPanel)
    ///   login
    ///     TimePanel/BgBlack/YearTime: UILabel(text="2024")
    ///   -CoverPanel
    /// </code>
    /// A slash path makes (or reuses) the objects between. A leading '-' makes the object start inactive.
    /// After ':' come its components by type name (simple or full name, any loaded assembly), a type already
    /// on the object (e.g. from RequireComponent) is reused. Each may bind fields or settable properties:
    /// <c>field=path</c> (relative to the object holding the component: "." itself, ".." its parent, "a/b"
    /// below it) gives a GameObject, Transform or that component type found on the object there;
    /// <c>field=[a, b]</c> an array or List; <c>field={a=x, b=y}</c> a [Serializable] class with its own fields bound
    /// the same way; <c>field=3</c>, <c>field=2.5</c>, <c>field=true</c>,
    /// <c>field="text"</c>, an enum member name; <c>field=@Some/Asset</c> loads that asset with Resources;
    /// <c>field=path:Method</c> a stored callback (a type built from a script and a method name, as NGUI's
    /// EventDelegate): the script at path that has Method, e.g. <c>onChange=[../..:ShowTab1]</c>.
    /// Lines starting with '#' are comments. Instantiate copies only serialized fields (public or
    /// [SerializeField]), so a binding on anything else is lost in the clone, as in Unity.
    /// The tree is built as an asset (no script runs); Instantiate makes the live copy.
    /// </summary>
    public static class PrefabLayout
    {
        public const string Extension = ".prefab.txt";

        private static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        private struct Binding
        {
            public Component target;
            public string member, value;
            public int line;
        }

        public static GameObject Load(string file)
        {
            // The file is read and parsed anew on each call, so each call gives a separate tree;
            // Unity stores a prefab as serialized asset data, not as this text layout.
            return Parse(File.ReadAllLines(file), file);
        }

        public static GameObject Parse(string[] lines, string source)
        {
            GameObject root = null;
            List<KeyValuePair<int, GameObject>> stack = new List<KeyValuePair<int, GameObject>>();
            List<Binding> bindings = new List<Binding>();
            for (int n = 0; n < lines.Length; n++)
            {
                string raw = lines[n].TrimEnd();
                string text = raw.TrimStart();
                if (text.Length == 0 || text.StartsWith("#"))
                    continue;
                int indent = raw.Length - text.Length;
                while (stack.Count > 0 && stack[stack.Count - 1].Key >= indent)
                    stack.RemoveAt(stack.Count - 1);
                if (stack.Count == 0 && root != null)
                    throw Error(source, n, "only one root object");
                bool inactive = text.StartsWith("-");
                if (inactive)
                    text = text.Substring(1).TrimStart();
                int colon = text.IndexOf(':');
                string path = (colon < 0 ? text : text.Substring(0, colon)).Trim();
                GameObject go = stack.Count == 0 ? null : stack[stack.Count - 1].Value;
                string[] names = path.Split('/');
                for (int i = 0; i < names.Length; i++)
                {
                    Transform existing = i < names.Length - 1 && go != null ? go.transform.Find(names[i]) : null;
                    if (existing != null)
                    {
                        go = existing.gameObject;
                        continue;
                    }
                    GameObject child = new GameObject(names[i], true);
                    if (go != null)
                    {
                        child.transform.parentT = go.transform;
                        go.transform.children.Add(child.transform);
                    }
                    go = child;
                    if (root == null)
                        root = go;
                }
                if (inactive)
                    go.activeSelfFlag = false;
                if (colon >= 0)
                {
                    foreach (string spec in SplitTop(text.Substring(colon + 1)))
                    {
                        int paren = spec.IndexOf('(');
                        string typeName = (paren < 0 ? spec : spec.Substring(0, paren)).Trim();
                        Type type = FindType(typeName);
                        if (type == null)
                            throw Error(source, n, "no component type " + typeName);
                        // The first component of exactly this type is reused, so one object in a
                        // layout cannot hold two components of the same type, which Unity allows.
                        Component c = Array.Find(go.components.ToArray(), x => x.GetType() == type) ?? go.AddComponentRaw(type);
                        if (paren < 0)
                            continue;
                        if (!spec.EndsWith(")"))
                            throw Error(source, n, "missing ) after " + typeName);
                        foreach (string b in SplitTop(spec.Substring(paren + 1, spec.Length - paren - 2)))
                        {
                            int eq = b.IndexOf('=');
                            if (eq < 0)
                                throw Error(source, n, "expected field=value: " + b);
                            bindings.Add(new Binding { target = c, member = b.Substring(0, eq).Trim(), value = b.Substring(eq + 1).Trim(), line = n });
                        }
                    }
                }
                stack.Add(new KeyValuePair<int, GameObject>(indent, go));
            }
            if (root == null)
                throw Error(source, 0, "empty layout");
            foreach (Binding b in bindings)
                Bind(b, source);
            return root;
        }

        private static Exception Error(string source, int line, string message)
        {
            return new FormatException(source + ":" + (line + 1) + ": " + message);
        }

        /// <summary>Splits on commas outside (), [], {} and quotes; drops empty parts.</summary>
        private static List<string> SplitTop(string s)
        {
            List<string> parts = new List<string>();
            StringBuilder cur = new StringBuilder();
            int depth = 0;
            bool quoted = false;
            for (int i = 0; i < s.Length; i++)
            {
                char ch = s[i];
                if (quoted && ch == '\\' && i + 1 < s.Length)
                {
                    cur.Append(ch).Append(s[++i]);
                    continue;
                }
                if (ch == '"')
                    quoted = !quoted;
                else if (!quoted && (ch == '(' || ch == '[' || ch == '{'))
                    depth++;
                else if (!quoted && (ch == ')' || ch == ']' || ch == '}'))
                    depth--;
                if (ch == ',' && depth == 0 && !quoted)
                {
                    parts.Add(cur.ToString().Trim());
                    cur.Clear();
                }
                else
                    cur.Append(ch);
            }
            parts.Add(cur.ToString().Trim());
            parts.RemoveAll(p => p.Length == 0);
            return parts;
        }

        private static Type FindType(string name)
        {
            Type found;
            if (types.TryGetValue(name, out found))
                return found;
            for (int pass = 0; pass < 2 && found == null; pass++)
            {
                if (pass == 1)
                    LoadReferencedAssemblies();
                foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type[] all;
                    try { all = a.GetTypes(); }
                    catch (ReflectionTypeLoadException e) { all = Array.FindAll(e.Types, t => t != null); }
                    found = Array.Find(all, t => (t.Name == name || t.FullName == name) && typeof(Component).IsAssignableFrom(t));
                    if (found != null)
                        break;
                }
            }
            if (found != null)
                types[name] = found;
            return found;
        }

        private static void LoadReferencedAssemblies()
        {
            HashSet<string> seen = new HashSet<string>();
            Queue<Assembly> queue = new Queue<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
            while (queue.Count > 0)
            {
                foreach (AssemblyName r in queue.Dequeue().GetReferencedAssemblies())
                {
                    if (!seen.Add(r.FullName))
                        continue;
                    try { queue.Enqueue(Assembly.Load(r)); }
                    catch (IOException) { }
                }
            }
        }

        private static void Bind(Binding b, string source)
        {
            Type type = b.target.GetType();
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            for (Type t = type; t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(b.member, flags | BindingFlags.DeclaredOnly);
                if (f != null)
                {
                    if (!Cloner.IsSerialized(f))
                        Debug.LogWarning(source + ":" + (b.line + 1) + ": " + type.Name + "." + b.member + " is not serialized; Instantiate drops it");
                    f.SetValue(b.target, Value(b, f.FieldType, b.value, source));
                    return;
                }
                PropertyInfo p = t.GetProperty(b.member, flags | BindingFlags.DeclaredOnly);
                if (p != null && p.CanWrite)
                {
                    p.SetValue(b.target, Value(b, p.PropertyType, b.value, source));
                    return;
                }
            }
            throw Error(source, b.line, type.Name + " has no field " + b.member);
        }

        private static object Value(Binding b, Type type, string v, string source)
        {
            if (v.StartsWith("[") && v.EndsWith("]"))
            {
                Type element = type.IsArray ? type.GetElementType() : type.IsGenericType ? type.GetGenericArguments()[0] : null;
                if (element == null)
                    throw Error(source, b.line, b.member + " is not an array or list");
                List<string> items = SplitTop(v.Substring(1, v.Length - 2));
                IList list = type.IsArray ? (IList)Array.CreateInstance(element, items.Count) : (IList)Activator.CreateInstance(type);
                for (int i = 0; i < items.Count; i++)
                {
                    object item = Value(b, element, items[i], source);
                    if (type.IsArray)
                        list[i] = item;
                    else
                        list.Add(item);
                }
                return list;
            }
            if (v.StartsWith("{") && v.EndsWith("}") && type.IsDefined(typeof(SerializableAttribute), false))
            {
                object obj = Activator.CreateInstance(type);
                foreach (string part in SplitTop(v.Substring(1, v.Length - 2)))
                {
                    int eq = part.IndexOf('=');
                    // GetField without binding flags finds only public fields, so a
                    // [SerializeField] private field of a nested class cannot be set here,
                    // although Unity serializes it.
                    FieldInfo f = eq < 0 ? null : type.GetField(part.Substring(0, eq).Trim());
                    if (f == null)
                        throw Error(source, b.line, type.Name + " has no field in " + part);
                    f.SetValue(obj, Value(b, f.FieldType, part.Substring(eq + 1).Trim(), source));
                }
                return obj;
            }
            if (v.StartsWith("\"") && v.EndsWith("\"") && v.Length >= 2)
                return v.Substring(1, v.Length - 2).Replace("\\\"", "\"").Replace("\\n", "\n").Replace("\\\\", "\\");
            if (type == typeof(string))
                return v;
            if (v.StartsWith("@"))
                return Resources.Load(v.Substring(1), type);
            if (type == typeof(bool))
                return bool.Parse(v);
            if (type.IsEnum)
                return Enum.Parse(type, v);
            if (type.IsPrimitive)
                return Convert.ChangeType(v, type, CultureInfo.InvariantCulture);
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                Transform t = b.target.transform;
                foreach (string part in v.Split('/'))
                {
                    if (t == null)
                        break;
                    t = part == "." ? t : part == ".." ? t.parent : t.Find(part);
                }
                if (t == null)
                    throw Error(source, b.line, "no object at " + v + " below " + b.target.name);
                Object found = type == typeof(GameObject) ? t.gameObject : (Object)t.gameObject.GetComponent(type);
                if (found == null)
                    throw Error(source, b.line, "no " + type.Name + " on " + v);
                return found;
            }
            int sep = v.LastIndexOf(':');
            ConstructorInfo named = sep > 0 ? type.GetConstructor(new[] { typeof(MonoBehaviour), typeof(string) }) : null;
            if (named != null)
            {
                // A callback stored with the prefab (NGUI's EventDelegate): the script at the path that has the method.
                GameObject at = (GameObject)Value(b, typeof(GameObject), v.Substring(0, sep), source);
                string method = v.Substring(sep + 1);
                MonoBehaviour target = Array.Find(at.GetComponents<MonoBehaviour>(),
                    m => m.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null);
                if (target == null)
                    throw Error(source, b.line, "no script with a method " + method + " on " + v.Substring(0, sep));
                return named.Invoke(new object[] { target, method });
            }
            throw Error(source, b.line, "cannot set " + b.member + " of type " + type.Name + " from " + v);
        }
    }
}
