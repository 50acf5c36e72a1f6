// Stand-in for UnityEngine.Transform: a node in the object tree with a local position, rotation
// and scale; world values are worked out through the parents.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parent_;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return parent_; } set { SetParent(value); } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        internal void TakePlaceOf(Transform old)
        {
            localPosition = old.localPosition; localRotation = old.localRotation; localScale = old.localScale;
            parent_ = old.parent_;
            if (parent_ != null) parent_.children[parent_.children.IndexOf(old)] = this;
            children.AddRange(old.children);
            foreach (Transform child in children) child.parent_ = this;
        }

        public void SetParent(Transform newParent) { SetParent(newParent, true); }
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 p = position, s = lossyScale;
            Quaternion r = rotation;
            parent_?.children.Remove(this);
            parent_ = newParent;
            newParent?.children.Add(this);
            if (!worldPositionStays) return;
            // The world position, rotation and scale stay.
            position = p;
            rotation = r;
            Vector3 ps = parent_ == null ? Vector3.one : parent_.lossyScale;
            localScale = new Vector3(ps.x == 0 ? 0 : s.x / ps.x, ps.y == 0 ? 0 : s.y / ps.y, ps.z == 0 ? 0 : s.z / ps.z);
        }

        public Vector3 position
        {
            get { return parent_ == null ? localPosition : parent_.TransformPoint(localPosition); }
            set { localPosition = parent_ == null ? value : parent_.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return parent_ == null ? localRotation : parent_.rotation * localRotation; }
            set { localRotation = parent_ == null ? value : Quaternion.Inverse(parent_.rotation) * value; }
        }
        /// <summary>
        /// Unity's Transform.lossyScale is public. In this stub it is private and only feeds the
        /// world-space position, rotation and scale sums.
        /// </summary>
        Vector3 lossyScale { get { return parent_ == null ? localScale : Vector3.Scale(parent_.lossyScale, localScale); } }

        public Vector3 forward { get { return rotation * Vector3.forward; } }

        /// <summary>
        /// Unity's TransformPoint and InverseTransformPoint are public. In this stub both are
        /// private and serve only the position getter and setter.
        /// </summary>
        Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
        Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale, local = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(s.x == 0 ? 0 : local.x / s.x, s.y == 0 ? 0 : local.y / s.y, s.z == 0 ? 0 : local.z / s.z);
        }
        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

        /// <summary>Finds a child by name, or by a path of names separated by '/'.</summary>
        public Transform FindChild(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public void Translate(float x, float y, float z) { position += rotation * new Vector3(x, y, z); }
        public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }
        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 d = worldPosition - position;
            if (d != Vector3.zero) rotation = Quaternion.LookRotation(d, worldUp);
        }
    }
}
