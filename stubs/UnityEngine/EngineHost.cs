// Host-facing side of the Unity engine stand-in written for this project (headless). Not part of the engine:
// the host program and the tests use it to run frames, build scenes, feed input and read the log.
//
//   EngineHost.SceneBuilder          Action<string>: builds the named level (called by LoadLevel after the old scene is destroyed)
//   EngineHost.LoadLevel(name)       loads a level now (destroy non-DontDestroyOnLoad roots, SceneBuilder, Awake/OnEnable)
//   EngineHost.Build(action)         runs action with Awake/OnEnable held back, then wakes what it created (fields wired first)
//   EngineHost.Step(dt)              one frame: Time, Start, FixedUpdate, Update, coroutines, LateUpdate, triggers,
//                                    end-of-frame coroutines, destroys, pending level load; Down/Up input and touches clear
//   EngineHost.Run(seconds, dt)      Steps until that much time has passed
//   EngineHost.SetDataFolder(path)   persistentDataPath and PlayerPrefs file (playerprefs.txt); creates it, loads PlayerPrefs
//   EngineHost.Reset()               tests: scene gone at once (no callbacks), time 0, input clear, level "" (Prefabs, PlayerPrefs stay)
//   EngineHost.AllObjects            alive scene objects (roots and children)
//   EngineHost.Prefabs               path -> template; Resources.Load(path) returns it
//   EngineHost.NewPrefab(name)       an empty template object: not in the scene, never called back
//   EngineHost.MakePrefab(go)        turns a built hierarchy into a template
//   EngineHost.LogWriter             where Debug.Log goes (Console.Out by default; null = silent)
//   EngineHost.Errors / Log          the last error lines / last log lines of every kind
//   EngineHost.QuitRequested, OpenedURLs, RequestedURLs, Vibrations, Platform, ScreenWidth/Height,
//   EngineHost.ResourcesFolder, TriggersNeedRigidbody, JavaHandler
// Input setters (UnityEngine.Input): SetKeyDown(KeyCode), SetKeyUp(KeyCode), PressKey(KeyCode),
//   SetMouse(int button, bool down, Vector3 pos), SetMousePosition(Vector3), SetTouches(params Touch[]),
//   SetAcceleration(Vector3); Touch has a public constructor Touch(fingerId, position, deltaPosition, phase).
//   Down/Up flags and touches last one frame.
// Blank assets the host may fill in: AnimationClip.length / AddEvent(new AnimationEvent{functionName, time}) (events are
//   sent to the Animation's object as the clip plays), AudioClip.length, Texture.width/height.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class EngineHost
    {
        public enum LogKind { Log, Warning, Error }

        /// <summary>Called with the level name when a level loads (after the old scene is destroyed).</summary>
        public static Action<string> SceneBuilder;
        /// <summary>Resources.Load of a GameObject finds a registered template here first.</summary>
        public static Dictionary<string, GameObject> Prefabs = new Dictionary<string, GameObject>();
        /// <summary>Where Debug.Log/LogWarning/LogError go ("[Log] ", "[Warning] ", "[Error] " prefixes); null = silent.</summary>
        public static TextWriter LogWriter = Console.Out;
        /// <summary>The last error lines (Debug.LogError, caught script exceptions, missing receivers).</summary>
        public static readonly List<string> Errors = new List<string>();
        /// <summary>The last log lines of every kind, with their prefix.</summary>
        public static readonly List<string> Log = new List<string>();
        public static int MaxLogLines = 2000;
        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested;
        /// <summary>Application.OpenURL calls (nothing is opened).</summary>
        public static readonly List<string> OpenedURLs = new List<string>();
        /// <summary>WWW requests (none goes out).</summary>
        public static readonly List<string> RequestedURLs = new List<string>();
        /// <summary>Handheld.Vibrate calls.</summary>
        public static int Vibrations;
        /// <summary>Application.platform; Android by default (the build the code targets: back key, touch steering).</summary>
        public static RuntimePlatform Platform = RuntimePlatform.Android;
        public static int ScreenWidth = 800, ScreenHeight = 480;
        /// <summary>Where Resources.Load finds text tables: Resources/ beside the program by default.</summary>
        public static string ResourcesFolder = Path.Combine(AppContext.BaseDirectory, "Resources");
        /// <summary>false (default): any overlapping pair with a trigger meets; true: one side also needs a Rigidbody (the engine's rule).</summary>
        public static bool TriggersNeedRigidbody;
        /// <summary>Android Java calls (class name, method or field, args, wanted type) -> result; null when unset. All calls are also logged in JavaCalls.</summary>
        public static Func<string, string, object[], Type, object> JavaHandler;
        public static readonly List<string> JavaCalls = new List<string>();

        static string s_dataFolder = Path.Combine(Path.GetTempPath(), "headless-game-data");
        public static string DataFolder { get { return s_dataFolder; } }

        /// <summary>persistentDataPath and the PlayerPrefs file; creates the folder and loads PlayerPrefs from it.</summary>
        public static void SetDataFolder(string path)
        {
            s_dataFolder = Path.GetFullPath(path);
            Directory.CreateDirectory(s_dataFolder);
            PlayerPrefs.Load(Path.Combine(s_dataFolder, "playerprefs.txt"));
        }

        /// <summary>One frame of dt seconds.</summary>
        public static void Step(float dt) { Engine.Step(dt); }

        /// <summary>Frames of dt seconds until the given time has passed.</summary>
        public static void Run(float seconds, float dt = 1f / 30f)
        {
            float end = Time.time + seconds;
            while (Time.time < end - 1e-5f && !QuitRequested) Step(dt);
        }

        /// <summary>Loads a level at once (for the first scene): old scene destroyed, SceneBuilder, Awake/OnEnable.</summary>
        public static void LoadLevel(string name)
        {
            if (Engine.s_inStep) { Application.LoadLevel(name); return; }
            Engine.LoadLevelNow(name);
        }

        /// <summary>Runs build with Awake/OnEnable held back, then wakes every object it created.</summary>
        public static void Build(Action build) { Engine.Build(build); }

        /// <summary>An empty prefab template: never in the scene and never called back; children parented to it are templates too.</summary>
        public static GameObject NewPrefab(string name)
        {
            GameObject go = new GameObject(name, false);
            Engine.MakeAsset(go);
            return go;
        }
        /// <summary>Takes a hierarchy out of the scene and makes it a template for Instantiate.</summary>
        public static GameObject MakePrefab(GameObject go) { Engine.MakeAsset(go); return go; }

        /// <summary>Alive scene objects, roots and children.</summary>
        public static IEnumerable<GameObject> AllObjects
        {
            get { foreach (GameObject go in Engine.s_scene.ToArray()) if (!go.m_destroyed) yield return go; }
        }
        /// <summary>Running coroutines (for tests).</summary>
        public static int CoroutineCount { get { return Coroutines.Count; } }

        /// <summary>Tests: every scene object gone at once (no callbacks), coroutines and pending destroys/loads dropped,
        /// time 0, input clear, level "", QuitRequested false, the log/URL lists cleared. Prefabs, loaded assets and
        /// PlayerPrefs stay (they are assets and saved data, not scene objects).</summary>
        public static void Reset()
        {
            Engine.Reset();
            Time.Reset();
            Input.Clear();
            Application.s_loadedLevelName = "";
            QuitRequested = false;
            OpenedURLs.Clear(); RequestedURLs.Clear(); JavaCalls.Clear();
            Errors.Clear(); Log.Clear();
            Vibrations = 0;
        }

        internal static object JavaCall(string cls, string member, object[] args, Type want)
        {
            JavaCalls.Add(cls + "." + member + "(" + string.Join(", ", Array.ConvertAll(args ?? new object[0], a => a == null ? "null" : a.ToString())) + ")");
            return JavaHandler == null ? null : JavaHandler(cls, member, args, want);
        }

        internal static void Write(LogKind kind, object message)
        {
            string text = kind == LogKind.Log ? "[Log] " : kind == LogKind.Warning ? "[Warning] " : "[Error] ";
            text += message == null ? "Null" : message.ToString();
            Log.Add(text);
            if (Log.Count > MaxLogLines + 256) Log.RemoveRange(0, Log.Count - MaxLogLines);
            if (kind == LogKind.Error)
            {
                Errors.Add(text);
                if (Errors.Count > MaxLogLines + 256) Errors.RemoveRange(0, Errors.Count - MaxLogLines);
            }
            TextWriter w = LogWriter;
            if (w != null) w.WriteLine(text);
        }
    }
}
