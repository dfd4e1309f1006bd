// Stand-in for the engine's Rigidbody2D: moves by its velocity, the forces added and gravity at each fixed step.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic = 0, Kinematic = 1, Static = 2 }

    public class PhysicsMaterial2D : Object { }

    public class Rigidbody2D : Component
    {
        internal static readonly List<Rigidbody2D> all = new List<Rigidbody2D>();

        public Vector2 velocity;
        public float angularVelocity;
        public float gravityScale = 1f;
        public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;
        public PhysicsMaterial2D sharedMaterial;
        internal const float mass = 1f;
        Vector2 force;

        public Rigidbody2D() { all.Add(this); }

        public void AddForce(Vector2 force) { if (bodyType == RigidbodyType2D.Dynamic) this.force += force; }

        internal bool Live => this != null && gameObject.activeInHierarchy;

        // A body whose object is inactive is out of the simulation, and comes back at rest.
        internal void Rest() { velocity = Vector2.zero; angularVelocity = 0f; force = Vector2.zero; }

        internal void Step(float dt)
        {
            if (bodyType == RigidbodyType2D.Dynamic)
                velocity += (Physics2D.gravity * gravityScale + force / mass) * dt;
            force = Vector2.zero;
            if (bodyType == RigidbodyType2D.Static) return;
            var p = transform.position;
            transform.position = new Vector3(p.x + velocity.x * dt, p.y + velocity.y * dt, p.z);
        }
    }
}
