// Stand-in for the Unity engine, which is not rebuilt: bodies move by their velocity and drag slows
// them, with no contact detection (the host sends trigger and collision messages); casts and
// overlaps are plain box geometry over enabled colliders of live objects on the masked layers.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public float drag;

        public float rotation
        {
            get => transform.eulerAngles.z;
            set => transform.eulerAngles = new Vector3(0, 0, value);
        }

        /// <summary>A unit mass pushed for one frame.</summary>
        public void AddForce(Vector2 force) => velocity += force * Time.deltaTime;

        /// <summary>
        /// The body moves at once here, where Unity moves it at the next physics step.
        /// </summary>
        public void MovePosition(Vector2 position) => transform.position = new Vector3(position.x, position.y, transform.position.z);

        internal void Simulate(float deltaTime)
        {
            // gravityScale is never read, so bodies fall under no gravity here, where Unity adds
            // gravity times gravityScale.
            transform.position += (Vector3)(velocity * deltaTime);
            velocity *= 1 / (1 + drag * deltaTime);
        }
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        internal abstract Vector2 HalfSize { get; }
        internal Vector2 Center => (Vector2)transform.position + offset;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal override Vector2 HalfSize => size / 2;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        /// <summary>
        /// Casts and overlaps treat a circle as the square around it, where Unity tests the circle
        /// itself.
        /// </summary>
        internal override Vector2 HalfSize => new Vector2(radius, radius);
    }

    public class Collision2D
    {
        public Collider2D collider { get; }
        public GameObject gameObject => collider.gameObject;

        /// <summary>The host's side: a contact with the given collider.</summary>
        public Collision2D(Collider2D collider) { this.collider = collider; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;

        public Transform transform => collider?.transform;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public struct LayerMask
    {
        private static readonly string[] names = { "Default", null, null, null, null, null, null, null, "Interactable", "Tilemap", null, "Minigame" };

        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };

        public static int NameToLayer(string layerName) => Array.IndexOf(names, layerName);

        public static int GetMask(params string[] layerNames) => layerNames.Sum(n => 1 << NameToLayer(n));
    }

    public static class Physics2D
    {
        public static RaycastHit2D BoxCast(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance, int layerMask)
        {
            RaycastHit2D nearest = default;
            foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
            {
                if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                // The angle is ignored, so the cast box is always axis-aligned, where Unity
                // rotates it by the angle.
                float? hit = Sweep(origin, direction.normalized, distance, c.Center, c.HalfSize + size / 2);
                if (hit != null && (nearest.collider == null || hit < nearest.distance))
                    nearest = new RaycastHit2D { collider = c, distance = hit.Value };
            }
            return nearest;
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) =>
            BoxCast(origin, Vector2.zero, 0, direction, distance, layerMask);

        public static Collider2D OverlapBox(Vector2 point, Vector2 size, float angle, int layerMask) =>
            BoxCast(point, size, angle, Vector2.zero, 0, layerMask).collider;

        /// <summary>Where a ray first meets a box (0 when it starts inside), or null.</summary>
        private static float? Sweep(Vector2 origin, Vector2 direction, float distance, Vector2 center, Vector2 half)
        {
            float enter = 0, exit = distance;
            float[] o = { origin.x, origin.y }, d = { direction.x, direction.y }, min = { center.x - half.x, center.y - half.y }, max = { center.x + half.x, center.y + half.y };
            for (int axis = 0; axis < 2; axis++)
            {
                if (d[axis] == 0)
                {
                    if (o[axis] < min[axis] || o[axis] > max[axis]) return null;
                    continue;
                }
                float t1 = (min[axis] - o[axis]) / d[axis], t2 = (max[axis] - o[axis]) / d[axis];
                enter = Math.Max(enter, Math.Min(t1, t2));
                exit = Math.Min(exit, Math.Max(t1, t2));
            }
            return enter <= exit ? enter : (float?)null;
        }
    }
}
