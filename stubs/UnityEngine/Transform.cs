// Stand-in for the Unity engine's Transform (hierarchy, local and world position/rotation/scale, Find,
// Translate, Rotate, LookAt), written for this project so the game runs headless. It is not the engine itself.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps each transform's local position, rotation and scale, and works out every world value
    /// on demand by walking up the parent chain. At each level, position and TransformPoint apply
    /// scale, then rotation, then offset. InverseTransformPoint undoes these steps from the root
    /// down and gives 0 on any axis whose scale is zero. Reparenting is handed to Engine.SetParent,
    /// and movement and rotation write back through the world or local setters.
    /// </summary>
    public enum Space { World = 0, Self = 1 }

    public class Transform : Component, IEnumerable
    {
        internal Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();
        internal Vector3 m_localPosition = Vector3.zero;
        internal Quaternion m_localRotation = Quaternion.identity;
        internal Vector3 m_localScale = Vector3.one;

        // ---- hierarchy ----
        public Transform parent
        {
            get { return m_parent; }
            set { Engine.SetParent(this, value, true); }
        }
        public void SetParent(Transform p) { Engine.SetParent(this, p, true); }
        public void SetParent(Transform p, bool worldPositionStays) { Engine.SetParent(this, p, worldPositionStays); }
        public Transform root { get { Transform t = this; while ((object)t.m_parent != null) t = t.m_parent; return t; } }
        public int childCount { get { return m_children.Count; } }
        public int GetChildCount() { return m_children.Count; }
        public Transform GetChild(int index) { return m_children[index]; }
        public bool IsChildOf(Transform p) { for (Transform t = this; (object)t != null; t = t.m_parent) if (ReferenceEquals(t, p)) return true; return false; }
        public void DetachChildren() { foreach (Transform c in m_children.ToArray()) Engine.SetParent(c, null, true); }
        public IEnumerator GetEnumerator() { return m_children.ToArray().GetEnumerator(); }

        /// <summary>A child (active or not) by name or by path "A/B".</summary>
        public Transform Find(string name)
        {
            if (name == null) return null;
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform next = null;
                foreach (Transform c in t.m_children) if (!c.m_destroyed && c.m_go.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }
        public Transform FindChild(string name) { return Find(name); }

        // ---- local ----
        public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }
        public Quaternion localRotation { get { return m_localRotation; } set { m_localRotation = value; } }
        public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }
        public Vector3 localEulerAngles { get { return m_localRotation.eulerAngles; } set { m_localRotation = Quaternion.Euler(value); } }

        // ---- world ----
        public Vector3 position
        {
            get { return (object)m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
            set { m_localPosition = (object)m_parent == null ? value : m_parent.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return (object)m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
            set { m_localRotation = (object)m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 lossyScale
        {
            get { return (object)m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale); }
        }
        public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
        public Vector3 up { get { return rotation * Vector3.up; } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Matrix4x4 localToWorldMatrix
        {
            get
            {
                // This matrix is built from the world position, rotation and lossyScale, so for a
                // rotated child of a non-uniformly scaled parent it has no shear, unlike Unity,
                // which multiplies the parent's matrix by the child's local TRS.
                Matrix4x4 m = Matrix4x4.TRS(position, rotation, lossyScale);
                return m;
            }
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 r = m_localPosition + m_localRotation * Vector3.Scale(m_localScale, p);
            return (object)m_parent == null ? r : m_parent.TransformPoint(r);
        }
        public Vector3 TransformPoint(float x, float y, float z) { return TransformPoint(new Vector3(x, y, z)); }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if ((object)m_parent != null) p = m_parent.InverseTransformPoint(p);
            Vector3 v = Quaternion.Inverse(m_localRotation) * (p - m_localPosition);
            return new Vector3(Div(v.x, m_localScale.x), Div(v.y, m_localScale.y), Div(v.z, m_localScale.z));
        }
        static float Div(float a, float b) { return b == 0f ? 0f : a / b; }
        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
        public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }

        // ---- movement ----
        public void Translate(Vector3 t) { Translate(t, Space.Self); }
        public void Translate(Vector3 t, Space relativeTo)
        {
            if (relativeTo == Space.World) position = position + t;
            else position = position + rotation * t;
        }
        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }
        public void Translate(float x, float y, float z, Space relativeTo) { Translate(new Vector3(x, y, z), relativeTo); }
        public void Translate(Vector3 t, Transform relativeTo)
        {
            position = position + ((object)relativeTo == null ? t : relativeTo.TransformDirection(t));
        }

        public void Rotate(Vector3 eulers) { Rotate(eulers, Space.Self); }
        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            Quaternion q = Quaternion.Euler(eulers.x, eulers.y, eulers.z);
            if (relativeTo == Space.Self) m_localRotation = m_localRotation * q;
            else rotation = q * rotation;
        }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z), Space.Self); }
        public void Rotate(float x, float y, float z, Space relativeTo) { Rotate(new Vector3(x, y, z), relativeTo); }
        public void Rotate(Vector3 axis, float angle) { m_localRotation = m_localRotation * Quaternion.AngleAxis(angle, axis); }

        public void LookAt(Transform target) { if ((object)target != null) LookAt(target.position, Vector3.up); }
        public void LookAt(Transform target, Vector3 worldUp) { if ((object)target != null) LookAt(target.position, worldUp); }
        public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 d = worldPosition - position;
            if (d.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(d, worldUp);
        }
    }
}
