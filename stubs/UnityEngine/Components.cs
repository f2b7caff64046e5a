// Stand-in for the Unity engine's built-in components (Camera, colliders, Rigidbody, Renderer, Animation,
// AudioSource, GUIText, ParticleEmitter) and the trigger overlap pass, written for this project so the game
// runs headless. It is not the engine itself: nothing is drawn or heard; clips are blank.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
        public float orthographicSize = 5f;
        public bool orthographic;
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f, farClipPlane = 1000f;
        public float depth;
        public int cullingMask = -1;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.SceneSnapshot())
                    if (go.tag == "MainCamera" && go.activeInHierarchy) { Camera c = go.GetComponent<Camera>(); if (c != null && c.enabled) return c; }
                return null;
            }
        }
        public float aspect { get { return (float)Screen.width / Screen.height; } }
        public float pixelWidth { get { return Screen.width; } }
        public float pixelHeight { get { return Screen.height; } }

        /// <summary>Screen pixels (origin bottom left) and z = distance along the view; orthographic or perspective.</summary>
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float nx, ny;
            if (orthographic)
            {
                nx = v.x / (orthographicSize * aspect);
                ny = v.y / orthographicSize;
            }
            else
            {
                float h = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * (Math.Abs(v.z) < 1e-6f ? 1e-6f : v.z);
                nx = v.x / (h * aspect);
                ny = v.y / h;
            }
            return new Vector3((nx * 0.5f + 0.5f) * Screen.width, (ny * 0.5f + 0.5f) * Screen.height, v.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            float nx = s.x / Screen.width * 2f - 1f, ny = s.y / Screen.height * 2f - 1f;
            Vector3 v;
            if (orthographic) v = new Vector3(nx * orthographicSize * aspect, ny * orthographicSize, s.z);
            else
            {
                float h = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * s.z;
                v = new Vector3(nx * h * aspect, ny * h, s.z);
            }
            return transform.position + transform.rotation * v;
        }
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 s = WorldToScreenPoint(p);
            return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
        }
    }

    public class Collider : Component
    {
        internal bool m_enabled = true;
        public bool enabled { get { return m_enabled; } set { m_enabled = value; } }
        public bool isTrigger;
        /// <summary>The Rigidbody on this object or the nearest parent, as the engine attaches colliders.</summary>
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; (object)t != null; t = t.m_parent)
                {
                    Rigidbody r = t.m_go.GetComponent<Rigidbody>();
                    if (r != null) return r;
                }
                return null;
            }
        }
    }
    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        public Vector3 center;
    }
    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public Vector3 center;
    }

    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    /// <summary>Plain motion: a non-kinematic body moves by its velocity each frame; AddForce changes the velocity.</summary>
    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
        public float mass = 1f;
        public float drag;
        public Vector3 velocity;
        /// <summary>
        /// Integrate never applies this, so bodies do not turn. In Unity, the physics step rotates
        /// a body by its angular velocity.
        /// </summary>
        public Vector3 angularVelocity;
        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
        public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z), ForceMode.Force); }
        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (isKinematic) return;
            float m = mass <= 0f ? 1f : mass;
            switch (mode)
            {
                case ForceMode.Force: velocity += force * (Time.fixedDeltaTime / m); break;
                case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
                case ForceMode.Impulse: velocity += force / m; break;
                default: velocity += force; break;
            }
        }
        /// <summary>
        /// Gravity is fixed at (0, -9.81, 0) here, and bodies pass through every collider. Unity
        /// takes gravity from Physics.gravity and resolves collisions between bodies.
        /// </summary>
        internal void Integrate(float dt)
        {
            if (isKinematic) return;
            if (useGravity) velocity += new Vector3(0f, -9.81f, 0f) * dt;
            if (drag > 0f) velocity *= Math.Max(0f, 1f - drag * dt);
            transform.position = transform.position + velocity * dt;
        }
    }

    public class Renderer : Component
    {
        internal bool m_enabled = true;
        public bool enabled { get { return m_enabled; } set { m_enabled = value; } }
        Material[] m_materials;
        public Material[] materials
        {
            get { if (m_materials == null || m_materials.Length == 0) m_materials = new Material[] { new Material() }; return m_materials; }
            set { m_materials = value; }
        }
        /// <summary>
        /// Here material and sharedMaterial both return the same first entry. In Unity, reading
        /// material gives the renderer its own copy of the shared material, while sharedMaterial
        /// returns the shared one.
        /// </summary>
        public Material material { get { return materials[0]; } set { materials = new Material[] { value }; } }
        public Material sharedMaterial { get { return materials[0]; } set { materials = new Material[] { value }; } }
        internal override void AfterClone(Func<object, object> remap)
        {
            if (m_materials != null) m_materials = (Material[])m_materials.Clone();
        }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
    public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }

    public sealed class AnimationState
    {
        public string name;
        public AnimationClip clip;
        public float speed = 1f;
        public float time;
        public float weight;
        public bool enabled;
        public WrapMode wrapMode;
        public float length { get { return clip == null ? 0f : clip.length; } }
        public float normalizedTime { get { return length > 0f ? time / length : 0f; } set { time = value * length; } }
        internal int m_playFrame = int.MinValue;
        internal float m_until;
        internal float m_start;
        internal int m_nextEvent;
        internal AnimationState Copy() { return (AnimationState)MemberwiseClone(); }
    }

    /// <summary>Blank clips: a clip "plays" for its length (0 for a blank clip: the frame it was started in), a looping one until stopped.</summary>
    public class Animation : Behaviour, IEnumerable
    {
        public AnimationClip clip;
        public bool playAutomatically = true;
        public WrapMode wrapMode;
        internal List<AnimationState> m_states = new List<AnimationState>();

        /// <summary>
        /// Any name gives a state here: an unknown name gets a new state with a blank clip. Unity's
        /// indexer gives null for a name that has no clip.
        /// </summary>
        public AnimationState this[string name] { get { return State(name, true); } }
        public int GetClipCount() { return m_states.Count; }
        public IEnumerator GetEnumerator() { return m_states.ToArray().GetEnumerator(); }

        AnimationState State(string name, bool create)
        {
            if (name == null) return null;
            foreach (AnimationState s in m_states) if (s.name == name) return s;
            if (!create) return null;
            AnimationState ns = new AnimationState();
            ns.name = name;
            ns.clip = clip != null && clip.name == name ? clip : new AnimationClip { name = name };
            m_states.Add(ns);
            return ns;
        }

        public void AddClip(AnimationClip c, string newName)
        {
            AnimationState s = State(newName, true);
            s.clip = c;
        }
        public void RemoveClip(string name) { m_states.RemoveAll(s => s.name == name); }

        void Start(AnimationState s)
        {
            s.enabled = true;
            s.time = 0f;
            s.weight = 1f;
            s.m_playFrame = Engine.s_frame;
            s.m_start = Time.time;
            s.m_nextEvent = 0;
            s.m_until = Time.time + (s.length / Math.Max(Math.Abs(s.speed), 1e-6f));
        }
        bool Running(AnimationState s)
        {
            if (!s.enabled) return false;
            WrapMode w = s.wrapMode != WrapMode.Default ? s.wrapMode : s.clip != null && s.clip.wrapMode != WrapMode.Default ? s.clip.wrapMode : wrapMode;
            if (w == WrapMode.Loop || w == WrapMode.PingPong || w == WrapMode.ClampForever) return true;
            return s.m_playFrame == Engine.s_frame || Time.time < s.m_until || (s.clip != null && s.m_nextEvent < s.clip.m_events.Count);
        }

        public bool Play()
        {
            string n = clip != null ? clip.name : m_states.Count > 0 ? m_states[0].name : null;
            return n != null && Play(n);
        }
        public bool Play(PlayMode mode) { return Play(); }
        public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
        /// <summary>
        /// Returns true even for a name with no clip, for which it makes a blank state. Unity's
        /// Play returns false when there is no such clip. The play mode is ignored, and every other
        /// state is switched off.
        /// </summary>
        public bool Play(string animation, PlayMode mode)
        {
            AnimationState s = State(animation, true);
            foreach (AnimationState o in m_states) if (o != s) o.enabled = false;
            Start(s);
            return true;
        }
        public void CrossFade(string animation) { Play(animation); }
        /// <summary>
        /// fadeLength is ignored here: the clip starts at once with full weight and all other
        /// states stop. Unity blends the weights over fadeLength instead.
        /// </summary>
        public void CrossFade(string animation, float fadeLength) { Play(animation); }
        public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation, mode); }
        public AnimationState CrossFadeQueued(string animation) { return Queue(animation, QueueMode.CompleteOthers); }
        public AnimationState CrossFadeQueued(string animation, float fadeLength) { return Queue(animation, QueueMode.CompleteOthers); }
        public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue) { return Queue(animation, queue); }
        public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue, PlayMode mode) { return Queue(animation, queue); }
        public AnimationState PlayQueued(string animation) { return Queue(animation, QueueMode.CompleteOthers); }
        public AnimationState PlayQueued(string animation, QueueMode queue) { return Queue(animation, queue); }
        public AnimationState PlayQueued(string animation, QueueMode queue, PlayMode mode) { return Queue(animation, queue); }
        /// <summary>
        /// Here the queued clip reuses the state of that name, so queueing a clip that is playing
        /// restarts that state. Unity plays a queued clip through a separate cloned state.
        /// </summary>
        AnimationState Queue(string animation, QueueMode queue)
        {
            AnimationState s = State(animation, true);
            float after = Time.time;
            if (queue == QueueMode.CompleteOthers)
                foreach (AnimationState o in m_states) if (o != s && Running(o)) after = Math.Max(after, o.m_until);
            s.enabled = true;
            s.time = 0f;
            s.m_playFrame = Engine.s_frame;
            s.m_start = after;
            s.m_nextEvent = 0;
            s.m_until = after + (s.length / Math.Max(Math.Abs(s.speed), 1e-6f));
            return s;
        }

        /// <summary>Each frame after Update: advances the playing states' time and sends the clip events reached.</summary>
        internal void Tick()
        {
            foreach (AnimationState s in m_states.ToArray())
            {
                if (!s.enabled || Time.time < s.m_start) continue;
                float t = (Time.time - s.m_start) * Math.Abs(s.speed);
                bool loops = Loops(s);
                if (!loops && s.length > 0f && t > s.length) t = s.length;
                s.time = t;
                if (s.clip == null || s.clip.m_events.Count == 0) continue;
                List<AnimationEvent> ev = s.clip.m_events;
                bool cycle = loops && s.length > 0f;       // a looping clip sends its events once per pass
                while (cycle || s.m_nextEvent < ev.Count)
                {
                    int pass = s.m_nextEvent / ev.Count, i = s.m_nextEvent % ev.Count;
                    if (pass * (cycle ? s.length : 0f) + ev[i].time > t + 1e-6f) break;
                    s.m_nextEvent++;
                    Fire(ev[i]);
                    if (!s.enabled || m_destroyed || !m_go.m_live) return;
                }
            }
        }
        void Fire(AnimationEvent e)
        {
            object arg = e.objectReferenceParameter != null ? (object)e.objectReferenceParameter
                       : !string.IsNullOrEmpty(e.stringParameter) ? e.stringParameter
                       : e.floatParameter != 0f ? (object)e.floatParameter : (object)e.intParameter;
            if (!Messages.Deliver(m_go, e.functionName, arg, true))
                Debug.LogError("AnimationEvent '" + e.functionName + "' on '" + m_go.name + "' has no receiver!");
        }
        bool Loops(AnimationState s)
        {
            WrapMode w = s.wrapMode != WrapMode.Default ? s.wrapMode : s.clip != null && s.clip.wrapMode != WrapMode.Default ? s.clip.wrapMode : wrapMode;
            return w == WrapMode.Loop || w == WrapMode.PingPong;
        }

        public bool IsPlaying(string name) { AnimationState s = State(name, false); return s != null && Running(s); }
        public bool isPlaying { get { foreach (AnimationState s in m_states) if (Running(s)) return true; return false; } }
        public void Stop() { foreach (AnimationState s in m_states) { s.enabled = false; s.time = 0f; } }
        public void Stop(string name) { AnimationState s = State(name, false); if (s != null) { s.enabled = false; s.time = 0f; } }
        /// <summary>
        /// Empty here. Unity's Sample applies the current animation states to the object at once.
        /// </summary>
        public void Sample() { }

        internal override void AfterClone(Func<object, object> remap)
        {
            List<AnimationState> copy = new List<AnimationState>();
            foreach (AnimationState s in m_states) { AnimationState c = s.Copy(); c.enabled = false; c.m_playFrame = int.MinValue; copy.Add(c); }
            m_states = copy;
        }
    }

    /// <summary>No sound: Play marks the source as playing for its clip's length (0 for a blank clip).</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool mute;
        public bool playOnAwake = true;
        float m_until = float.NegativeInfinity;
        bool m_playing;
        public bool isPlaying { get { return m_playing && (loop || Time.time < m_until); } }
        /// <summary>
        /// The time counted is the clip's length whatever the pitch. Unity plays the clip faster at
        /// a higher pitch, so it ends sooner.
        /// </summary>
        public void Play() { m_playing = true; m_until = Time.time + (clip == null ? 0f : clip.length); }
        /// <summary>
        /// The delay is ignored here and play starts at once. Unity waits that many samples first.
        /// </summary>
        public void Play(ulong delay) { Play(); }
        public void Stop() { m_playing = false; }
        public void Pause() { m_playing = false; }
        public void PlayOneShot(AudioClip c) { }
        public void PlayOneShot(AudioClip c, float volumeScale) { }
    }

    public class GUIElement : Behaviour { }
    public class GUIText : GUIElement
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class ParticleEmitter : Component
    {
        public bool emit = true;
        public bool enabled = true;
        public void Emit() { }
        public void Emit(int count) { }
        public void ClearParticles() { }
    }

    /// <summary>Trigger overlaps between sphere and box colliders, sent as OnTriggerEnter/OnTriggerStay/OnTriggerExit.</summary>
    static class Triggers
    {
        struct Shape
        {
            public Collider c;
            public bool sphere;
            public Vector3 center; public float radius;   // sphere
            public Vector3 min, max;                      // box (world AABB), also the sphere's bounds
            public bool body;
        }
        static readonly Dictionary<long, KeyValuePair<Collider, Collider>> s_pairs = new Dictionary<long, KeyValuePair<Collider, Collider>>();
        static readonly List<Shape> s_shapes = new List<Shape>();

        internal static void Clear() { s_pairs.Clear(); }

        /// <summary>Plain motion of the non-kinematic bodies (after FixedUpdate).</summary>
        internal static void MoveBodies(float dt)
        {
            foreach (GameObject go in Engine.SceneSnapshot().ToArray())
                if (go.m_live)
                    foreach (Component c in go.m_components)
                        if (c is Rigidbody && !c.m_destroyed) ((Rigidbody)c).Integrate(dt);
        }

        internal static void Run()
        {

            s_shapes.Clear();
            foreach (GameObject go in Engine.SceneSnapshot())
            {
                if (!go.m_live || go.m_pendingDestroy) continue;
                foreach (Component comp in go.m_components)
                {
                    Collider c = comp as Collider;
                    if (c == null || !c.m_enabled || c.m_destroyed) continue;
                    Shape s = new Shape();
                    s.c = c;
                    s.body = c.attachedRigidbody != null;
                    Transform t = go.transform;
                    if (c is SphereCollider)
                    {
                        SphereCollider sc = (SphereCollider)c;
                        Vector3 ls = t.lossyScale;
                        s.sphere = true;
                        s.center = t.TransformPoint(sc.center);
                        s.radius = Math.Abs(sc.radius) * Math.Max(Math.Abs(ls.x), Math.Max(Math.Abs(ls.y), Math.Abs(ls.z)));
                        Vector3 r = new Vector3(s.radius, s.radius, s.radius);
                        s.min = s.center - r; s.max = s.center + r;
                    }
                    else if (c is BoxCollider)
                    {
                        BoxCollider bc = (BoxCollider)c;
                        Vector3 h = bc.size * 0.5f;
                        bool first = true;
                        for (int i = 0; i < 8; i++)
                        {
                            Vector3 p = t.TransformPoint(bc.center + new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z));
                            if (first) { s.min = p; s.max = p; first = false; }
                            else
                            {
                                s.min = new Vector3(Math.Min(s.min.x, p.x), Math.Min(s.min.y, p.y), Math.Min(s.min.z, p.z));
                                s.max = new Vector3(Math.Max(s.max.x, p.x), Math.Max(s.max.y, p.y), Math.Max(s.max.z, p.z));
                            }
                        }
                    }
                    else continue;
                    s_shapes.Add(s);
                }
            }

            HashSet<long> now = new HashSet<long>();
            List<KeyValuePair<Collider, Collider>> enters = new List<KeyValuePair<Collider, Collider>>();
            for (int i = 0; i < s_shapes.Count; i++)
            {
                Shape a = s_shapes[i];
                for (int j = i + 1; j < s_shapes.Count; j++)
                {
                    Shape b = s_shapes[j];
                    if (!a.c.isTrigger && !b.c.isTrigger) continue;
                    if (ReferenceEquals(a.c.m_go, b.c.m_go)) continue;
                    if (EngineHost.TriggersNeedRigidbody && !a.body && !b.body) continue;
                    if (a.max.x < b.min.x || b.max.x < a.min.x || a.max.y < b.min.y || b.max.y < a.min.y || a.max.z < b.min.z || b.max.z < a.min.z) continue;
                    if (!Overlap(a, b)) continue;
                    Collider x = a.c, y = b.c;
                    if (x.m_id > y.m_id) { Collider tmp = x; x = y; y = tmp; }
                    long key = ((long)x.m_id << 32) | (uint)y.m_id;
                    now.Add(key);
                    if (!s_pairs.ContainsKey(key))
                    {
                        KeyValuePair<Collider, Collider> kv = new KeyValuePair<Collider, Collider>(x, y);
                        s_pairs[key] = kv;
                        enters.Add(kv);
                    }
                }
            }
            List<KeyValuePair<Collider, Collider>> exits = new List<KeyValuePair<Collider, Collider>>();
            List<KeyValuePair<Collider, Collider>> stays = new List<KeyValuePair<Collider, Collider>>();
            foreach (KeyValuePair<long, KeyValuePair<Collider, Collider>> kv in new List<KeyValuePair<long, KeyValuePair<Collider, Collider>>>(s_pairs))
            {
                if (now.Contains(kv.Key)) { if (!enters.Contains(kv.Value)) stays.Add(kv.Value); continue; }
                s_pairs.Remove(kv.Key);
                Collider x = kv.Value.Key, y = kv.Value.Value;
                // as in the engine, a pair that ends because one side was destroyed or switched off sends nothing
                if (Valid(x) && Valid(y)) exits.Add(kv.Value);
            }
            foreach (KeyValuePair<Collider, Collider> p in exits) Send(p, "OnTriggerExit");
            foreach (KeyValuePair<Collider, Collider> p in enters) Send(p, "OnTriggerEnter");
            foreach (KeyValuePair<Collider, Collider> p in stays) Send(p, "OnTriggerStay");
        }

        static bool Valid(Collider c) { return !c.m_destroyed && c.m_enabled && c.m_go.m_live && !c.m_go.m_pendingDestroy; }

        static void Send(KeyValuePair<Collider, Collider> p, string msg)
        {
            SendTo(p.Key, p.Value, msg);
            SendTo(p.Value, p.Key, msg);
        }
        static void SendTo(Collider self, Collider other, string msg)
        {
            if (!Valid(self) || other.m_destroyed) return;
            Messages.Deliver(self.m_go, msg, other, true);
            Rigidbody rb = self.attachedRigidbody;
            if (rb != null && !ReferenceEquals(rb.m_go, self.m_go) && rb.m_go.m_live && !rb.m_go.m_destroyed) Messages.Deliver(rb.m_go, msg, other, true);
        }

        static bool Overlap(Shape a, Shape b)
        {
            if (a.sphere && b.sphere)
            {
                float r = a.radius + b.radius;
                return (a.center - b.center).sqrMagnitude <= r * r;
            }
            if (a.sphere) return SphereBox(a, b);
            if (b.sphere) return SphereBox(b, a);
            // Each box is tested by its world axis-aligned bounds, so a rotated box overlaps more
            // than its true shape. Unity tests the rotated box itself.
            return true; // two boxes: their bounds already overlap
        }
        static bool SphereBox(Shape s, Shape box)
        {
            Vector3 q = new Vector3(Mathf.Clamp(s.center.x, box.min.x, box.max.x), Mathf.Clamp(s.center.y, box.min.y, box.max.y), Mathf.Clamp(s.center.z, box.min.z, box.max.z));
            return (q - s.center).sqrMagnitude <= s.radius * s.radius;
        }
    }
}
