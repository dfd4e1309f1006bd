// Stand-in for the engine's 2D colliders: circles and boxes placed by the transform's position and world scale (rotation is ignored).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // A collider's world shape: a circle (center, radius) or an upright box (center, half size).
    internal struct Shape2D
    {
        public bool circle;
        public Vector2 center, half;
        public float radius;
    }

    public abstract class Collider2D : Behaviour
    {
        internal static readonly List<Collider2D> all = new List<Collider2D>();

        public bool isTrigger;
        public Vector2 offset;

        protected Collider2D() { all.Add(this); }

        internal bool Live => this != null && enabled && gameObject.activeInHierarchy;
        internal Rigidbody2D body => GetComponentInParent<Rigidbody2D>();

        internal abstract Shape2D Shape();

        internal Vector2 WorldCenter()
        {
            var s = transform.lossyScale;
            var p = transform.position;
            return new Vector2(p.x + offset.x * s.x, p.y + offset.y * s.y);
        }

        internal bool Contains(Vector2 p)
        {
            var s = Shape();
            var d = p - s.center;
            return s.circle ? d.sqrMagnitude <= s.radius * s.radius
                : Math.Abs(d.x) <= s.half.x && Math.Abs(d.y) <= s.half.y;
        }

        // The contacts this collider has now with colliders that are not triggers.
        public int GetContacts(ContactPoint2D[] contacts) => Physics2D.ContactsOf(this, contacts);
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override Shape2D Shape()
        {
            var s = transform.lossyScale;
            float r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
            return new Shape2D { circle = true, center = WorldCenter(), radius = r, half = new Vector2(r, r) };
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);

        internal override Shape2D Shape()
        {
            var s = transform.lossyScale;
            return new Shape2D { center = WorldCenter(), half = new Vector2(Math.Abs(size.x * s.x) / 2f, Math.Abs(size.y * s.y) / 2f) };
        }
    }
}
