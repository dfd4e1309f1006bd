// Stand-in for the engine's 2D contact data: Collision2D, ContactPoint2D and RaycastHit2D.
using System;

namespace UnityEngine
{
    public struct ContactPoint2D
    {
        internal ContactPoint2D(Vector2 point, Vector2 normal) { this.point = point; this.normal = normal; }

        public Vector2 point { get; }
        // Points away from the collider that was hit, towards the one that receives the message.
        public Vector2 normal { get; }
    }

    public class Collision2D
    {
        internal Collision2D(Collider2D collider, Collider2D otherCollider, ContactPoint2D contact)
        {
            this.collider = collider;
            this.otherCollider = otherCollider;
            contacts = new[] { contact };
        }

        // The collider that was hit.
        public Collider2D collider { get; }
        // The collider of the object that receives the message.
        public Collider2D otherCollider { get; }
        public GameObject gameObject => collider.body != null ? collider.body.gameObject : collider.gameObject;
        public Transform transform => gameObject.transform;
        public ContactPoint2D[] contacts { get; }

        public int GetContacts(ContactPoint2D[] contacts)
        {
            int n = Math.Min(contacts.Length, this.contacts.Length);
            Array.Copy(this.contacts, contacts, n);
            return n;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; set; }
        public Transform transform => collider == null ? null : collider.body != null ? collider.body.transform : collider.transform;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }
}
