// Stand-in for Unity's engine (no drawing): Resources.Load, the prefab text format and Instantiate's copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static Object Load(string path, Type type)
        {
            string file = Path.Combine(Root(), path);
            string key = type.Name + ":" + file;
            if (cache.TryGetValue(key, out var o)) return o;
            string name = Path.GetFileName(path);
            // A Sprite or AudioClip is made from the name alone, with no file looked up, so a path
            // with no asset still yields an object, whereas Unity returns null for it. Only a file
            // ending in .json loads as a TextAsset here, while Unity also loads other text
            // extensions such as .txt, .xml and .bytes.
            if (type == typeof(Sprite)) o = new Sprite { name = name };
            else if (type == typeof(AudioClip)) o = new AudioClip { name = name };
            else if (type.IsAssignableFrom(typeof(GameObject)) && File.Exists(file + ".prefab.txt")) o = Prefab.Parse(File.ReadAllLines(file + ".prefab.txt"));
            else if (type.IsAssignableFrom(typeof(TextAsset)) && File.Exists(file + ".json")) o = new TextAsset(File.ReadAllText(file + ".json")) { name = name };
            if (o != null) cache[key] = o;
            return o;
        }

        // UNITY_RESOURCES_DIR, else the first "Resources" folder up from the working folder, else up from the program.
        static string Root()
        {
            return Application.Setting("UNITY_RESOURCES_DIR") ?? Up(Directory.GetCurrentDirectory()) ?? Up(AppContext.BaseDirectory) ?? "Resources";
        }

        static string Up(string dir)
        {
            for (var d = new DirectoryInfo(dir); d != null; d = d.Parent)
                if (Directory.Exists(Path.Combine(d.FullName, "Resources"))) return Path.Combine(d.FullName, "Resources");
            return null;
        }
    }

    static class Prefab
    {
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        static readonly Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();
        static readonly object Skip = new object();

        // One line a node, two spaces of indent a level: `name: Comp Comp(field=value, ...) -`.
        internal static GameObject Parse(string[] lines)
        {
            var stack = new List<GameObject>();
            var values = new List<(Component, string, string)>();
            foreach (var raw in lines)
            {
                string line = raw.Trim();
                if (line.Length == 0) continue;
                int depth = (raw.Length - raw.TrimStart(' ').Length) / 2, colon = line.IndexOf(": ");
                var go = new GameObject(colon >= 0 ? line.Substring(0, colon) : line.TrimEnd(':'), depth > 0 ? stack[depth - 1].transform : null, false, true);
                stack.RemoveRange(depth, stack.Count - depth);
                stack.Add(go);
                foreach (var token in Tokens(colon >= 0 ? line.Substring(colon + 2) : ""))
                {
                    if (token == "-")
                    {
                        go.m_Active = false;
                        continue;
                    }
                    int open = token.IndexOf('(');
                    string typeName = open < 0 ? token : token.Substring(0, open);
                    var c = typeName == "RectTransform" ? go.transform : go.Attach((Component)Activator.CreateInstance(FindType(typeName), true));
                    if (open < 0) continue;
                    foreach (var f in token.Substring(open + 1, token.Length - open - 2).Split(", "))
                        values.Add((c, f.Substring(0, f.IndexOf('=')).Trim(), f.Substring(f.IndexOf('=') + 1).Trim()));
                }
            }
            foreach (var (c, member, value) in values) Set(c, member, value);
            return stack[0];
        }

        static IEnumerable<string> Tokens(string s)
        {
            for (int i = 0, start = 0, depth = 0; i <= s.Length; i++)
            {
                if (i == s.Length || s[i] == ' ' && depth == 0)
                {
                    if (i > start) yield return s.Substring(start, i - start);
                    start = i + 1;
                }
                else if (s[i] == '(') depth++;
                else if (s[i] == ')') depth--;
            }
        }

        // Component types by class name: the engine, and the assemblies built on it (the game, DragonBones).
        static Type FindType(string name)
        {
            if (types.TryGetValue(name, out var type)) return type;
            for (int pass = 0; pass < 2 && type == null; pass++)
            {
                var asms = AppDomain.CurrentDomain.GetAssemblies().Where(a => a == typeof(Object).Assembly || a.GetReferencedAssemblies().Any(r => r.Name == "UnityEngine")).ToArray();
                if (pass == 1)
                    foreach (var r in asms.SelectMany(a => a.GetReferencedAssemblies()))
                        try { Assembly.Load(r); } catch (Exception) { }
                type = AppDomain.CurrentDomain.GetAssemblies().Where(a => a == typeof(Object).Assembly || a.GetReferencedAssemblies().Any(r => r.Name == "UnityEngine"))
                    .SelectMany(a => a.GetTypes()).FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
            }
            return types[name] = type ?? throw new UnityException("Prefab names an unknown component: " + name);
        }

        static void Set(Component c, string member, string value)
        {
            FieldInfo f = null;
            for (var t = c.GetType(); f == null && t != null; t = t.BaseType)
                f = t.GetField(member, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (f != null)
            {
                f.SetValue(c, Parse(value, f.FieldType, c));
                return;
            }
            var p = c.GetType().GetProperties().FirstOrDefault(x => x.Name == member && x.CanWrite) ?? throw new UnityException("No member " + member + " on " + c.GetType().Name);
            p.SetValue(c, Parse(value, p.PropertyType, c));
        }

        static object Parse(string v, Type type, Component c)
        {
            if (type.IsArray || type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type e = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                var items = Array.CreateInstance(e, v.Split('|').Length);
                for (int i = 0; i < items.Length; i++) items.SetValue(Parse(v.Split('|')[i], e, c), i);
                return type.IsArray ? items : Activator.CreateInstance(type, items);
            }
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                Transform node = v == "." ? c.transform : c.transform.Find(v) ?? throw new UnityException("Prefab path not found: " + v);
                return type == typeof(GameObject) ? node.gameObject : type.IsInstanceOfType(node) ? node : node.GetComponent(type);
            }
            if (typeof(Object).IsAssignableFrom(type)) return Resources.Load(v, type);
            if (type == typeof(string)) return v;
            if (type.IsEnum) return Enum.Parse(type, v);
            if (type == typeof(Color))
            {
                Func<int, float> hex = i => Convert.ToByte(v.Substring(i, 2), 16) / 255f;
                return new Color(hex(1), hex(3), hex(5), v.Length > 7 ? hex(7) : 1);
            }
            if (type == typeof(Vector2) || type == typeof(Vector3))
            {
                var n = v.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray();
                var vec = new Vector3(n[0], n[1], n.Length > 2 ? n[2] : 0);
                return type == typeof(Vector2) ? (object)(Vector2)vec : vec;
            }
            return Convert.ChangeType(v, type, CultureInfo.InvariantCulture);
        }

        // Copies the hierarchy and the serialized fields, remapping references that point inside the copy.
        internal static T Clone<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            GameObject src = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject go = CloneTree(src, parent ? parent : null, map);
            foreach (var pair in map.ToArray())
                if (pair.Key is Component a)
                    foreach (var f in Fields(a.GetType()))
                    {
                        var value = Copy(f.GetValue(a), f.FieldType, map);
                        if (value != Skip) f.SetValue(pair.Value, value);
                    }
            go.m_Name = src.name + "(Clone)";
            if (!parent) EngineLoop.roots.Add(go);
            if (worldPositionStays)
            {
                go.transform.position = src.transform.position;
                go.transform.rotation = src.transform.rotation;
            }
            if (go.activeInHierarchy) EngineLoop.Activate(go);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            var go = new GameObject(src.m_Name, parent, true, src.transform is RectTransform) { m_Active = src.m_Active };
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (var c in src.m_Components)
                if (!(c is Transform)) map[c] = go.Attach((Component)Activator.CreateInstance(c.GetType(), true));
            foreach (var child in src.transform.m_Children) CloneTree(child.gameObject, go.transform, map);
            return go;
        }

        // What Unity serializes: every engine field, and a script's public or [SerializeField] fields.
        static FieldInfo[] Fields(Type type)
        {
            if (fields.TryGetValue(type, out var list)) return list;
            var all = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                all.AddRange(t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(f =>
                    !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly && (t.Assembly == typeof(Object).Assembly || f.IsPublic || f.IsDefined(typeof(SerializeField)))));
            return fields[type] = all.ToArray();
        }

        static object Copy(object v, Type type, Dictionary<object, object> map)
        {
            if (typeof(Object).IsAssignableFrom(type)) return v != null && map.TryGetValue(v, out var m) ? m : v;
            if (type.IsValueType || type == typeof(string)) return v;
            if (type.IsArray || type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                if (v == null) return null;
                Type e = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                var src = ((IEnumerable)v).Cast<object>().Select(x => Copy(x, e, map)).ToArray();
                if (src.Contains(Skip)) return Skip;
                var items = Array.CreateInstance(e, src.Length);
                Array.Copy(src, items, src.Length);
                return type.IsArray ? items : Activator.CreateInstance(type, items);
            }
            if (v == null || !type.IsDefined(typeof(SerializableAttribute), false) || type.Namespace != null && type.Namespace.StartsWith("System")) return Skip;
            var copy = Activator.CreateInstance(type, true);
            foreach (var f in Fields(type))
            {
                var value = Copy(f.GetValue(v), f.FieldType, map);
                if (value != Skip) f.SetValue(copy, value);
            }
            return copy;
        }
    }
}
