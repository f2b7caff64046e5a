// Stand-in for the Unity engine's assets (Material, Texture, Texture2D, TextAsset, AudioClip, AnimationClip),
// Resources.Load and WWW, written for this project so the game runs headless. It is not the engine itself:
// text tables are read from the Resources folder beside the program; every other asset is a blank placeholder;
// WWW never touches the network.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class Texture : Object
    {
        internal int m_width = 64, m_height = 64;
        public virtual int width { get { return m_width; } set { m_width = value; } }
        public virtual int height { get { return m_height; } set { m_height = value; } }
    }
    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
    public class Texture2D : Texture
    {
        public Texture2D() { }
        public Texture2D(int width, int height) { m_width = width; m_height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) { m_width = width; m_height = height; }
        /// <summary>
        /// LoadImage only checks that data is non-empty and leaves width and height as they were,
        /// unlike Unity, which decodes PNG or JPG data into the texture and resizes it to the
        /// image.
        /// </summary>
        public bool LoadImage(byte[] data) { return data != null && data.Length > 0; }
        public void Apply() { }
    }

    public class Material : Object
    {
        public Texture mainTexture;
        public Color color = Color.white;
        public Material() { }
        public Material(Material source) { if (source != null) { mainTexture = source.mainTexture; color = source.color; name = source.name; } }
    }

    public class TextAsset : Object
    {
        internal string m_text = "";
        internal byte[] m_bytes = new byte[0];
        public string text { get { return m_text; } }
        public byte[] bytes { get { return m_bytes; } }
        public TextAsset() { }
        internal TextAsset(string name, byte[] data)
        {
            this.name = name;
            m_bytes = data;
            using (StreamReader r = new StreamReader(new MemoryStream(data), new UTF8Encoding(false), true)) m_text = r.ReadToEnd();
        }
        public override string ToString() { return m_text; }
    }

    public class AudioClip : Object
    {
        public float length;
    }

    /// <summary>A clip is blank, but the host may give it a length and events (as the clip asset would carry).</summary>
    public class AnimationClip : Object
    {
        public float length;
        public WrapMode wrapMode;
        public float frameRate = 30f;
        internal List<AnimationEvent> m_events = new List<AnimationEvent>();
        public void AddEvent(AnimationEvent evt) { if (evt != null) { m_events.Add(evt); m_events.Sort((a, b) => a.time.CompareTo(b.time)); } }
        public AnimationEvent[] events { get { return m_events.ToArray(); } set { m_events = new List<AnimationEvent>(value ?? new AnimationEvent[0]); m_events.Sort((a, b) => a.time.CompareTo(b.time)); } }
    }

    /// <summary>A clip event: when the playing clip reaches time, functionName is sent to the Animation's object.</summary>
    public sealed class AnimationEvent
    {
        public string functionName = "";
        public float time;
        public int intParameter;
        public float floatParameter;
        public string stringParameter = "";
        public Object objectReferenceParameter;
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> s_cache = new Dictionary<string, Object>();
        static readonly string[] s_textExtensions = { ".txt", ".csv", ".bytes", ".xml", ".json", ".html", ".htm", ".yaml" };

        /// <summary>A registered prefab (EngineHost.Prefabs), else a text table, else a blank prefab placeholder.</summary>
        public static Object Load(string path)
        {
            if (path == null) return null;
            GameObject prefab;
            if (EngineHost.Prefabs.TryGetValue(path, out prefab) && prefab) return prefab;
            TextAsset t = LoadText(path);
            if (t != null) return t;
            // A path with no registered prefab and no text file gives a cached blank GameObject in
            // this stub, unlike Unity, which returns null when no asset is found.
            return Placeholder(path, typeof(GameObject));
        }

        public static Object Load(string path, Type type)
        {
            if (path == null || type == null) return null;
            if (type == typeof(TextAsset)) return LoadText(path);
            if (type == typeof(Object) || type == typeof(GameObject)) return Load(path);
            GameObject prefab;
            if (typeof(Component).IsAssignableFrom(type))
            {
                GameObject g = Load(path) as GameObject;
                return g == null ? null : g.GetComponent(type);
            }
            if (EngineHost.Prefabs.TryGetValue(path, out prefab) && prefab && type.IsInstanceOfType(prefab)) return prefab;
            return Placeholder(path, type);
        }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static void UnloadUnusedAssets() { }

        static string Leaf(string path) { int i = path.LastIndexOf('/'); return i < 0 ? path : path.Substring(i + 1); }

        static Object Placeholder(string path, Type type)
        {
            string key = type.FullName + "|" + path;
            Object o;
            if (s_cache.TryGetValue(key, out o) && o) return o;
            if (type == typeof(GameObject))
            {
                GameObject g = new GameObject(Leaf(path), false);
                Engine.MakeAsset(g);
                o = g;
            }
            else if (!type.IsAbstract && typeof(Object).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
            {
                o = (Object)Activator.CreateInstance(type);
                o.name = Leaf(path);
            }
            else return null;
            s_cache[key] = o;
            return o;
        }

        /// <summary>Resources/&lt;path&gt;.&lt;txt|csv|bytes|...&gt; under EngineHost.ResourcesFolder; null when there is none.</summary>
        static TextAsset LoadText(string path)
        {
            string key = "text|" + path;
            Object o;
            if (s_cache.TryGetValue(key, out o)) return (TextAsset)o;
            string baseDir = EngineHost.ResourcesFolder;
            TextAsset t = null;
            foreach (string ext in s_textExtensions)
            {
                string f = Path.Combine(baseDir, path.Replace('/', Path.DirectorySeparatorChar) + ext);
                if (File.Exists(f)) { t = new TextAsset(Leaf(path), File.ReadAllBytes(f)); break; }
            }
            if (t != null) s_cache[key] = t;
            return t;
        }

        internal static void Clear() { s_cache.Clear(); }
    }

    public sealed class WWWForm
    {
        /// <summary>
        /// Fields are dropped in this stub, unlike Unity, where they make up the form data sent
        /// with the request.
        /// </summary>
        public void AddField(string fieldName, string value) { }
        public void AddField(string fieldName, int i) { }
    }

    /// <summary>No network: finished at once with a blank texture and empty text.</summary>
    public sealed class WWW : IDisposable
    {
        public readonly string url;
        Texture2D m_texture;
        public WWW(string url) { this.url = url; EngineHost.RequestedURLs.Add(url); }
        public WWW(string url, WWWForm form) : this(url) { }
        public WWW(string url, byte[] postData) : this(url) { }
        /// <summary>
        /// The request counts as finished at once, with no error, empty text and no bytes, unlike
        /// Unity's WWW, which downloads from the URL.
        /// </summary>
        public bool isDone { get { return true; } }
        public float progress { get { return 1f; } }
        public string error { get { return null; } }
        public string text { get { return ""; } }
        public byte[] bytes { get { return new byte[0]; } }
        public Texture2D texture { get { if (m_texture == null) { m_texture = new Texture2D(64, 64); m_texture.name = url; } return m_texture; } }
        /// <summary>
        /// Leaves tex unchanged in this stub, unlike Unity, which replaces its contents with the
        /// downloaded image.
        /// </summary>
        public void LoadImageIntoTexture(Texture2D tex) { }
        public void Dispose() { }
    }
}
