// Stand-in for the Unity engine: position, rotation and scale, with children that follow their
// parent's position and rotation.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        [NonSerialized] internal Transform parentTransform;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        private Quaternion localRot = Quaternion.identity;

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1f, 1f, 1f);

        public Quaternion localRotation
        {
            get { return localRot; }
            set { localRot = value.Sanitized(); }
        }

        public Vector3 position
        {
            // World position ignores the parents' scale in this stub, unlike Unity, where a
            // parent's scale also stretches a child's offset.
            get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
            set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value.Sanitized(); }
        }

        // Keeps the world position and rotation.
        public void SetParent(Transform parent)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            if (parentTransform != null)
                parentTransform.children.Remove(this);
            parentTransform = parent;
            if (parent != null)
                parent.children.Add(this);
            position = worldPosition;
            rotation = worldRotation;
        }

        // Degrees about the object's own axes.
        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            localRotation = localRot * Quaternion.Euler(xAngle, yAngle, zAngle);
        }
    }

    public class RectTransform : Transform
    {
    }
}
