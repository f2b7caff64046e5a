// Stand-in for the Unity engine's static services (Time, Input, Screen, Application, PlayerPrefs, Debug, GUI,
// Handheld, SystemInfo, LayerMask, Android Java bridge) and small enums/attributes, written for this project so
// the game runs headless. It is not the engine itself.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        Menu = 319,
        Mouse0 = 323, Mouse1 = 324, Mouse2 = 325,
    }

    // ---- attributes ----
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute { public RequireComponent(Type t) { } public RequireComponent(Type a, Type b) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Method)] public sealed class ContextMenu : Attribute { public ContextMenu(string name) { } }

    // ---- Time ----
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float smoothDeltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static float realtimeSinceStartup { get; internal set; }
        public static float timeSinceLevelLoad { get { return time - s_levelStart; } }
        public static int frameCount { get; internal set; }
        internal static float s_levelStart;

        internal static void Advance(float dt)
        {
            if (dt < 0f) dt = 0f;
            deltaTime = dt * timeScale;
            time += deltaTime;
            realtimeSinceStartup += dt;
            smoothDeltaTime = frameCount == 0 ? deltaTime : smoothDeltaTime + (deltaTime - smoothDeltaTime) * 0.2f;
            frameCount++;
        }
        internal static void Reset()
        {
            time = 0f; deltaTime = 0f; smoothDeltaTime = 0f; realtimeSinceStartup = 0f; frameCount = 0; timeScale = 1f; fixedDeltaTime = 0.02f; s_levelStart = 0f;
        }
    }

    // ---- Input ----
    public struct Touch
    {
        int m_fingerId; Vector2 m_position, m_delta; TouchPhase m_phase; float m_deltaTime; int m_tapCount;
        /// <summary>For the host: one finger's state for a frame.</summary>
        public Touch(int fingerId, Vector2 position, Vector2 deltaPosition, TouchPhase phase)
        {
            m_fingerId = fingerId; m_position = position; m_delta = deltaPosition; m_phase = phase; m_deltaTime = Time.deltaTime; m_tapCount = 1;
        }
        public int fingerId { get { return m_fingerId; } }
        public Vector2 position { get { return m_position; } }
        public Vector2 deltaPosition { get { return m_delta; } }
        public TouchPhase phase { get { return m_phase; } }
        public float deltaTime { get { return m_deltaTime; } }
        /// <summary>
        /// Always 1 in this stub, whereas the engine counts quick successive taps of the same
        /// finger.
        /// </summary>
        public int tapCount { get { return m_tapCount; } }
    }

    /// <summary>Input as the host sets it. Host setters: SetKeyDown, SetKeyUp, PressKey, SetMouse, SetMousePosition,
    /// SetTouches, SetAcceleration. "Down"/"Up" states and touches last one frame (cleared at the end of EngineHost.Step).</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> s_held = new HashSet<KeyCode>(), s_down = new HashSet<KeyCode>(), s_up = new HashSet<KeyCode>(), s_release = new HashSet<KeyCode>();
        static readonly bool[] s_mHeld = new bool[3], s_mDown = new bool[3], s_mUp = new bool[3];
        static Vector3 s_mouse;
        static Touch[] s_touches = new Touch[0];
        static Vector3 s_accel = new Vector3(0f, 0f, -1f);

        public static bool GetKey(KeyCode key) { return s_held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return s_down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return s_up.Contains(key); }
        public static bool anyKey { get { return s_held.Count > 0 || s_mHeld[0] || s_mHeld[1] || s_mHeld[2]; } }
        public static bool anyKeyDown { get { return s_down.Count > 0 || s_mDown[0] || s_mDown[1] || s_mDown[2]; } }
        public static bool GetMouseButton(int button) { return button >= 0 && button < 3 && s_mHeld[button]; }
        public static bool GetMouseButtonDown(int button) { return button >= 0 && button < 3 && s_mDown[button]; }
        public static bool GetMouseButtonUp(int button) { return button >= 0 && button < 3 && s_mUp[button]; }
        public static Vector3 mousePosition { get { return s_mouse; } }
        public static int touchCount { get { return s_touches.Length; } }
        public static Touch GetTouch(int index) { return s_touches[index]; }
        public static Touch[] touches { get { return (Touch[])s_touches.Clone(); } }
        public static bool multiTouchEnabled { get; set; }
        public static Vector3 acceleration { get { return s_accel; } }

        // ---- host ----
        /// <summary>The key goes down this frame and stays held until SetKeyUp.</summary>
        public static void SetKeyDown(KeyCode key) { if (s_held.Add(key)) s_down.Add(key); s_release.Remove(key); }
        /// <summary>The key is released this frame.</summary>
        public static void SetKeyUp(KeyCode key) { if (s_held.Remove(key)) s_up.Add(key); }
        /// <summary>A tap: down (and held) this frame, released at its end (GetKeyUp true the next frame).</summary>
        public static void PressKey(KeyCode key) { SetKeyDown(key); s_release.Add(key); }
        /// <summary>Mouse button 0..2 pressed or released (Down/Up flags when the state changes) at a screen position.</summary>
        public static void SetMouse(int button, bool down, Vector3 position)
        {
            s_mouse = position;
            if (button < 0 || button > 2) return;
            if (down && !s_mHeld[button]) { s_mHeld[button] = true; s_mDown[button] = true; }
            else if (!down && s_mHeld[button]) { s_mHeld[button] = false; s_mUp[button] = true; }
        }
        public static void SetMousePosition(Vector3 position) { s_mouse = position; }
        /// <summary>The touches of the next frame only.</summary>
        public static void SetTouches(params Touch[] touches) { s_touches = touches == null ? new Touch[0] : (Touch[])touches.Clone(); }
        public static void SetAcceleration(Vector3 a) { s_accel = a; }

        internal static void EndFrame()
        {
            s_down.Clear(); s_up.Clear();
            foreach (KeyCode k in s_release) if (s_held.Remove(k)) s_up.Add(k);
            s_release.Clear();
            for (int i = 0; i < 3; i++) { s_mDown[i] = false; s_mUp[i] = false; }
            s_touches = new Touch[0];
        }
        internal static void Clear()
        {
            s_held.Clear(); s_down.Clear(); s_up.Clear(); s_release.Clear();
            for (int i = 0; i < 3; i++) { s_mHeld[i] = false; s_mDown[i] = false; s_mUp[i] = false; }
            s_touches = new Touch[0]; s_mouse = Vector3.zero; s_accel = new Vector3(0f, 0f, -1f);
        }
    }

    // ---- Screen ----
    public static class Screen
    {
        public static int width { get { return EngineHost.ScreenWidth; } }
        public static int height { get { return EngineHost.ScreenHeight; } }
        /// <summary>
        /// A fixed 160 in this stub, whereas the engine reports the display's own density.
        /// </summary>
        public static float dpi { get { return 160f; } }
        public static int sleepTimeout { get; set; }
    }

    // ---- Application ----
    public static class Application
    {
        internal static string s_loadedLevelName = "";
        public static string loadedLevelName { get { return s_loadedLevelName; } }
        /// <summary>Loads at the end of the current frame (or of the next EngineHost.Step when called between frames).</summary>
        public static void LoadLevel(string name) { Engine.s_pendingLevel = name; }
        /// <summary>
        /// This stub only records the URL in EngineHost.OpenedURLs; the engine opens it in the
        /// device's browser or handler.
        /// </summary>
        public static void OpenURL(string url) { EngineHost.OpenedURLs.Add(url); }
        /// <summary>
        /// Only a flag for the host to read: unlike the engine's player, nothing stops here and the
        /// current frame carries on.
        /// </summary>
        public static void Quit() { EngineHost.QuitRequested = true; }
        public static string persistentDataPath { get { return EngineHost.DataFolder; } }
        public static RuntimePlatform platform { get { return EngineHost.Platform; } }
        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static int targetFrameRate { get; set; }
        public static bool runInBackground { get; set; }
    }

    // ---- PlayerPrefs ----
    /// <summary>Kept in EngineHost.DataFolder/playerprefs.txt, one "type TAB key TAB value" line per key (escaped);
    /// written after every change (at the end of the frame when changed inside one).</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> s_values = new Dictionary<string, object>();
        static bool s_dirty;
        internal static string s_file;

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { object v; return key != null && s_values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { object v; return key != null && s_values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { object v; return key != null && s_values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }
        public static bool HasKey(string key) { return key != null && s_values.ContainsKey(key); }
        public static void DeleteKey(string key) { if (key != null && s_values.Remove(key)) Changed(); }
        public static void DeleteAll() { s_values.Clear(); Changed(); }
        public static void Save() { s_dirty = true; Flush(); }

        static void Set(string key, object value)
        {
            if (key == null) return;
            s_values[key] = value;
            Changed();
        }
        static void Changed() { s_dirty = true; if (!Engine.s_inStep) Flush(); }

        internal static void Flush()
        {
            if (!s_dirty || s_file == null) return;
            s_dirty = false;
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> kv in s_values)
            {
                string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                string val = kv.Value is float ? ((float)kv.Value).ToString("R", System.Globalization.CultureInfo.InvariantCulture)
                           : Convert.ToString(kv.Value, System.Globalization.CultureInfo.InvariantCulture);
                sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(val)).Append('\n');
            }
            string tmp = s_file + ".tmp";
            File.WriteAllText(tmp, sb.ToString(), new UTF8Encoding(false));
            File.Move(tmp, s_file, true);
        }

        internal static void Load(string file)
        {
            s_values.Clear();
            s_dirty = false;
            s_file = file;
            if (file == null || !File.Exists(file)) return;
            foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
            {
                string[] p = line.Split('\t');
                if (p.Length != 3) continue;
                string key = Unescape(p[1]), val = Unescape(p[2]);
                System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.InvariantCulture;
                int i; float f;
                if (p[0] == "i" && int.TryParse(val, System.Globalization.NumberStyles.Integer, ci, out i)) s_values[key] = i;
                else if (p[0] == "f" && float.TryParse(val, System.Globalization.NumberStyles.Float, ci, out f)) s_values[key] = f;
                else if (p[0] == "s") s_values[key] = val;
            }
        }

        static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }
        static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder(s.Length);
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c != '\\' || i + 1 >= s.Length) { sb.Append(c); continue; }
                char n = s[++i];
                sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
            }
            return sb.ToString();
        }
    }

    // ---- Debug ----
    public static class Debug
    {
        public static void Log(object message) { EngineHost.Write(EngineHost.LogKind.Log, message); }
        /// <summary>
        /// The context object is ignored in this stub; the engine uses it to link the message to
        /// that object in the editor.
        /// </summary>
        public static void Log(object message, Object context) { EngineHost.Write(EngineHost.LogKind.Log, message); }
        public static void LogWarning(object message) { EngineHost.Write(EngineHost.LogKind.Warning, message); }
        public static void LogWarning(object message, Object context) { EngineHost.Write(EngineHost.LogKind.Warning, message); }
        public static void LogError(object message) { EngineHost.Write(EngineHost.LogKind.Error, message); }
        public static void LogError(object message, Object context) { EngineHost.Write(EngineHost.LogKind.Error, message); }
        public static void LogException(Exception e) { EngineHost.Write(EngineHost.LogKind.Error, e); }
        /// <summary>
        /// Both DrawLine overloads do nothing in this stub, whereas the engine draws the line in
        /// the editor's scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        /// <summary>
        /// Does nothing in this stub; the engine pauses the editor here.
        /// </summary>
        public static void Break() { }
        /// <summary>
        /// Always true in this stub, whereas the engine's player gives true only in a development
        /// build.
        /// </summary>
        public static bool isDebugBuild { get { return true; } }
    }

    // ---- GUI (headless: nothing drawn, no button is ever pressed) ----
    public static class GUI
    {
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
        public static Color color { get; set; } = Color.white;
        public static bool Button(Rect position, string text) { return false; }
        public static bool Button(Rect position, Texture image) { return false; }
        public static void Label(Rect position, string text) { }
        public static void Label(Rect position, Texture image) { }
        public static void Box(Rect position, string text) { }
        public static void DrawTexture(Rect position, Texture image) { }
    }

    public static class Handheld
    {
        /// <summary>
        /// This stub only counts calls in EngineHost.Vibrations; the engine makes the device
        /// vibrate.
        /// </summary>
        public static void Vibrate() { EngineHost.Vibrations++; }
    }

    public static class SystemInfo
    {
        static string s_id;
        /// <summary>A fixed id derived from the machine and user names.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (s_id == null)
                {
                    byte[] h = System.Security.Cryptography.SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
                    s_id = Convert.ToHexString(h).ToLowerInvariant();
                }
                return s_id;
            }
        }
        /// <summary>
        /// A fixed text in this stub, whereas the engine reports the device's model name.
        /// </summary>
        public static string deviceModel { get { return "Headless"; } }
        public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
    }

    public struct LayerMask
    {
        static readonly Dictionary<string, int> s_layers = new Dictionary<string, int>
        {
            { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 },
        };
        public int value;
        public static implicit operator int(LayerMask m) { return m.value; }
        public static implicit operator LayerMask(int v) { LayerMask m; m.value = v; return m; }
        /// <summary>Built-in layers by their engine numbers; a project layer gets the next free user layer (8..31) on first use.</summary>
        public static int NameToLayer(string layerName)
        {
            if (layerName == null) return -1;
            int l;
            if (s_layers.TryGetValue(layerName, out l)) return l;
            // For a name that is not a built-in layer, the engine returns -1 unless the project
            // defines it; this stub instead hands out the next number above the highest one known,
            // from 8 upward. For example, the first new name gets 8 and the second gets 9. It
            // returns -1 only once 31 is taken.
            int next = 8;
            foreach (int v in s_layers.Values) if (v >= next) next = v + 1;
            if (next > 31) return -1;
            s_layers[layerName] = next;
            return next;
        }
        public static string LayerToName(int layer)
        {
            foreach (KeyValuePair<string, int> kv in s_layers) if (kv.Value == layer) return kv.Key;
            return "";
        }
    }

    // ---- Android Java bridge (no Java here: calls go to EngineHost.JavaHandler and are recorded) ----
    public class AndroidJavaObject : IDisposable
    {
        public readonly string className;
        /// <summary>
        /// The constructor arguments are ignored and no object is created; only the class name is
        /// kept for the calls that follow.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }
        public void Call(string methodName, params object[] args) { EngineHost.JavaCall(className, methodName, args, typeof(void)); }
        public T Call<T>(string methodName, params object[] args) { return Result<T>(EngineHost.JavaCall(className, methodName, args, typeof(T))); }
        public void CallStatic(string methodName, params object[] args) { EngineHost.JavaCall(className, methodName, args, typeof(void)); }
        public T CallStatic<T>(string methodName, params object[] args)
        {
            object r = EngineHost.JavaCall(className, methodName, args, typeof(T));
            // When the handler gives null, this stub returns a new object of the same class name,
            // whereas the engine gives null for a null Java result; GetStatic below does the same.
            if (r == null && typeof(T) == typeof(AndroidJavaObject)) r = new AndroidJavaObject(className);
            return Result<T>(r);
        }
        public T GetStatic<T>(string fieldName)
        {
            object r = EngineHost.JavaCall(className, fieldName, new object[0], typeof(T));
            if (r == null && typeof(T) == typeof(AndroidJavaObject)) r = new AndroidJavaObject(className);
            return Result<T>(r);
        }
        static T Result<T>(object r) { return r is T ? (T)r : default(T); }
        public void Dispose() { }
    }
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
