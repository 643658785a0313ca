// Stand-in for the Unity engine: Transform, with world values composed through the parents.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum Space { World, Self }

    public class Transform : Component, IEnumerable
    {
        Vector3 localPositionValue;
        Quaternion localRotationValue = Quaternion.identity;
        Transform parentValue;
        readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get => localPositionValue; set => localPositionValue = value; }
        public Quaternion localRotation { get => localRotationValue; set => localRotationValue = value.normalized; }
        public Vector3 localScale { get; set; } = Vector3.one;

        /// <summary>Setting the parent keeps the world position, rotation and scale.</summary>
        public Transform parent { get => parentValue; set => SetParent(value, true); }
        public Transform root => parentValue == null ? this : parentValue.root;

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            for (Transform t = newParent; t != null; t = t.parentValue)
                if (t == this) return;
            Vector3 worldPosition = position, worldScale = lossyScale;
            Quaternion worldRotation = rotation;
            parentValue?.children.Remove(this);
            parentValue = newParent;
            newParent?.children.Add(this);
            if (!worldPositionStays) return;
            position = worldPosition;
            rotation = worldRotation;
            localScale = newParent == null ? worldScale : Divide(worldScale, newParent.lossyScale);
        }

        public Vector3 position
        {
            get => parentValue == null ? localPositionValue : parentValue.TransformPoint(localPositionValue);
            set => localPositionValue = parentValue == null ? value : parentValue.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parentValue == null ? localRotationValue : parentValue.rotation * localRotationValue;
            set => localRotation = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value;
        }

        /// <summary>
        /// Scales multiply axis by axis here, ignoring rotation; Unity reads the world matrix, so a
        /// child turned 90 degrees under a parent scaled (2, 1, 1) gets (1, 2, 1) there but (2, 1,
        /// 1) here.
        /// </summary>
        public Vector3 lossyScale => parentValue == null ? localScale : Vector3.Scale(parentValue.lossyScale, localScale);
        public Vector3 forward => rotation * Vector3.forward;

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 inParent = localPositionValue + localRotationValue * Vector3.Scale(localScale, point);
            return parentValue == null ? inParent : parentValue.TransformPoint(inParent);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 inParent = parentValue == null ? point : parentValue.InverseTransformPoint(point);
            return Divide(Quaternion.Inverse(localRotationValue) * (inParent - localPositionValue), localScale);
        }

        /// <summary>Moves along the object's own turned axes.</summary>
        public void Translate(Vector3 translation) => position += rotation * translation;
        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));

        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
        {
            if (relativeTo == Space.Self) localRotation = localRotationValue * Quaternion.Euler(eulers);
            else rotation = Quaternion.Euler(eulers) * rotation;
        }

        public void LookAt(Vector3 worldPosition, Vector3 worldUp) => rotation = Quaternion.LookRotation(worldPosition - position, worldUp);

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        static Vector3 Divide(Vector3 a, Vector3 b) =>
            new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
    }
}
