// Stand-in for the Unity engine's UnityEngine.Object (names, ids, "== null" for destroyed objects, Destroy,
// DontDestroyOnLoad, FindObjectOfType, Instantiate), written for this project so the game runs headless.
// It is not the engine itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int s_nextId;
        internal readonly int m_id = ++s_nextId;
        internal bool m_destroyed;
        string m_name = "";

        public virtual string name { get { return m_name; } set { m_name = value ?? ""; } }
        public int GetInstanceID() { return m_id; }

        static bool IsDead(Object o) { return (object)o == null || o.m_destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsDead(a), bn = IsDead(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsDead(o); }
        public override bool Equals(object other)
        {
            if (other == null) return m_destroyed;
            return ReferenceEquals(this, other);
        }
        public override int GetHashCode() { return m_id; }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        // ---- destroy ----
        public static void Destroy(Object obj) { Engine.ScheduleDestroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { Engine.ScheduleDestroy(obj, t); }
        public static void DestroyObject(Object obj) { Engine.ScheduleDestroy(obj, 0f); }
        public static void DestroyObject(Object obj, float t) { Engine.ScheduleDestroy(obj, t); }
        public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if ((object)go == null && target is Component) go = ((Component)target).m_go;
            if ((object)go != null) go.transform.root.gameObject.m_dontDestroyOnLoad = true;
        }

        // ---- find ----
        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Engine.SceneSnapshot())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) return go;
                foreach (Component c in go.m_components)
                    if (!c.m_destroyed && type.IsInstanceOfType(c)) return c;
            }
            return null;
        }
        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> r = new List<Object>();
            foreach (GameObject go in Engine.SceneSnapshot())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) r.Add(go);
                foreach (Component c in go.m_components)
                    if (!c.m_destroyed && type.IsInstanceOfType(c)) r.Add(c);
            }
            return r.ToArray();
        }

        // ---- instantiate ----
        public static Object Instantiate(Object original)
        {
            return Cloner.Clone(original, false, Vector3.zero, Quaternion.identity);
        }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Cloner.Clone(original, true, position, rotation);
        }
        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

        /// <summary>Copies plain per-type state that field copying does not cover (engine types override).</summary>
        internal virtual void AfterClone(Func<object, object> remap) { }
    }

    /// <summary>Instantiate: deep copy of a GameObject hierarchy, fields copied with inner references remapped.</summary>
    static class Cloner
    {
        internal static Object Clone(Object original, bool place, Vector3 pos, Quaternion rot)
        {
            if ((object)original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject;
            Component srcComp = original as Component;
            if ((object)srcGo == null && (object)srcComp != null) srcGo = srcComp.m_go;
            if ((object)srcGo == null)
            {
                // an asset (material, texture, clip...): a member-wise copy
                Object copy = (Object)CloneAsset(original);
                copy.name = original.name + "(Clone)";
                return copy;
            }

            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root = CopyTree(srcGo, null, map);
            root.name = srcGo.name + "(Clone)";
            if (place) { root.transform.m_localPosition = pos; root.transform.m_localRotation = rot; }
            else
            {
                // Unity keeps the world placement of the original.
                root.transform.m_localPosition = srcGo.transform.position;
                root.transform.m_localRotation = srcGo.transform.rotation;
                root.transform.m_localScale = srcGo.transform.lossyScale;
            }
            Func<object, object> remap = o => { object r; return o != null && map.TryGetValue(o, out r) ? r : o; };
            foreach (KeyValuePair<object, object> kv in new List<KeyValuePair<object, object>>(map))
            {
                Component sc = kv.Key as Component;
                if (sc == null || sc is Transform) continue;
                CopyFields(sc, kv.Value, remap);
                ((Component)kv.Value).AfterClone(remap);
            }
            Engine.AddToScene(root);
            Engine.Refresh(root);
            return (object)srcComp != null ? (Object)map[srcComp] : root;
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(src.name, false);
            go.tag = src.tag;
            go.layer = src.layer;
            go.m_activeSelf = src.m_activeSelf;
            map[src] = go;
            map[src.transform] = go.transform;
            Transform t = go.transform, st = src.transform;
            t.m_localPosition = st.m_localPosition; t.m_localRotation = st.m_localRotation; t.m_localScale = st.m_localScale;
            if ((object)parent != null) { t.m_parent = parent; parent.m_children.Add(t); }
            foreach (Component c in src.m_components)
            {
                if (c is Transform || c.m_destroyed) continue;
                Component nc = (Component)NewInstance(c.GetType());
                nc.m_go = go;
                if (c is Behaviour) ((Behaviour)nc).m_enabled = ((Behaviour)c).m_enabled;
                go.m_components.Add(nc);
                map[c] = nc;
            }
            foreach (Transform ch in st.m_children.ToArray()) CopyTree(ch.gameObject, t, map);
            return go;
        }

        static object NewInstance(Type t)
        {
            try
            {
                if (t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                    return Activator.CreateInstance(t, true);
            }
            catch (TargetInvocationException e) { Debug.LogError("Instantiate: constructor of " + t.Name + " threw: " + e.InnerException); }
            return System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
        }

        static object CloneAsset(object o)
        {
            // An asset copy in this stub is member-wise, so its reference-type fields (arrays,
            // lists) stay shared with the original, whereas the engine's Instantiate of an asset
            // gives an independent copy.
            MethodInfo mc = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
            return mc.Invoke(o, null);
        }

        static readonly Type[] s_engineBases = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };
        static readonly Dictionary<Type, List<FieldInfo>> s_fieldCache = new Dictionary<Type, List<FieldInfo>>();

        // Which fields a clone receives. Types of the stand-in assembly (engine and other stand-ins): every
        // instance field not marked [NonSerialized] (their plain private fields stand for serialized state). The game's types: what the engine serializes (public or [SerializeField], not
        // [NonSerialized], not readonly), so private runtime state keeps its constructor value as in the engine.
        static List<FieldInfo> FieldsOf(Type type)
        {
            List<FieldInfo> list;
            if (s_fieldCache.TryGetValue(type, out list)) return list;
            list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                if (Array.IndexOf(s_engineBases, t) >= 0) continue;
                bool stubType = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType) || NotSerialized(f)) continue;
                    if (!stubType && !IsSerialized(f)) continue;
                    list.Add(f);
                }
            }
            s_fieldCache[type] = list;
            return list;
        }

