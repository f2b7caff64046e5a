// Stand-in for the Unity engine's player loop: scene registry, object lifecycle (Awake, OnEnable, Start,
// Update, LateUpdate, FixedUpdate, OnDisable, OnDestroy), deferred Destroy, level loading, messages,
// coroutines and trigger overlaps. Written for this project so the game runs headless; not the engine itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    static class Engine
    {
        internal static readonly List<GameObject> s_scene = new List<GameObject>();
        internal static int s_deferDepth;
        internal static int s_frame;
        internal static bool s_inStep;
        internal static string s_pendingLevel;
        static readonly List<KeyValuePair<Object, float>> s_destroys = new List<KeyValuePair<Object, float>>();

        internal static List<GameObject> SceneSnapshot() { return s_scene; }

        internal static void AddToScene(GameObject go)
        {
            if (go.m_inScene) return;
            go.m_inScene = true;
            s_scene.Add(go);
            foreach (Transform c in go.transform.m_children) AddToScene(c.m_go);
        }

        static void RemoveFromScene(GameObject go)
        {
            if (go.m_inScene) { go.m_inScene = false; s_scene.Remove(go); }
            foreach (Transform c in go.transform.m_children) RemoveFromScene(c.m_go);
        }

        internal static void MakeAsset(GameObject go)
        {
            go.m_asset = true;
            go.m_live = false;
            RemoveFromScene(go);
            foreach (Transform c in go.transform.m_children) MakeAsset(c.m_go);
        }

        // ---------------------------------------------------------------- lifecycle
        static readonly Dictionary<(Type, string), MethodInfo> s_lifecycle = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo Lifecycle(Type type, string name)
        {
            var k = (type, name);
            MethodInfo mi;
            if (s_lifecycle.TryGetValue(k, out mi)) return mi;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                mi = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (mi != null && !mi.IsGenericMethodDefinition) break;
                mi = null;
            }
            s_lifecycle[k] = mi;
            return mi;
        }

        internal static object Call(MonoBehaviour mb, string name)
        {
            MethodInfo mi = Lifecycle(mb.GetType(), name);
            if (mi == null) return null;
            try { return mi.Invoke(mb, null); }
            catch (TargetInvocationException e) { LogException(e.InnerException ?? e, mb, name); }
            catch (Exception e) { LogException(e, mb, name); }
            return null;
        }

        internal static void LogException(Exception e, Object context, string where)
        {
            string who = context == null ? "" : context.GetType().Name + "." + where + " on '" + SafeName(context) + "': ";
            Debug.LogError(who + e.GetType().FullName + ": " + e.Message + "\n" + e.StackTrace);
        }
        static string SafeName(Object o) { try { return o.name; } catch { return "?"; } }

        /// <summary>Brings the callbacks of a subtree in line with its active state (Awake/OnEnable or OnDisable).</summary>
        internal static void Refresh(GameObject go)
        {
            if (s_deferDepth > 0 || (object)go == null) return;
            RefreshTree(go);
        }

        static void RefreshTree(GameObject go)
        {
            bool should = !go.m_destroyed && !go.m_asset && go.m_inScene && go.activeInHierarchy;
            if (should && !go.m_live)
            {
                go.m_live = true;
                for (int i = 0; i < go.m_components.Count; i++)
                {
                    if (!go.m_live || go.m_destroyed) break;
                    ActivateComponent(go.m_components[i]);
                }
            }
            else if (!should && go.m_live)
            {
                go.m_live = false;
                foreach (Component c in go.m_components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb == null) continue;
                    Coroutines.StopAll(mb);
                    if (mb.m_onEnabled) { mb.m_onEnabled = false; Call(mb, "OnDisable"); }
                }
            }
            foreach (Transform ch in go.transform.m_children.ToArray())
                if (!ch.m_destroyed) RefreshTree(ch.m_go);
        }

        internal static void ActivateComponent(Component c)
        {
            Animation an = c as Animation;
            if (an != null && an.playAutomatically && an.m_enabled && an.clip != null && !an.isPlaying) an.Play();
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || mb.m_destroyed) return;
            if (!mb.m_awoken) { mb.m_awoken = true; Call(mb, "Awake"); }
            if (mb.m_enabled && !mb.m_onEnabled && mb.m_go.m_live && !mb.m_destroyed)
            {
                mb.m_onEnabled = true;
                Call(mb, "OnEnable");
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb == null || mb.m_destroyed || (object)mb.m_go == null || !mb.m_go.m_live || !mb.m_awoken) return;
            if (mb.m_enabled && !mb.m_onEnabled) { mb.m_onEnabled = true; Call(mb, "OnEnable"); }
            else if (!mb.m_enabled && mb.m_onEnabled) { mb.m_onEnabled = false; Call(mb, "OnDisable"); }
        }

        /// <summary>Runs an action with callbacks held back (as a scene loads: all fields wired before any Awake), then wakes the scene.</summary>
        internal static void Build(Action build)
        {
            s_deferDepth++;
            try { if (build != null) build(); }
            catch (Exception e) { Debug.LogError("Scene build failed: " + e); }
            finally { s_deferDepth--; }
            if (s_deferDepth == 0)
                foreach (GameObject go in s_scene.ToArray())
                    if ((object)go.transform.m_parent == null) Refresh(go);
        }

        // ---------------------------------------------------------------- hierarchy
        internal static void SetParent(Transform child, Transform parent, bool worldStays)
        {
            if (ReferenceEquals(child.m_parent, parent)) return;
            if ((object)parent != null && parent.IsChildOf(child))
            {
                Debug.LogError("Cannot make " + child.name + " a child of its own descendant " + parent.name);
                return;
            }
            Vector3 wp = child.position; Quaternion wr = child.rotation; Vector3 ws = child.lossyScale;
            if ((object)child.m_parent != null) child.m_parent.m_children.Remove(child);
            child.m_parent = parent;
            if ((object)parent != null) parent.m_children.Add(child);
            if (worldStays)
            {
                child.position = wp;
                child.rotation = wr;
                Vector3 ps = (object)parent == null ? Vector3.one : parent.lossyScale;
                child.m_localScale = new Vector3(ps.x == 0f ? 0f : ws.x / ps.x, ps.y == 0f ? 0f : ws.y / ps.y, ps.z == 0f ? 0f : ws.z / ps.z);
            }
            GameObject go = child.m_go;
            if ((object)parent != null && parent.m_go.m_asset && !go.m_asset) MakeAsset(go);
            else if (!go.m_asset && !go.m_inScene && !go.m_destroyed) AddToScene(go);
            Refresh(go);
        }

        // ---------------------------------------------------------------- destroy
        internal static void ScheduleDestroy(Object obj, float t)
        {
            if ((object)obj == null || obj.m_destroyed) return;
            GameObject go = obj as GameObject;
            if ((object)go != null && t <= 0f) go.m_pendingDestroy = true;
            s_destroys.Add(new KeyValuePair<Object, float>(obj, t <= 0f ? float.NegativeInfinity : Time.time + t));
        }

        static void ProcessDestroys()
        {
            for (int pass = 0; pass < 8 && s_destroys.Count > 0; pass++)
            {
                List<Object> due = new List<Object>();
                float now = Time.time;
                s_destroys.RemoveAll(kv => { if (kv.Value <= now) { due.Add(kv.Key); return true; } return false; });
                if (due.Count == 0) break;
                foreach (Object o in due) DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if ((object)obj == null || obj.m_destroyed) return;
            GameObject go = obj as GameObject;
            if ((object)go != null) { DestroyTree(go); return; }
            Component c = obj as Component;
            if ((object)c == null) { obj.m_destroyed = true; return; }
            if (c is Transform) { Debug.LogError("Can't destroy Transform component of '" + c.name + "'. Destroy the GameObject instead."); return; }
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                Coroutines.StopAll(mb);
                if (mb.m_onEnabled) { mb.m_onEnabled = false; Call(mb, "OnDisable"); }
                if (mb.m_awoken && (object)mb.m_go != null && !mb.m_go.m_asset) Call(mb, "OnDestroy");
            }
            c.m_destroyed = true;
            if ((object)c.m_go != null) c.m_go.m_components.Remove(c);
        }

        static void DestroyTree(GameObject root)
        {
            if (root.m_destroyed) return;
            List<GameObject> all = new List<GameObject>();
            Gather(root, all);
            foreach (GameObject g in all)
            {
                if (!g.m_live) continue;
                g.m_live = false;
                foreach (Component c in g.m_components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb == null) continue;
                    Coroutines.StopAll(mb);
                    if (mb.m_onEnabled) { mb.m_onEnabled = false; Call(mb, "OnDisable"); }
                }
            }
            foreach (GameObject g in all)
                foreach (Component c in g.m_components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && mb.m_awoken && !g.m_asset) { Coroutines.StopAll(mb); Call(mb, "OnDestroy"); }
                }
            foreach (GameObject g in all)
            {
                g.m_destroyed = true;
                g.m_live = false;
                foreach (Component c in g.m_components) c.m_destroyed = true;
                if (g.m_inScene) { g.m_inScene = false; s_scene.Remove(g); }
            }
            Transform p = root.transform.m_parent;
            if ((object)p != null) p.m_children.Remove(root.transform);
        }
        static void Gather(GameObject g, List<GameObject> into)
        {
            into.Add(g);
            foreach (Transform c in g.transform.m_children) Gather(c.m_go, into);
        }

        // ---------------------------------------------------------------- level loading
        internal static void LoadLevelNow(string name)
        {
            s_pendingLevel = null;
            foreach (GameObject go in s_scene.ToArray())
                if (!go.m_destroyed && (object)go.transform.m_parent == null && !go.m_dontDestroyOnLoad) DestroyTree(go);
            s_destroys.RemoveAll(kv => kv.Key.m_destroyed);
            Triggers.Clear();
            Application.s_loadedLevelName = name;
            Time.s_levelStart = Time.time;
            Build(() =>
            {
                if (EngineHost.SceneBuilder != null) EngineHost.SceneBuilder(name);
                else Debug.LogWarning("No scene builder: level '" + name + "' is empty.");
            });
        }

        // ---------------------------------------------------------------- the frame
        internal static void Step(float dt)
        {
            if (s_inStep) throw new InvalidOperationException("EngineHost.Step called from inside a frame.");
            s_inStep = true;
            try
            {
                // A level asked for between frames (by the host's tap) loads first, as when the UI
                // camera that delivered the tap runs last in its frame.
                if (s_pendingLevel != null) LoadLevelNow(s_pendingLevel);
                s_frame++;
                Time.Advance(dt);
                RunStarts();
                float keep = Time.deltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                // FixedUpdate runs exactly once per Step, with Time.deltaTime set to
                // fixedDeltaTime, whatever dt is. Unity instead runs it zero or more times per
                // frame, as many fixed steps as the elapsed time holds.
                RunPhase("FixedUpdate");
                Time.deltaTime = keep;
                Triggers.MoveBodies(dt);
                RunPhase("Update");
                Coroutines.RunFrame();
                TickAnimations();
                RunPhase("LateUpdate");
                // Triggers.Run is called once per frame, after LateUpdate. In Unity, trigger
                // callbacks come from the physics step that follows FixedUpdate.
                Triggers.Run();
                Coroutines.RunEndOfFrame();
                ProcessDestroys();
                if (s_pendingLevel != null) LoadLevelNow(s_pendingLevel);
            }
            finally
            {
                s_inStep = false;
                Input.EndFrame();
                PlayerPrefs.Flush();
            }
        }

        static void TickAnimations()
        {
            foreach (GameObject go in s_scene.ToArray())
            {
                if (!go.m_live) continue;
                for (int i = 0; i < go.m_components.Count; i++)
                {
                    Animation a = go.m_components[i] as Animation;
                    if (a != null && a.m_enabled && !a.m_destroyed && go.m_live) a.Tick();
                }
            }
        }

        static void RunStarts()
        {
            for (int pass = 0; pass < 16; pass++)
            {
                bool any = false;
                foreach (GameObject go in s_scene.ToArray())
                {
                    if (!go.m_live) continue;
                    for (int i = 0; i < go.m_components.Count; i++)
                    {
                        MonoBehaviour mb = go.m_components[i] as MonoBehaviour;
                        if (mb == null || mb.m_started || !mb.m_awoken || !mb.m_enabled || mb.m_destroyed || !go.m_live) continue;
                        mb.m_started = true;
                        any = true;
                        IEnumerator e = Call(mb, "Start") as IEnumerator;
                        if (e != null) Coroutines.Start(mb, e, "Start");
                    }
                }
                if (!any) break;
            }
        }

        static void RunPhase(string method)
        {
            foreach (GameObject go in s_scene.ToArray())
            {
                for (int i = 0; i < go.m_components.Count; i++)
                {
                    if (!go.m_live) break;
                    MonoBehaviour mb = go.m_components[i] as MonoBehaviour;
                    if (mb == null || !mb.m_started || !mb.m_enabled || mb.m_destroyed) continue;
                    if (Lifecycle(mb.GetType(), method) != null) Call(mb, method);
                }
            }
        }

        internal static void Reset()
        {
            foreach (GameObject go in s_scene.ToArray())
            {
                foreach (Component c in go.m_components) c.m_destroyed = true;
                go.m_destroyed = true; go.m_live = false; go.m_inScene = false;
            }
            s_scene.Clear();
            s_destroys.Clear();
            s_pendingLevel = null;
            s_deferDepth = 0;
            Coroutines.Clear();
            Triggers.Clear();
        }

        // ---------------------------------------------------------------- types by name
        static readonly Dictionary<string, Type> s_types = new Dictionary<string, Type>();
        internal static Type FindType(string name)
        {
            Type t;
            if (s_types.TryGetValue(name, out t)) return t;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
                foreach (Type x in types)
                    if (x != null && (x.Name == name || x.FullName == name) && typeof(Component).IsAssignableFrom(x)) { t = x; break; }
                if (t != null) break;
            }
            s_types[name] = t;
            return t;
        }
    }

    // ==================================================================== messages
    static class Messages
    {
        static readonly Dictionary<(Type, string), MethodInfo[]> s_cache = new Dictionary<(Type, string), MethodInfo[]>();

        /// <summary>Methods of that name taking 0 or 1 parameter, most derived first, overridden ones left out.</summary>
        static MethodInfo[] Candidates(Type type, string name)
        {
            var k = (type, name);
            MethodInfo[] r;
            if (s_cache.TryGetValue(k, out r)) return r;
            List<MethodInfo> list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length > 1) continue;
                    bool hidden = false;
                    foreach (MethodInfo seen in list)
                        if (SameParams(seen, m)) { hidden = true; break; }
                    if (!hidden) list.Add(m);
                }
            r = list.ToArray();
            s_cache[k] = r;
            return r;
        }
        static bool SameParams(MethodInfo a, MethodInfo b)
        {
            ParameterInfo[] pa = a.GetParameters(), pb = b.GetParameters();
            if (pa.Length != pb.Length) return false;
            for (int i = 0; i < pa.Length; i++) if (pa[i].ParameterType != pb[i].ParameterType) return false;
            return true;
        }

        internal static void Send(GameObject go, string name, object value, bool hasValue, SendMessageOptions opt)
        {
            if ((object)go == null || go.m_destroyed || !go.activeInHierarchy) return;
            bool got = Deliver(go, name, value, hasValue);
            if (!got && opt == SendMessageOptions.RequireReceiver) NoReceiver(go, name);
        }

        internal static void Broadcast(GameObject go, string name, object value, bool hasValue, SendMessageOptions opt)
        {
            if ((object)go == null || go.m_destroyed || !go.activeInHierarchy) return;
            bool got = BroadcastTree(go, name, value, hasValue);
            if (!got && opt == SendMessageOptions.RequireReceiver) NoReceiver(go, name);
        }
        static bool BroadcastTree(GameObject go, string name, object value, bool hasValue)
        {
            if (go.m_destroyed || !go.activeInHierarchy) return false;
            bool got = Deliver(go, name, value, hasValue);
            foreach (Transform c in go.transform.m_children.ToArray())
                got |= BroadcastTree(c.m_go, name, value, hasValue);
            return got;
        }

        internal static void Upwards(GameObject go, string name, object value, bool hasValue, SendMessageOptions opt)
        {
            if ((object)go == null || go.m_destroyed || !go.activeInHierarchy) return;
            bool got = false;
            for (Transform t = go.transform; (object)t != null; t = t.m_parent)
                if (!t.m_destroyed && t.m_go.activeInHierarchy) got |= Deliver(t.m_go, name, value, hasValue);
            if (!got && opt == SendMessageOptions.RequireReceiver) NoReceiver(go, name);
        }

        static void NoReceiver(GameObject go, string name)
        {
            Debug.LogError("SendMessage " + name + " has no receiver! (object '" + go.name + "')");
        }

        /// <summary>Calls the method on every script of the object (enabled or not); true if any had it.</summary>
        internal static bool Deliver(GameObject go, string name, object value, bool hasValue)
        {
            bool got = false;
            if (string.IsNullOrEmpty(name)) return false;
            foreach (Component c in go.m_components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.m_destroyed) continue;
                object r;
                if (InvokeOn(mb, name, value, hasValue, out r, true))
                {
                    got = true;
                    IEnumerator e = r as IEnumerator;
                    if (e != null) Coroutines.Start(mb, e, name);
                }
            }
            return got;
        }

        /// <summary>Finds a method with that name on the script and calls it; false when it has none.</summary>
        internal static bool InvokeOn(MonoBehaviour mb, string name, object value, bool hasValue, out object result, bool catchErrors)
        {
            result = null;
            if (string.IsNullOrEmpty(name)) return false;
            MethodInfo[] cands = Candidates(mb.GetType(), name);
            if (cands.Length == 0) return false;
            MethodInfo chosen = null;
            object[] args = null;
            if (hasValue)
            {
                foreach (MethodInfo m in cands)
                {
                    ParameterInfo[] ps = m.GetParameters();
                    object a;
                    if (ps.Length == 1 && TryConvert(value, ps[0].ParameterType, out a)) { chosen = m; args = new object[] { a }; break; }
                }
                if (chosen == null)
                    foreach (MethodInfo m in cands) if (m.GetParameters().Length == 0) { chosen = m; break; }
                if (chosen == null)
                {
                    Debug.LogError("Failed to call function " + name + " of class " + mb.GetType().Name + ": it takes "
                        + cands[0].GetParameters()[0].ParameterType.Name + ", the message carries " + (value == null ? "null" : value.GetType().Name) + ".");
                    return true;
                }
            }
            else
            {
                foreach (MethodInfo m in cands) if (m.GetParameters().Length == 0) { chosen = m; break; }
                if (chosen == null)
                {
                    chosen = cands[0];
                    Type pt = chosen.GetParameters()[0].ParameterType;
                    args = new object[] { pt.IsValueType ? Activator.CreateInstance(pt) : null };
                }
            }
            try { result = chosen.Invoke(mb, args); }
            catch (TargetInvocationException e)
            {
                if (!catchErrors) throw e.InnerException ?? e;
                Engine.LogException(e.InnerException ?? e, mb, name);
            }
            return true;
        }

        static int IntSize(Type t)
        {
            if (t == typeof(sbyte) || t == typeof(byte)) return 1;
            if (t == typeof(short) || t == typeof(ushort) || t == typeof(char)) return 2;
            if (t == typeof(int) || t == typeof(uint)) return 4;
            if (t == typeof(long) || t == typeof(ulong)) return 8;
            return 0;
        }

        /// <summary>The engine's argument passing: the value as is, a boxed enum as its integer (and back),
        /// integers widened and to float/double, float to double. Anything else does not fit.</summary>
        internal static bool TryConvert(object v, Type t, out object r)
        {
            r = null;
            if (v == null) { if (t.IsValueType) r = Activator.CreateInstance(t); return true; }
            if (t.IsInstanceOfType(v)) { r = v; return true; }
            Type vt = v.GetType();
            Type vu = vt.IsEnum ? Enum.GetUnderlyingType(vt) : vt;
            Type tu = t.IsEnum ? Enum.GetUnderlyingType(t) : t;
            int vs = IntSize(vu), ts = IntSize(tu);
            if (vs > 0 && ts > 0 && ts >= vs)
            {
                object n = Convert.ChangeType(Convert.ToInt64(v), tu);
                r = t.IsEnum ? Enum.ToObject(t, n) : n;
                return true;
            }
            if (vs > 0 && (t == typeof(float) || t == typeof(double))) { r = Convert.ChangeType(Convert.ToInt64(v), t); return true; }
            if (vt == typeof(float) && t == typeof(double)) { r = (double)(float)v; return true; }
            return false;
        }
    }
}
