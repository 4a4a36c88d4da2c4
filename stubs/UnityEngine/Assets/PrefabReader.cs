// Stand-in for the engine's prefab assets: reads the stand-in's own plain prefab format into a
// GameObject template that is not in the scene. '#' starts a comment line; two spaces indent a child.
//   Node line:      Name [active=false] [tag=T] [pos=x,y,z] [scale=x,y,z] [rect] [anchor=x,y]
//                   (rect: a UI node; anchor: the point in the parent its anchored position counts from)
//   Component line: + TypeName field=value ...   (one level deeper than its node)
// Values: numbers, true/false, enum names, strings (bare or "quoted", no escapes), x,y[,z] vectors,
// r,g,b[,a] or #RRGGBB[AA] colours, @path the component of a node below the root, sprite:NAME:WxH
// blank sprites, [a;b;c] arrays. A value of a kind it does not know throws a FormatException naming
// the line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    internal static class PrefabReader
    {
        private static readonly Dictionary<string, Type> s_types = new Dictionary<string, Type>();

        private struct PendingField
        {
            public Component component;
            public string key;
            public string value;
            public int line;
        }

        internal static GameObject Read(string file, string resPath)
        {
            string[] lines = File.ReadAllLines(file);
            List<GameObject> stack = new List<GameObject>();
            List<PendingField> pending = new List<PendingField>();
            GameObject root = null;
            for (int i = 0; i < lines.Length; i++)
            {
                int lineNo = i + 1;
                string raw = lines[i];
                string trimmed = raw.TrimStart(' ');
                if (trimmed.Trim().Length == 0 || trimmed.StartsWith("#"))
                {
                    continue;
                }
                int spaces = raw.Length - trimmed.Length;
                int level = spaces / 2;
                List<string> tokens = Tokenize(trimmed.TrimEnd());
                if (tokens[0] == "+")
                {
                    GameObject owner = stack[level - 1];
                    Type type = FindType(tokens[1]);
                    Component component = AddComponent(owner, type);
                    for (int t = 2; t < tokens.Count; t++)
                    {
                        int eq = tokens[t].IndexOf('=');
                        pending.Add(new PendingField
                        {
                            component = component,
                            key = tokens[t].Substring(0, eq),
                            value = tokens[t].Substring(eq + 1),
                            line = lineNo
                        });
                    }
                    continue;
                }

                bool rect = tokens.Contains("rect");
                GameObject go = new GameObject(Unquote(tokens[0]), rect, false);
                for (int t = 1; t < tokens.Count; t++)
                {
                    if (tokens[t] == "rect")
                    {
                        continue;
                    }
                    ApplyNodeKey(go, tokens[t]);
                }
                if (level > 0)
                {
                    go.transform.AttachRaw(stack[level - 1].transform);
                }
                else
                {
                    root = go;
                }
                stack.RemoveRange(level, stack.Count - level);
                stack.Add(go);
            }
            foreach (PendingField f in pending)
            {
                SetMember(f, root, resPath);
            }
            return root;
        }

        private static Exception Fail(string resPath, int line, string message)
        {
            return new FormatException("Prefab " + resPath + ".prefab line " + line + ": " + message);
        }

        private static Component AddComponent(GameObject owner, Type type)
        {
            // A renderer is one per object; a second line for it edits the first (e.g. the one a
            // text component brings along).
            if (typeof(Renderer).IsAssignableFrom(type))
            {
                Component existing = owner.GetComponent(type);
                if (existing != null)
                {
                    return existing;
                }
            }
            Component c = GameObject.CreateComponent(type);
            owner.AttachRaw(c);
            c.OnAttachedStandIn();
            return c;
        }

        private static void ApplyNodeKey(GameObject go, string token)
        {
            int eq = token.IndexOf('=');
            string key = token.Substring(0, eq);
            string value = token.Substring(eq + 1);
            switch (key)
            {
                case "active":
                    go.SetActiveSilently(bool.Parse(value));
                    break;
                case "tag":
                    go.tag = Unquote(value);
                    break;
                case "pos":
                    go.transform.localPosition = ParseVector3(value);
                    break;
                case "scale":
                    go.transform.localScale = ParseVector3(value);
                    break;
                case "anchor":
                    ((RectTransform)go.transform).anchorPoint = ParseVector3(value);
                    break;
            }
        }

        // ---- tokens ----

        // Splits on spaces outside quotes and brackets.
        private static List<string> Tokenize(string text)
        {
            List<string> tokens = new List<string>();
            StringBuilder current = new StringBuilder();
            bool quoted = false;
            int depth = 0;
            for (int i = 0; i < text.Length; i++)
            {
                char ch = text[i];
                if (quoted)
                {
                    current.Append(ch);
                    if (ch == '"')
                    {
                        quoted = false;
                    }
                    continue;
                }
                if (ch == '"')
                {
                    quoted = true;
                }
                else if (ch == '[')
                {
                    depth++;
                }
                else if (ch == ']')
                {
                    depth--;
                }
                else if (ch == ' ' && depth == 0)
                {
                    if (current.Length > 0)
                    {
                        tokens.Add(current.ToString());
                        current.Clear();
                    }
                    continue;
                }
                current.Append(ch);
            }
            if (current.Length > 0)
            {
                tokens.Add(current.ToString());
            }
            return tokens;
        }

        private static string Unquote(string s)
        {
            if (s.Length >= 2 && s[0] == '"' && s[s.Length - 1] == '"')
            {
                return s.Substring(1, s.Length - 2);
            }
            return s;
        }

        // Splits the inside of [a;b;c] on ';' outside quotes.
        private static List<string> SplitList(string inner)
        {
            List<string> items = new List<string>();
            if (inner.Trim().Length == 0)
            {
                return items;
            }
            StringBuilder current = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < inner.Length; i++)
            {
                char ch = inner[i];
                if (ch == '"')
                {
                    quoted = !quoted;
                }
                if (ch == ';' && !quoted)
                {
                    items.Add(current.ToString().Trim());
                    current.Clear();
                    continue;
                }
                current.Append(ch);
            }
            items.Add(current.ToString().Trim());
            return items;
        }

        // ---- types and members ----

        private static Type FindType(string simpleName)
        {
            Type cached;
            if (s_types.TryGetValue(simpleName, out cached))
            {
                return cached;
            }
            List<Type> matches = Search(simpleName);
            if (matches.Count == 0 && LoadAppAssemblies())
            {
                matches = Search(simpleName);
            }
            s_types[simpleName] = matches[0];
            return matches[0];
        }

        private static bool s_appAssembliesLoaded;

        // Loads the assemblies next to the program that are not loaded yet (the game's scripts may
        // not be loaded before a prefab names one of them). Returns whether it tried.
        private static bool LoadAppAssemblies()
        {
            if (s_appAssembliesLoaded)
            {
                return false;
            }
            s_appAssembliesLoaded = true;
            HashSet<string> loaded = new HashSet<string>();
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                loaded.Add(assembly.GetName().Name);
            }
            foreach (string dll in Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
            {
                try
                {
                    AssemblyName name = AssemblyName.GetAssemblyName(dll);
                    if (!loaded.Contains(name.Name))
                    {
                        Assembly.Load(name);
                    }
                }
                catch (Exception)
                {
                    // Not a loadable assembly: it cannot hold a component type.
                }
            }
            return true;
        }

        private static List<Type> Search(string simpleName)
        {
            List<Type> matches = new List<Type>();
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types;
                }
                foreach (Type t in types)
                {
                    if (t != null && t.Name == simpleName && !t.IsAbstract && typeof(Component).IsAssignableFrom(t))
                    {
                        matches.Add(t);
                    }
                }
            }
            return matches;
        }

        private static void SetMember(PendingField f, GameObject root, string resPath)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly;
            for (Type t = f.component.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo field = t.GetField(f.key, flags);
                if (field != null && !field.IsInitOnly && !field.IsLiteral)
                {
                    field.SetValue(f.component, ParseValue(f.value, field.FieldType, root, resPath, f.line));
                    return;
                }
                PropertyInfo property = t.GetProperty(f.key, flags);
                if (property != null && property.GetSetMethod() != null && property.GetIndexParameters().Length == 0)
                {
                    property.SetValue(f.component, ParseValue(f.value, property.PropertyType, root, resPath, f.line));
                    return;
                }
            }
        }

        // ---- values ----

        private static object ParseValue(string raw, Type type, GameObject root, string resPath, int line)
        {
            CultureInfo inv = CultureInfo.InvariantCulture;
            if (raw.StartsWith("[") && raw.EndsWith("]") && type.IsArray)
            {
                Type element = type.GetElementType();
                List<string> items = SplitList(raw.Substring(1, raw.Length - 2));
                IList list = Array.CreateInstance(element, items.Count);
                for (int i = 0; i < items.Count; i++)
                {
                    list[i] = ParseValue(items[i], element, root, resPath, line);
                }
                return list;
            }
            if (type == typeof(string))
            {
                return Unquote(raw);
            }
            if (type == typeof(bool))
            {
                return bool.Parse(raw);
            }
            if (type.IsEnum)
            {
                return Enum.Parse(type, raw);
            }
            if (type == typeof(int) || type == typeof(float) || type == typeof(double) || type == typeof(long)
                || type == typeof(short) || type == typeof(byte) || type == typeof(uint))
            {
                return Convert.ChangeType(double.Parse(raw, NumberStyles.Float, inv), type, inv);
            }
            if (type == typeof(Vector3))
            {
                return ParseVector3(raw);
            }
            if (type == typeof(Vector2))
            {
                Vector3 v = ParseVector3(raw);
                return new Vector2(v.x, v.y);
            }
            if (type == typeof(Color))
            {
                return ParseColor(raw);
            }
            if (raw.StartsWith("@"))
            {
                string path = raw.Substring(1);
                Transform node = root.transform.Find(path);
                return node.gameObject.GetComponent(type);
            }
            if (raw.StartsWith("sprite:") && type.IsAssignableFrom(typeof(Sprite)))
            {
                string[] parts = raw.Split(':');
                string[] size = parts[2].Split('x');
                return Sprite.Blank(parts[1], float.Parse(size[0], inv), float.Parse(size[1], inv));
            }
            throw Fail(resPath, line, "cannot read '" + raw + "' as " + type.Name);
        }

        internal static Vector3 ParseVector3(string raw)
        {
            string[] parts = raw.Split(',');
            CultureInfo inv = CultureInfo.InvariantCulture;
            return new Vector3(
                float.Parse(parts[0], NumberStyles.Float, inv),
                float.Parse(parts[1], NumberStyles.Float, inv),
                parts.Length == 3 ? float.Parse(parts[2], NumberStyles.Float, inv) : 0f);
        }

        private static Color ParseColor(string raw)
        {
            if (raw.StartsWith("#"))
            {
                string hex = raw.Substring(1);
                float Byte(int i) => int.Parse(hex.Substring(i, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture) / 255f;
                return new Color(Byte(0), Byte(2), Byte(4), hex.Length == 8 ? Byte(6) : 1f);
            }
            string[] parts = raw.Split(',');
            CultureInfo inv = CultureInfo.InvariantCulture;
            return new Color(
                float.Parse(parts[0], NumberStyles.Float, inv),
                float.Parse(parts[1], NumberStyles.Float, inv),
                float.Parse(parts[2], NumberStyles.Float, inv),
                parts.Length == 4 ? float.Parse(parts[3], NumberStyles.Float, inv) : 1f);
        }
    }
}
