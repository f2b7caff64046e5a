// Stand-in for the Unity engine's Component, Behaviour and MonoBehaviour (component access, messages,
// coroutines, Invoke), written for this project so the game runs headless. It is not the engine itself.
// Lifecycle methods (Awake, Start, Update, ...) are found on the game's classes by reflection, so none of
// them is declared here.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_go;

        public GameObject gameObject { get { return m_go; } }
        public Transform transform { get { return m_go == null ? null : m_go.transform; } }
        public override string name { get { return (object)m_go == null ? "" : m_go.name; } set { if ((object)m_go != null) m_go.name = value; } }
        public string tag { get { return m_go.tag; } set { m_go.tag = value; } }
        public bool CompareTag(string t) { return m_go.tag == t; }

        public Component GetComponent(Type type) { return m_go.GetComponent(type); }
        public T GetComponent<T>() { return m_go.GetComponent<T>(); }
        public Component GetComponent(string type) { return m_go.GetComponent(type); }
        public Component[] GetComponents(Type type) { return m_go.GetComponents(type); }
        public T[] GetComponents<T>() { return m_go.GetComponents<T>(); }
        public Component GetComponentInChildren(Type type) { return m_go.GetComponentInChildren(type); }
        public T GetComponentInChildren<T>() { return m_go.GetComponentInChildren<T>(); }
        public Component[] GetComponentsInChildren(Type type) { return m_go.GetComponentsInChildren(type); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return m_go.GetComponentsInChildren(type, includeInactive); }
        public T[] GetComponentsInChildren<T>() { return m_go.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_go.GetComponentsInChildren<T>(includeInactive); }

        public Animation animation { get { return m_go.animation; } }
        public Collider collider { get { return m_go.collider; } }
        public Rigidbody rigidbody { get { return m_go.rigidbody; } }
        public AudioSource audio { get { return m_go.audio; } }
        public Camera camera { get { return m_go.camera; } }
        public Renderer renderer { get { return m_go.renderer; } }
        public GUIText guiText { get { return m_go.guiText; } }
        public ParticleEmitter particleEmitter { get { return m_go.particleEmitter; } }

        public void SendMessage(string methodName) { m_go.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { m_go.SendMessage(methodName, value); }
        public void SendMessage(string methodName, SendMessageOptions options) { m_go.SendMessage(methodName, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { m_go.SendMessage(methodName, value, options); }
        public void BroadcastMessage(string methodName) { m_go.BroadcastMessage(methodName); }
        public void BroadcastMessage(string methodName, object parameter) { m_go.BroadcastMessage(methodName, parameter); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { m_go.BroadcastMessage(methodName, options); }
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { m_go.BroadcastMessage(methodName, parameter, options); }
        public void SendMessageUpwards(string methodName) { m_go.SendMessageUpwards(methodName); }
        public void SendMessageUpwards(string methodName, object value) { m_go.SendMessageUpwards(methodName, value); }
        public void SendMessageUpwards(string methodName, SendMessageOptions options) { m_go.SendMessageUpwards(methodName, options); }
        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) { m_go.SendMessageUpwards(methodName, value, options); }
    }

    public class Behaviour : Component
    {
        internal bool m_enabled = true;
        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                Engine.EnabledChanged(this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_awoken, m_started, m_onEnabled;

        public Coroutine StartCoroutine(IEnumerator routine) { return Coroutines.Start(this, routine, null); }
        public Coroutine StartCoroutine_Auto(IEnumerator routine) { return Coroutines.Start(this, routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null, false); }
        public Coroutine StartCoroutine(string methodName, object value) { return StartCoroutine(methodName, value, true); }
        Coroutine StartCoroutine(string methodName, object value, bool hasValue)
        {
            object r;
            if (!Messages.InvokeOn(this, methodName, value, hasValue, out r, false))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            IEnumerator e = r as IEnumerator;
            return e == null ? null : Coroutines.Start(this, e, methodName);
        }
        public void StopCoroutine(string methodName) { Coroutines.Stop(this, methodName); }
        public void StopCoroutine(IEnumerator routine) { Coroutines.Stop(this, routine); }
        public void StopCoroutine(Coroutine routine) { Coroutines.Stop(this, routine); }
        public void StopAllCoroutines() { Coroutines.StopAll(this); }

        public void Invoke(string methodName, float time) { Coroutines.Start(this, InvokeRoutine(methodName, time, -1f), "\u0001Invoke:" + methodName); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Coroutines.Start(this, InvokeRoutine(methodName, time, repeatRate), "\u0001Invoke:" + methodName); }
        public void CancelInvoke() { Coroutines.StopInvokes(this, null); }
        public void CancelInvoke(string methodName) { Coroutines.StopInvokes(this, methodName); }
        public bool IsInvoking(string methodName) { return Coroutines.IsRunning(this, "\u0001Invoke:" + methodName); }
        IEnumerator InvokeRoutine(string methodName, float time, float repeat)
        {
            if (time > 0f) yield return new WaitForSeconds(time); else yield return null;
            do
            {
                object r;
                if (!Messages.InvokeOn(this, methodName, null, false, out r, true))
                    Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
                if (repeat < 0f) yield break;
                if (repeat > 0f) yield return new WaitForSeconds(repeat); else yield return null;
            } while (true);
        }

        public static void print(object message) { Debug.Log(message); }
    }
}
