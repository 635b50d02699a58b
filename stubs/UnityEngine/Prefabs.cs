// Unity engine stand-in: prefabs built from the game's plain-text table (Resources/prefabs.txt in the run folder)
// instead of Unity's asset files. Each line: "name = ClassA+ClassB; field=ClassC; list=3*ClassD; a.b=ClassE; tag=UI".
// Inspector fields that a prefab would have wired (public fields of GameObject or component types) get blank
// child objects named after the field, or the window's own component of that type ("list=2*ClassA,ClassB": one class
// for each element); "field=1,2" sets numbers
// (one to each element of a list of children) or enum values by name, "field=^1" points a field at the object
// one level up (^0 the object itself, ^ the prefab's root, ^/a/b the object at that path under the root), "field.active=false" makes a child start hidden,
// "field.position=x y z" places it under its parent (a list: one "x y z" for each element, separated by commas),
// "list.in=Row" puts item i of a list into a child Row{i} (rows that hold one item of several lists), and
// "+Name=Classes" adds a child that no field holds (a button with its own script, or NGUI's UIButtonMessage).
// Art with no line is a blank placeholder; "sprite.spriteName=x" names a UISprite's art (a badge that the show lists).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Prefabs
    {
        static Dictionary<string, string> table;
        static readonly Dictionary<string, GameObject> loaded = new Dictionary<string, GameObject>();

        /// <summary>The table's lines by name; read once from the run folder.</summary>
        public static Dictionary<string, string> Table
        {
            get
            {
                if (table == null)
                {
                    table = new Dictionary<string, string>();
                    string file = Path.Combine(Application.root, "Resources", "prefabs.txt");
                    if (File.Exists(file))
                        foreach (string raw in File.ReadAllLines(file))
                        {
                            string line = raw.Trim();
                            int eq = line.IndexOf('=');
                            if (line.Length == 0 || line.StartsWith("#") || eq < 0) continue;
                            table[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
                        }
                }
                return table;
            }
        }

        /// <summary>Resources.Load: a prefab (kept outside the scene), a text asset, or a blank texture.</summary>
        public static Object Load(string path, Type type)
        {
            if (typeof(Texture).IsAssignableFrom(type)) return new Texture2D(2, 2) { name = path };
            string text = Path.Combine(Application.root, "Resources", path + ".txt");
            if (type == typeof(TextAsset) || !Table.ContainsKey(path) && File.Exists(text))
                return File.Exists(text) ? new TextAsset(File.ReadAllText(text)) { name = path } : null;
            if (!loaded.TryGetValue(path, out GameObject prefab))
            {
                prefab = new GameObject(Path.GetFileName(path), true);
                // art with no line (a clothing layer, a background, a portrait) is a blank textured quad
                Fill(prefab, Table.TryGetValue(path, out string spec) ? spec : "UITexture");
                loaded[path] = prefab;
            }
            return prefab;
        }

        /// <summary>Makes a scene object from a line of the table (the host's scenes use the same form).</summary>
        public static GameObject Make(string name, string spec)
        {
            var go = new GameObject(name, true);
            Fill(go, spec);
            go.isPrefab = false;
            Engine.roots.Add(go);
            if (go.activeInHierarchy) go.ActiveChanged(true);
            return go;
        }

        static void Fill(GameObject go, string spec)
        {
            string[] parts = spec.Split(';');
            var fieldSpecs = new Dictionary<string, string>();
            foreach (string p in parts.Skip(1))
            {
                int eq = p.IndexOf('=');
                if (eq > 0) fieldSpecs[p.Substring(0, eq).Trim()] = p.Substring(eq + 1).Trim();
            }
            if (fieldSpecs.TryGetValue("tag", out string tag)) go.tag = tag;
            foreach (string cls in Classes(parts[0])) go.AddComponent(cls);
            Wire(go, fieldSpecs, "", 0, -1);
            // "+Name=Classes": a child not held by any field, such as a button with its own script
            foreach (var cs in fieldSpecs.Where(p => p.Key.StartsWith("+") && !p.Key.Contains('.')))
            {
                string[] path = cs.Key.Substring(1).Split('/');
                Transform parent = go.transform;
                for (int i = 0; i < path.Length - 1; i++) parent = parent.Find(path[i]) ?? parent;
                Child(parent.gameObject, path[path.Length - 1], typeof(GameObject), cs.Value + "+BoxCollider", fieldSpecs, cs.Key + ".", 1, -1);
            }
            // "field=^/a/b": a field of the root's scripts points at the object at that path under the root (once all are made)
            foreach (var r in fieldSpecs.Where(p => !p.Key.Contains('.') && p.Value.StartsWith("^/")))
                foreach (Component c in go.components)
                    c.GetType().GetField(r.Key)?.SetValue(c, go.transform.Find(r.Value.Substring(2)).gameObject);
            if (fieldSpecs.TryGetValue("active", out string active)) go.active = bool.Parse(active);
        }

        static IEnumerable<string> Classes(string list) { return list.Split('+').Select(c => c.Trim()).Where(c => c.Length > 0); }

        static bool IsGameScript(Type t) { return t.Assembly != typeof(Prefabs).Assembly; }

        /// <summary>Gives each inspector field of the object's game scripts a child object, as the prefab would have.</summary>
        static void Wire(GameObject go, Dictionary<string, string> specs, string prefix, int depth, int index)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour) || !IsGameScript(c.GetType()) && !(c is UIButtonMessage) && !(c is UISprite)) continue;
                foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    specs.TryGetValue(prefix + f.Name, out string spec);
                    if ((c is UIButtonMessage || c is UISprite) && spec == null) continue;
                    Type ft = f.FieldType;
                    Type elem = ft.IsArray ? ft.GetElementType() : ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) ? ft.GetGenericArguments()[0] : null;
                    if (spec != null && spec.StartsWith("^/")) continue;    // set by Fill, once the children are made
                    if (spec != null && spec.StartsWith("^"))
                    {
                        Transform t = go.transform;
                        if (spec == "^") t = t.root;
                        else for (int up = int.Parse(spec.Substring(1)); up > 0 && t.parent != null; up--) t = t.parent;
                        f.SetValue(c, ft == typeof(GameObject) ? (object)t.gameObject : t.gameObject.GetComponent(ft));
                    }
                    else if (spec != null && (Scalar(ft) || elem != null && Scalar(elem)))
                    {
                        string[] values = spec.Split(',');
                        if (elem == null) f.SetValue(c, Value(index >= 0 && values.Length > 1 ? values[index] : values[0], ft));
                        else
                        {
                            Array a = Array.CreateInstance(elem, values.Length);
                            for (int i = 0; i < values.Length; i++) a.SetValue(Value(values[i], elem), i);
                            if (ft.IsArray) f.SetValue(c, a);
                            else { IList l = (IList)Activator.CreateInstance(ft); foreach (object o in a) l.Add(o); f.SetValue(c, l); }
                        }
                    }
                    else if (elem != null && (elem == typeof(GameObject) || typeof(Component).IsAssignableFrom(elem)))
                    {
                        int count = 0;
                        string classes = "";
                        if (spec != null)
                        {
                            string[] nc = spec.Split('*');
                            count = int.Parse(nc[0]);
                            if (nc.Length > 1) classes = nc[1];
                        }
                        var items = new List<object>();
                        specs.TryGetValue(prefix + f.Name + ".in", out string row);
                        for (int i = 0; i < count; i++)
                            items.Add(Child(row == null ? go : Row(go, row + i), f.Name + i, elem, classes.Contains(',') ? classes.Split(',')[i] : classes, specs, prefix + f.Name + ".", depth, i));
                        if (ft.IsArray)
                        {
                            Array a = Array.CreateInstance(elem, count);
                            for (int i = 0; i < count; i++) a.SetValue(items[i], i);
                            f.SetValue(c, a);
                        }
                        else
                        {
                            IList l = (IList)f.GetValue(c) ?? (IList)Activator.CreateInstance(ft);
                            foreach (object o in items) l.Add(o);
                            f.SetValue(c, l);
                        }
                    }
                    else if (typeof(Component).IsAssignableFrom(ft) && IsGameScript(ft) && f.GetValue(c) == null && spec == null && Ancestor(go, ft) != null)
                        f.SetValue(c, Ancestor(go, ft));
                    else if ((ft == typeof(GameObject) || typeof(Component).IsAssignableFrom(ft)) && f.GetValue(c) == null && (depth < 3 || spec != null))
                        f.SetValue(c, Child(go, f.Name, ft, spec ?? "", specs, prefix + f.Name + ".", depth, -1));
                }
            }
        }

        static bool Scalar(Type t) { return t.IsPrimitive || t.IsEnum || t == typeof(string); }
        static object Value(string v, Type t) { return t.IsEnum ? Enum.Parse(t, v.Trim()) : Convert.ChangeType(v.Trim(), t); }

        /// <summary>The child of that name that holds the i-th items of lists ("list.in=Row": item i sits in child Row{i}, made once).</summary>
        static GameObject Row(GameObject go, string name)
        {
            Transform t = go.transform.Find(name);
            if (t != null) return t.gameObject;
            var row = new GameObject(name);
            row.transform.SetParent(go.transform, false);
            return row;
        }

        /// <summary>The window's own script of that type, when the field points back at it.</summary>
        static Component Ancestor(GameObject go, Type t)
        {
            for (Transform tr = go.transform; tr != null; tr = tr.parent) { Component c = tr.gameObject.GetComponent(t); if (c != null) return c; }
            return null;
        }

        static object Child(GameObject parent, string name, Type type, string classes, Dictionary<string, string> specs, string prefix, int depth, int index)
        {
            var child = new GameObject(name);
            child.transform.SetParent(parent.transform, false);
            Component typed = type == typeof(GameObject) || type == typeof(Transform) ? null : child.GetComponent(type) ?? child.AddComponent(type);
            foreach (string cls in Classes(classes)) if (child.GetComponent(cls) == null) child.AddComponent(cls);
            if (typed is UIButton || child.GetComponent<UIButton>() != null) child.AddComponent<BoxCollider>();
            Wire(child, specs, prefix, depth + 1, index);
            if (specs.TryGetValue(prefix + "active", out string active)) child.active = bool.Parse(active);
            if (specs.TryGetValue(prefix + "position", out string pos))
            {
                float[] v = pos.Split(',')[Math.Max(index, 0)].Trim().Split(' ').Select(n => float.Parse(n, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
                child.transform.localPosition = new Vector3(v[0], v[1], v[2]);
            }
            if (type == typeof(GameObject)) return child;
            if (type == typeof(Transform)) return child.transform;
            return typed;
        }

        /// <summary>Forgets the table and the prefabs (a new run).</summary>
        public static void Reset() { table = null; loaded.Clear(); }
    }
}
