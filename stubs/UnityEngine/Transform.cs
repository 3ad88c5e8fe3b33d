// Stand-in for the Unity engine, which is not rebuilt: position, rotation about z, scale and the
// parent/child hierarchy. Moving a parent moves its children.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps a parent/child tree in which a world position is the parent's world position plus the
    /// local offset. Unlike Unity, a parent's rotation and scale therefore neither turn nor scale
    /// its children, and a child's rotation is its own, not combined with its parent's.
    /// </summary>
    public sealed class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 localPosition;
        private Transform parentTransform;

        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        internal Transform Root => parentTransform == null ? this : parentTransform.Root;

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value);
        }

        public Vector3 right
        {
            get => rotation * Vector3.right;
            set => rotation = Quaternion.Euler(0, 0, (float)(Math.Atan2(value.y, value.x) * 180 / Math.PI));
        }

        public Vector3 up => rotation * Vector3.up;
        public Vector3 forward => rotation * Vector3.forward;

        public Transform parent
        {
            get => parentTransform;
            set => SetParent(value);
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public int GetSiblingIndex() => parentTransform == null ? 0 : parentTransform.children.IndexOf(this);

        public void SetParent(Transform newParent) => SetParent(newParent, true);

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            bool wasLive = gameObject.IsLive;
            Vector3 world = position;
            GameObject root = Root.gameObject;
            if (parentTransform == null) root.sceneData?.roots.Remove(gameObject);
            else parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent == null)
            {
                gameObject.sceneData = root.sceneData;
                gameObject.sceneData?.roots.Add(gameObject);
            }
            else newParent.children.Add(this);
            if (worldPositionStays) position = world;
            if (wasLive != gameObject.IsLive) Engine.Activate(gameObject, !wasLive);
        }

        /// <summary>A descendant by name or path ("a/b"), inactive ones included.</summary>
        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                current = current.children.Find(c => c.name == part);
                if (current == null) return null;
            }
            return current;
        }

        /// <summary>Moves in local space.</summary>
        public void Translate(Vector3 translation) => position += rotation * translation;

        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
    }
}
