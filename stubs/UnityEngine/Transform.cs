// Stand-in for the Unity engine's Transform and RectTransform: position and rotation in a parent
// chain (no scale), turning about a point, looking at a target; a RectTransform only holds its size.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Transform parent { get; private set; }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 p = position;
            Quaternion r = rotation;
            if (parent != null) parent.children.Remove(this);
            parent = newParent;
            if (parent != null) parent.children.Add(this);
            if (worldPositionStays) { position = p; rotation = r; }
        }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
            set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }

        public void LookAt(Transform target)
        {
            Vector3 look = target.position - position;
            if (look.magnitude > 1e-6f) rotation = Quaternion.LookRotation(look, Vector3.up);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta, offsetMin, offsetMax;
        /// <summary>
        /// This rect is sizeDelta placed at the origin. In Unity the size also depends on the
        /// anchors, and x and y depend on the pivot.
        /// </summary>
        public Rect rect { get { return new Rect(0, 0, sizeDelta.x, sizeDelta.y); } }
    }
}