#pragma warning disable SYSLIB0050 // the [NonSerialized] flag, read as the engine reads it
        static bool NotSerialized(FieldInfo f) { return (f.Attributes & FieldAttributes.NotSerialized) != 0; }
#pragma warning restore SYSLIB0050

        static bool IsSerialized(FieldInfo f)
        {
            if (f.IsInitOnly || NotSerialized(f)) return false;
            if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) return false;
            return IsSerializableType(f.FieldType);
        }

        static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (t.Namespace == "UnityEngine" && t.IsValueType) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && IsSerializableType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableType(t.GetGenericArguments()[0]);
            if (t.IsGenericType || t.IsAbstract || t.IsInterface) return false;
            return t.IsDefined(typeof(SerializableAttribute), false);
        }

        internal static void CopyFields(object src, object dst, Func<object, object> remap)
        {
            foreach (FieldInfo f in FieldsOf(src.GetType()))
            {
                object v = f.GetValue(src);
                f.SetValue(dst, CopyValue(v, remap, 0, src.GetType().Assembly == typeof(Object).Assembly && f.DeclaringType.Assembly == typeof(Object).Assembly));
            }
        }

        static object CopyValue(object v, Func<object, object> remap, int depth, bool shallowClasses)
        {
            if (v == null) return null;
            if (v is Object) return remap(v);
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType && t.Namespace == "UnityEngine") return v;
            if (v is Array)
            {
                Array a = (Array)v;
                if (a.Rank != 1) return v;
                Array na = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), remap, depth + 1, shallowClasses), i);
                return na;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList src = (IList)v, dst = (IList)Activator.CreateInstance(t);
                foreach (object e in src) dst.Add(CopyValue(e, remap, depth + 1, shallowClasses));
                return dst;
            }
            if (shallowClasses || depth > 7 || !t.IsDefined(typeof(SerializableAttribute), false) || t.Assembly == typeof(object).Assembly) return v;
            // a [Serializable] class or struct of the game: copied by value, as the engine does
            object copy = NewInstance(t);
            foreach (FieldInfo f in FieldsOf(t)) f.SetValue(copy, CopyValue(f.GetValue(v), remap, depth + 1, false));
            return copy;
        }
    }
}
