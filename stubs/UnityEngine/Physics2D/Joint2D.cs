// Stand-in for the engine's 2D joints: an enabled joint keeps its body at the same offset from the connected body.
using System.Collections.Generic;

namespace UnityEngine
{
    public abstract class Joint2D : Behaviour
    {
        internal static readonly List<Joint2D> all = new List<Joint2D>();

        public Rigidbody2D connectedBody;
        Rigidbody2D heldTo;
        Vector3 offset;

        protected Joint2D() { all.Add(this); }

        // Called after the bodies moved; the offset is taken when the joint starts holding a body.
        internal void Hold()
        {
            var body = GetComponent<Rigidbody2D>();
            if (!enabled || !gameObject.activeInHierarchy || body == null || connectedBody == null || !connectedBody.Live)
            {
                heldTo = null;
                return;
            }
            if (heldTo != connectedBody)
            {
                heldTo = connectedBody;
                offset = body.transform.position - connectedBody.transform.position;
                return;
            }
            body.transform.position = connectedBody.transform.position + offset;
            body.velocity = connectedBody.velocity;
        }
    }

    public class FixedJoint2D : Joint2D { }
}
