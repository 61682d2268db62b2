/*
 * Stand-in for the Unity engine's resources and assets. Window layouts (Unity's prefabs) are read
 * from plain text files under Resources/ next to the program, one line a node:
 *     [!]path/of/node: Component Component member=value member="text with spaces"
 * '!' starts the node inactive; a member=value pair sets that member of the component named just
 * before it (naming the node's RectTransform picks the node's own transform; a member holding a
 * component takes a path relative to the node; a Vector2 is written x,y). Parents missing
 * from the file are made as plain nodes. Sprites, audio clips, materials and textures are blank
 * placeholders named after the path they were asked for.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        static Dictionary<string, Type> componentTypes;

        public static T Load<T>(string path) where T : Object
        {
            var key = typeof(T).Name + ":" + path;
            if (!loaded.TryGetValue(key, out var asset))
            {
                if (typeof(T) == typeof(GameObject))
                {
                    var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
                    asset = File.Exists(file) ? ReadLayout(Path.GetFileName(path), File.ReadAllLines(file)) : null;
                }
                else
                {
                    asset = Activator.CreateInstance<T>();
                    asset.name = path;
                }
                loaded[key] = asset;
            }
            return asset as T;
        }

        static GameObject ReadLayout(string name, string[] lines)
        {
            var root = new GameObject(name, new RectTransform()) { isPrefab = true };
            var links = new List<Action>();
            foreach (var line in lines.Where(l => l.Trim().Length > 0))
            {
                var colon = line.IndexOf(':');
                var path = line.Substring(0, colon).Trim();
                var node = Node(root.transform, path.TrimStart('!'));
                node.gameObject.SetActive(!path.StartsWith("!"));
                Component component = null;
                foreach (Match token in Regex.Matches(line.Substring(colon + 1), "(\\w+)=(?:\"([^\"]*)\"|(\\S+))|(\\S+)"))
                {
                    if (token.Groups[4].Success)
                    {
                        var componentType = ComponentType(token.Value);
                        component = componentType.IsInstanceOfType(node) ? node : node.gameObject.Add((Component)Activator.CreateInstance(componentType));
                        continue;
                    }
                    var target = component;
                    var member = (MemberInfo)target.GetType().GetProperty(token.Groups[1].Value)
                                 ?? target.GetType().GetField(token.Groups[1].Value, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    var text = token.Groups[2].Success ? token.Groups[2].Value : token.Groups[3].Value;
                    var type = member is PropertyInfo p ? p.PropertyType : ((FieldInfo)member).FieldType;
                    if (typeof(Component).IsAssignableFrom(type))
                    {
                        links.Add(() => Set(member, target, Bind(node.Find(text), type)));
                    }
                    else if (type == typeof(Vector2))
                    {
                        var xy = text.Split(',').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
                        Set(member, target, new Vector2(xy[0], xy[1]));
                    }
                    else
                    {
                        Set(member, target, Convert.ChangeType(text, type, CultureInfo.InvariantCulture));
                    }
                }
            }
            links.ForEach(link => link());
            return root;
        }

        static Transform Node(Transform root, string path)
        {
            var node = root.Find(path);
            if (node == null)
            {
                var slash = path.LastIndexOf('/');
                var parent = slash < 0 ? root : Node(root, path.Substring(0, slash));
                node = new GameObject(path.Substring(slash + 1), new RectTransform()).transform;
                node.SetParent(parent);
            }
            return node;
        }

        /// <summary>
        /// The node itself for a GameObject or Transform, else its component of that type.
        /// </summary>
        internal static object Bind(Transform node, Type type)
        {
            if (node == null)
            {
                return null;
            }
            if (type == typeof(GameObject))
            {
                return node.gameObject;
            }
            if (type.IsInstanceOfType(node))
            {
                return node;
            }
            return node.gameObject.components.FirstOrDefault(type.IsInstanceOfType);
        }

        static void Set(MemberInfo member, object target, object value)
        {
            if (member is PropertyInfo property)
            {
                property.SetValue(target, value);
            }
            else
            {
                ((FieldInfo)member).SetValue(target, value);
            }
        }

        /// <summary>
        /// A component class by its short name, from the assemblies loaded beside the engine.
        /// </summary>
        static Type ComponentType(string name)
        {
            var context = AssemblyLoadContext.GetLoadContext(typeof(Resources).Assembly);
            var types = context.Assemblies.SelectMany(a => a.GetTypes()).Where(t => typeof(Component).IsAssignableFrom(t));
            if (componentTypes == null || !componentTypes.ContainsKey(name))
            {
                componentTypes = types.GroupBy(t => t.Name).ToDictionary(g => g.Key, g => g.First());
            }
            return componentTypes[name];
        }
    }

    public class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { name = texture.name };
        }
    }

    public class Texture2D : Object
    {
        public int width, height;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Material : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class ParticleSystem : Component
    {
        public float duration;

        public void Clear()
        {
        }
    }

    public class TrailRenderer : Component
    {
        public void Clear()
        {
        }
    }

    public class Canvas : Behaviour
    {
        public bool overrideSorting { get; set; }
        public int sortingOrder { get; set; }
    }

    /// <summary>
    /// An orthographic camera looking at the world's origin from the screen's centre, one unit a pixel.
    /// </summary>
    public class Camera : Behaviour
    {
        public static Camera main { get; } = new GameObject("Main Camera").AddComponent<Camera>();

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return new Vector3(position.x + Screen.width / 2f, position.y + Screen.height / 2f, position.z);
        }
    }

    /// <summary>
    /// Downloads a url; yielding it waits until it is done. The texture is a blank placeholder.
    /// </summary>
    public class WWW : IEnumerator
    {
        readonly System.Threading.Tasks.Task<byte[]> download;

        public WWW(string url)
        {
            download = new System.Net.Http.HttpClient().GetByteArrayAsync(url);
            texture = new Texture2D(0, 0) { name = url };
        }

        public string error => download.IsFaulted ? download.Exception.GetBaseException().Message : null;
        public Texture2D texture { get; }
        public object Current => null;
        public bool MoveNext() => !download.IsCompleted;

        public void Reset()
        {
        }
    }
}
