// Stand-in for the Unity engine: Resources, reading the layouts that stand for prefabs and the
// text files beside the binaries, with blank placeholders for missing art.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        private static readonly Dictionary<string, Object> art = new Dictionary<string, Object>();

        /// <summary>
        /// The folder that holds Resources; by default the one beside the binaries.
        /// </summary>
        internal static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

        /// <summary>
        /// A prefab (its layout) for GameObject and component types, the file's text for TextAsset,
        /// a blank placeholder for art; null when a layout or text file is missing.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            Type type = typeof(T);
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                GameObject prefab = LoadPrefab(path);
                if (prefab == null)
                {
                    return null;
                }
                return type == typeof(GameObject) ? prefab as T : prefab.GetComponent<T>();
            }
            if (type == typeof(TextAsset))
            {
                // Text is read only from a file named path plus ".txt", while Unity's TextAsset
                // also loads other text extensions such as .json, .xml, .csv and .bytes.
                string file = FilePath(path);
                if (!File.Exists(file))
                {
                    return null;
                }
                TextAsset asset = new TextAsset { data = File.ReadAllBytes(file) };
                asset.name = Path.GetFileName(path);
                return asset as T;
            }
            // Missing art never gives null here: any other type gets one blank object per path,
            // cached for later loads. Unity returns null when no asset lies at the path.
            if (!art.TryGetValue(path, out Object placeholder))
            {
                placeholder = type == typeof(Texture2D) ? new Texture2D(0, 0, TextureFormat.ARGB32, false) : (Object)Activator.CreateInstance(type, true);
                placeholder.name = Path.GetFileName(path);
                art[path] = placeholder;
            }
            return placeholder as T;
        }

        /// <summary>
        /// Loads at once; the request is done when it is returned.
        /// </summary>
        public static ResourceRequest LoadAsync<T>(string path) where T : Object
        {
            ResourceRequest request = new ResourceRequest(Load<T>(path));
            request.progress = 1f;
            request.isDone = true;
            return request;
        }

        /// <summary>
        /// Forgets the placeholders made for missing art; prefabs stay, as the game holds them.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            // After this, a later Load of the same path makes a new placeholder, so it is a
            // different object from one taken before.
            art.Clear();
            AsyncOperation operation = new AsyncOperation();
            operation.progress = 1f;
            operation.isDone = true;
            return operation;
        }

        internal static string FilePath(string path)
        {
            return Path.Combine(Root, path + ".txt");
        }

        private static GameObject LoadPrefab(string path)
        {
            if (!prefabs.TryGetValue(path, out GameObject prefab))
            {
                string file = FilePath(path);
                prefab = File.Exists(file) ? new Layout(Path.GetFileName(path), File.ReadAllText(file)).Build() : null;
                prefabs[path] = prefab;
            }
            return prefab;
        }
    }

    public class ResourceRequest : AsyncOperation
    {
        private readonly Object loaded;

        internal ResourceRequest(Object loaded)
        {
            this.loaded = loaded;
        }

        public Object asset
        {
            get { return loaded; }
        }
    }

    /// <summary>
    /// A prefab in its plainest form: one line a node, its path from the root ("." is the root, a
    /// leading "-" starts it inactive), then the components to add, each followed by the fields
    /// the editor would have set (Field=value; a node path for a reference, else a literal).
    /// </summary>
    internal sealed class Layout
    {
        private static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        private readonly string rootName;
        private readonly string[] lines;

        internal Layout(string rootName, string text)
        {
            this.rootName = rootName;
            lines = text.Replace("\r", "").Split('\n');
        }

        /// <summary>
        /// Builds the tree as a template: no message runs on it until Instantiate brings a copy to life.
        /// </summary>
        internal GameObject Build()
        {
            GameObject root = new GameObject(rootName, true, true);
            root.layout = this;
            List<Action> assignments = new List<Action>();
            foreach (string raw in lines)
            {
                List<string> tokens = Tokenize(raw.Trim());
                if (tokens.Count == 0 || tokens[0].StartsWith("#"))
                {
                    continue;
                }
                int next = 1;
                string path = tokens[0];
                while (next < tokens.Count && !tokens[next].Contains("=") && ResolveType(tokens[next]) == null)
                {
                    path += " " + tokens[next++];
                }
                bool inactive = path.StartsWith("-");
                GameObject node = Node(root, inactive ? path.Substring(1) : path);
                if (inactive)
                {
                    node.active = false;
                }
                Component current = null;
                for (; next < tokens.Count; next++)
                {
                    string token = tokens[next];
                    int equals = token.IndexOf('=');
                    if (equals < 0)
                    {
                        current = AddComponent(node, token);
                        continue;
                    }
                    Component target = current;
                    string field = token.Substring(0, equals);
                    string value = token.Substring(equals + 1);
                    assignments.Add(() => Assign(root, target, field, value));
                }
            }
            foreach (Action assign in assignments)
            {
                assign();
            }
            return root;
        }

        private static GameObject Node(GameObject root, string path)
        {
            Transform current = root.transform;
            if (path == ".")
            {
                return root;
            }
            foreach (string segment in path.Split('/'))
            {
                Transform child = current.Find(segment);
                if (child == null)
                {
                    child = new GameObject(segment, true, true).transform;
                    child.SetParent(current);
                }
                current = child;
            }
            return current.gameObject;
        }

        private static Component AddComponent(GameObject node, string typeName)
        {
            Type type = ResolveType(typeName) ?? throw new InvalidDataException("Unknown component in layout: " + typeName);
            if (typeof(Transform).IsAssignableFrom(type))
            {
                return node.transform;
            }
            Component component = (Component)Activator.CreateInstance(type, true);
            node.Attach(component);
            return component;
        }

        private static Type ResolveType(string name)
        {
            if (!types.TryGetValue(name, out Type type))
            {
                foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    foreach (Type candidate in SafeTypes(assembly))
                    {
                        if (candidate.Name == name && typeof(Component).IsAssignableFrom(candidate) && !candidate.IsAbstract)
                        {
                            type = candidate;
                        }
                    }
                }
                types[name] = type;
            }
            return type;
        }

        private static Type[] SafeTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return Array.FindAll(e.Types, t => t != null);
            }
        }

        private static void Assign(GameObject root, Component target, string field, string value)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo info = t.GetField(field, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (info != null)
                {
                    info.SetValue(target, Convert(root, info.FieldType, value));
                    return;
                }
                PropertyInfo property = t.GetProperty(field, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (property != null && property.CanWrite)
                {
                    property.SetValue(target, Convert(root, property.PropertyType, value));
                    return;
                }
            }
            throw new InvalidDataException("No field " + field + " on " + target.GetType().Name);
        }

        private static object Convert(GameObject root, Type type, string value)
        {
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                GameObject node = value == "." ? root : root.transform.Find(value)?.gameObject;
                if (node == null)
                {
                    throw new InvalidDataException("No node " + value + " in " + root.name);
                }
                if (type == typeof(GameObject))
                {
                    return node;
                }
                return node.components.Find(type.IsInstanceOfType);
            }
            if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
            {
                Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
                foreach (string item in value.Length == 0 ? new string[0] : value.Split(','))
                {
                    list.Add(Convert(root, element, item));
                }
                if (!type.IsArray)
                {
                    return list;
                }
                Array array = Array.CreateInstance(element, list.Count);
                list.CopyTo(array, 0);
                return array;
            }
            if (type.IsEnum)
            {
                return Enum.Parse(type, value);
            }
            if (type == typeof(Vector2) || type == typeof(Vector3))
            {
                float[] v = Array.ConvertAll(value.Split(','), s => float.Parse(s, CultureInfo.InvariantCulture));
                Vector3 vector = new Vector3(v[0], v[1], v.Length > 2 ? v[2] : 0);
                return type == typeof(Vector2) ? (object)(Vector2)vector : vector;
            }
            return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Splits on spaces; double quotes keep a value with spaces together.
        /// </summary>
        private static List<string> Tokenize(string line)
        {
            List<string> tokens = new List<string>();
            StringBuilder token = new StringBuilder();
            bool quoted = false;
            foreach (char c in line)
            {
                if (c == '"')
                {
                    quoted = !quoted;
                }
                else if (c == ' ' && !quoted)
                {
                    if (token.Length > 0)
                    {
                        tokens.Add(token.ToString());
                        token.Clear();
                    }
                }
                else
                {
                    token.Append(c);
                }
            }
            if (token.Length > 0)
            {
                tokens.Add(token.ToString());
            }
            return tokens;
        }
    }
}
