// Stand-in for the Unity engine's 2D physics, plainly: no gravity, colliders are boxes that do not block,
// bodies move by their velocity, and Host tells the colliders that meet.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }
    public enum ForceMode { Force, VelocityChange }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;
        public float drag;
        Vector2? target;

        public Vector2 position
        {
            get => transform.position;
            set => transform.position = new Vector3(value.x, value.y, transform.position.z);
        }

        public void MovePosition(Vector2 point) => target = point;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) =>
            velocity += force * (mode == ForceMode2D.Impulse ? 1 : Time.fixedDeltaTime) / mass;

        internal void Move(float step)
        {
            if (target is Vector2 t) position = t;
            target = null;
            position += velocity * step;
            velocity *= 1 / (1 + drag * step);
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;

        public void AddForce(Vector3 force, ForceMode mode) =>
            velocity += mode == ForceMode.VelocityChange ? force : force * Time.fixedDeltaTime;

        internal void Move(float step) => transform.position += velocity * step;
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public struct ContactPoint2D
    {
        // Points from the other side toward this one.
        public Vector2 normal { get; internal set; }
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public Vector2 relativeVelocity { get; internal set; }
        public ContactPoint2D[] contacts { get; internal set; }
        public ContactPoint2D GetContact(int index) => contacts[index];
    }

    public static class Physics2D
    {
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask) =>
            Query(layerMask, c =>
            {
                // Each collider is tested as an axis-aligned box of its size at its transform's
                // position, with no offset, rotation or scale, unlike a Unity BoxCollider2D, which
                // applies all three.
                Vector2 centre = c.transform.position, half = c.size / 2;
                Vector2 near = new Vector2(Math.Clamp(point.x, centre.x - half.x, centre.x + half.x), Math.Clamp(point.y, centre.y - half.y, centre.y + half.y));
                return (near - point).sqrMagnitude <= radius * radius;
            });

        /// <summary>
        /// This stub ignores the angle argument, so the box stays axis-aligned, unlike Unity, which
        /// rotates it by that angle.
        /// </summary>
        public static Collider2D[] OverlapBoxAll(Vector2 point, Vector2 size, float angle, int layerMask) =>
            Query(layerMask, c => Meet(c.transform.position, c.size, point, size));

        static Collider2D[] Query(int layerMask, Func<BoxCollider2D, bool> hit) =>
            Colliders().FindAll(c => (layerMask >> c.gameObject.layer & 1) != 0 && hit(c)).ToArray();

        // The enabled colliders of active objects.
        internal static List<BoxCollider2D> Colliders()
        {
            List<BoxCollider2D> found = new List<BoxCollider2D>();
            foreach (GameObject go in Host.Live())
                foreach (Component c in go.components)
                    if (c is BoxCollider2D box && box.enabled) found.Add(box);
            return found;
        }

        internal static bool Meet(BoxCollider2D a, BoxCollider2D b) => Meet(a.transform.position, a.size, b.transform.position, b.size);

        static bool Meet(Vector2 a, Vector2 sizeA, Vector2 b, Vector2 sizeB) =>
            Math.Abs(a.x - b.x) < (sizeA.x + sizeB.x) / 2 && Math.Abs(a.y - b.y) < (sizeA.y + sizeB.y) / 2;
    }
}
