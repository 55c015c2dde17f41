// Stand-in for the Unity engine (UnityEngine.Transform): position, rotation, scale and the tree.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Stores only local position, rotation and scale; every world value (position, rotation,
    /// lossyScale, both matrices, TransformPoint) is recomputed by recursing up parentT on each
    /// read, and the world setters convert back through the parent's inverse. SetParent records the
    /// world pose and activeInHierarchy, then moves this object from the old parent's children list
    /// to the new one. If worldPositionStays, it restores that pose, and then it passes the old
    /// activity state to Lifecycle. A new parent that is this object or one of its descendants
    /// throws. Find matches one child name per path segment, skipping empty segments and destroyed
    /// children.
    /// </summary>
    public class Transform : Component
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        private Vector3 m_LocalPosition = Vector3.zero;
        private Quaternion m_LocalRotation = Quaternion.identity;
        private Vector3 m_LocalScale = Vector3.one;

        internal Transform() { }

        public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
        public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; } }
        public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }

        public Vector3 localEulerAngles
        {
            get { return m_LocalRotation.eulerAngles; }
            set { m_LocalRotation = Quaternion.Euler(value); }
        }

        public Quaternion rotation
        {
            get { return parentT == null ? m_LocalRotation : parentT.rotation * m_LocalRotation; }
            set { m_LocalRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 position
        {
            get { return parentT == null ? m_LocalPosition : parentT.TransformPoint(m_LocalPosition); }
            set { m_LocalPosition = parentT == null ? value : parentT.InverseTransformPoint(value); }
        }

        public Vector3 lossyScale
        {
            get { return parentT == null ? m_LocalScale : Vector3.Scale(parentT.lossyScale, m_LocalScale); }
        }


        public Matrix4x4 localToWorldMatrix
        {
            get
            {
                Matrix4x4 local = Matrix4x4.TRS(m_LocalPosition, m_LocalRotation, m_LocalScale);
                return parentT == null ? local : parentT.localToWorldMatrix * local;
            }
        }

        public Matrix4x4 worldToLocalMatrix
        {
            get
            {
                Vector3 s = m_LocalScale;
                Matrix4x4 inv = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Inv(s.x), Inv(s.y), Inv(s.z)))
                    * Matrix4x4.TRS(Vector3.zero, Quaternion.Inverse(m_LocalRotation), Vector3.one)
                    * Matrix4x4.TRS(-m_LocalPosition, Quaternion.identity, Vector3.one);
                return parentT == null ? inv : inv * parentT.worldToLocalMatrix;
            }
        }

        private static float Inv(float f) { return f == 0f ? 0f : 1f / f; }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 local = m_LocalRotation * Vector3.Scale(m_LocalScale, p) + m_LocalPosition;
            return parentT == null ? local : parentT.TransformPoint(local);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (parentT != null)
                p = parentT.InverseTransformPoint(p);
            Vector3 r = Quaternion.Inverse(m_LocalRotation) * (p - m_LocalPosition);
            return new Vector3(r.x * Inv(m_LocalScale.x), r.y * Inv(m_LocalScale.y), r.z * Inv(m_LocalScale.z));
        }

        /// <summary>Turns by eulers degrees about the object's own axes.</summary>
        public void Rotate(Vector3 eulers)
        {
            m_LocalRotation = m_LocalRotation * Quaternion.Euler(eulers);
        }

        public Transform parent
        {
            get { return parentT; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get { Transform t = this; while (t.parentT != null) t = t.parentT; return t; }
        }

        public int childCount { get { return children.Count; } }

        public void SetParent(Transform p) { SetParent(p, true); }

        /// <summary>Moves this object under p (at the end of its children); OnEnable/OnDisable run if that changes activeInHierarchy.</summary>
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentT)
                return;
            for (Transform t = p; t != null; t = t.parentT)
                if (t == this)
                    throw new InvalidOperationException("SetParent would make a loop");
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            bool before = gameObject.activeInHierarchy;
            if (parentT != null)
                parentT.children.Remove(this);
            parentT = p;
            if (p != null)
                p.children.Add(this);
            if (worldPositionStays)
            {
                rotation = rot;
                position = pos;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                m_LocalScale = new Vector3(scale.x * Inv(ps.x), scale.y * Inv(ps.y), scale.z * Inv(ps.z));
            }
            Lifecycle.HierarchyActiveChanged(gameObject, before);
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public int GetSiblingIndex()
        {
            return parentT == null ? Lifecycle.RootIndex(gameObject) : parentT.children.IndexOf(this);
        }

        /// <summary>The descendant at path "a/b/c" (names, inactive objects included), or null.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                if (part.Length == 0)
                    continue;
                Transform next = null;
                foreach (Transform c in t.children)
                {
                    if (c.gameObject.name == part && !c.destroyed)
                    {
                        next = c;
                        break;
                    }
                }
                if (next == null)
                    return null;
                t = next;
            }
            return t;
        }

        public Transform FindChild(string path)
        {
            return Find(path);
        }
    }
}
