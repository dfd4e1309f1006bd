// Stand-in for the engine's 2D physics: integrates the bodies, keeps joints, reports contacts as they start, answers ray and point queries.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Physics2D
    {
        /// <summary>
        /// Gravity is fixed and internal in this stub, while Unity's Physics2D.gravity is a public
        /// property that scripts can set.
        /// </summary>
        internal static readonly Vector2 gravity = new Vector2(0f, -9.81f);

        // Pairs touching after the last step, with the contact as the first collider sees it.
        static Dictionary<(Collider2D, Collider2D), (ContactPoint2D contact, bool trigger)> touching =
            new Dictionary<(Collider2D, Collider2D), (ContactPoint2D, bool)>();

        [ModuleInitializer]
        internal static void Hook()
        {
            Host.PhysicsStep += Step;
            Host.BeforeUpdate += RestInactive;
        }

        static void RestInactive()
        {
            foreach (var b in Rigidbody2D.all)
                if (Alive(b) && !b.Live) b.Rest();
        }

        static bool Alive(Component c) => c != null && !c.gameObject.IsAsset;

        internal static List<Collider2D> LiveColliders()
        {
            Collider2D.all.RemoveAll(c => c == null);
            return Collider2D.all.Where(c => c.Live && !c.gameObject.IsAsset).ToList();
        }

        internal static void Step(float dt)
        {
            Rigidbody2D.all.RemoveAll(b => b == null);
            foreach (var b in Rigidbody2D.all.ToArray())
                if (Alive(b) && b.Live) b.Step(dt);
            Joint2D.all.RemoveAll(j => j == null);
            foreach (var j in Joint2D.all.ToArray())
                if (Alive(j)) j.Hold();
            Collide();
        }

        static void Collide()
        {
            var colliders = LiveColliders();
            var bodies = colliders.Select(c => c.body).ToArray();
            var shapes = colliders.Select(c => c.Shape()).ToArray();
            var now = new Dictionary<(Collider2D, Collider2D), (ContactPoint2D, bool)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Rigidbody2D bi = bodies[i], bj = bodies[j];
                    if (bi == null && bj == null || bi == bj) continue;
                    bool trigger = colliders[i].isTrigger || colliders[j].isTrigger;
                    // Solid contacts need a dynamic body on one side.
                    if (!trigger && !IsDynamic(bi) && !IsDynamic(bj)) continue;
                    if (!Overlap(shapes[i], shapes[j])) continue;
                    // Each pair gets a single contact point in this stub, where Unity can report
                    // two for shapes that meet along an edge.
                    now[(colliders[i], colliders[j])] = (Contact(shapes[i], shapes[j]), trigger);
                }
            // Only contacts that start are reported. OnCollisionStay2D, OnCollisionExit2D,
            // OnTriggerStay2D and OnTriggerExit2D are never sent here, unlike Unity, which sends
            // them while a pair stays in touch and when it parts.
            var started = now.Where(p => !touching.ContainsKey(p.Key)).ToList();
            touching = now;
            foreach (var p in started)
            {
                var (a, b) = p.Key;
                var (contact, trigger) = p.Value;
                if (trigger)
                {
                    Send(a, "OnTriggerEnter2D", b);
                    Send(b, "OnTriggerEnter2D", a);
                }
                else
                {
                    Send(a, "OnCollisionEnter2D", new Collision2D(b, a, contact));
                    Send(b, "OnCollisionEnter2D", new Collision2D(a, b, new ContactPoint2D(contact.point, -contact.normal)));
                }
            }
        }

        static bool IsDynamic(Rigidbody2D b) => b != null && b.bodyType == RigidbodyType2D.Dynamic;

        // The message goes to the collider's object and, when another one holds its body, to that one too.
        static void Send(Collider2D to, string message, object arg)
        {
            if (to == null) return;
            var go = to.gameObject;
            var body = to.body;
            go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
            if (body != null && body.gameObject != go)
                body.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
        }

        static bool Overlap(Shape2D a, Shape2D b)
        {
            var d = a.center - b.center;
            if (a.circle && b.circle) return d.sqrMagnitude < (a.radius + b.radius) * (a.radius + b.radius);
            if (!a.circle && !b.circle) return Math.Abs(d.x) < a.half.x + b.half.x && Math.Abs(d.y) < a.half.y + b.half.y;
            var (circle, box) = a.circle ? (a, b) : (b, a);
            return (circle.center - Closest(box, circle.center)).sqrMagnitude < circle.radius * circle.radius;
        }

        static Vector2 Closest(Shape2D box, Vector2 p) => new Vector2(
            Math.Clamp(p.x, box.center.x - box.half.x, box.center.x + box.half.x),
            Math.Clamp(p.y, box.center.y - box.half.y, box.center.y + box.half.y));

        // The contact as a sees it: the normal points from b towards a.
        static ContactPoint2D Contact(Shape2D a, Shape2D b)
        {
            var d = a.center - b.center;
            if (a.circle && b.circle)
            {
                var n = d.sqrMagnitude > 0f ? d.normalized : new Vector2(0f, 1f);
                return new ContactPoint2D((a.center - n * a.radius + b.center + n * b.radius) / 2f, n);
            }
            if (a.circle != b.circle)
            {
                var (circle, box) = a.circle ? (a, b) : (b, a);
                var q = Closest(box, circle.center);
                var out_ = circle.center - q;
                if (out_.sqrMagnitude > 0f) return new ContactPoint2D(q, a.circle ? out_.normalized : -out_.normalized);
            }
            // Boxes (or a circle whose center is inside the box): the middle of the overlap, normal along the shallower axis.
            float minX = Math.Max(a.center.x - a.half.x, b.center.x - b.half.x), maxX = Math.Min(a.center.x + a.half.x, b.center.x + b.half.x);
            float minY = Math.Max(a.center.y - a.half.y, b.center.y - b.half.y), maxY = Math.Min(a.center.y + a.half.y, b.center.y + b.half.y);
            var normal = maxX - minX < maxY - minY ? new Vector2(d.x < 0f ? -1f : 1f, 0f) : new Vector2(0f, d.y < 0f ? -1f : 1f);
            return new ContactPoint2D(new Vector2((minX + maxX) / 2f, (minY + maxY) / 2f), normal);
        }

        internal static int ContactsOf(Collider2D collider, ContactPoint2D[] contacts)
        {
            int n = 0;
            foreach (var p in touching)
            {
                if (n == contacts.Length) break;
                if (p.Value.trigger) continue;
                if (p.Key.Item1 == collider) contacts[n++] = p.Value.contact;
                else if (p.Key.Item2 == collider) contacts[n++] = new ContactPoint2D(p.Value.contact.point, -p.Value.contact.normal);
            }
            return n;
        }

        /// <summary>
        /// The hit gets only its collider and point; its normal, distance and fraction stay at
        /// their defaults, while Unity fills them in.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var hit = new RaycastHit2D();
            if (direction.sqrMagnitude == 0f) return hit;
            var dir = direction.normalized;
            float best = distance;
            foreach (var c in LiveColliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                float t = Entry(c.Shape(), origin, dir);
                if (t < 0f || t > best) continue;
                best = t;
                hit.collider = c;
                hit.point = origin + dir * t;
            }
            return hit;
        }

        // Distance along the ray where it enters the shape (0 when it starts inside), or -1 when it misses.
        static float Entry(Shape2D s, Vector2 o, Vector2 d)
        {
            var m = o - s.center;
            if (s.circle)
            {
                float b = m.x * d.x + m.y * d.y, c = m.sqrMagnitude - s.radius * s.radius;
                if (c <= 0f) return 0f;
                float disc = b * b - c;
                if (b > 0f || disc < 0f) return -1f;
                return -b - (float)Math.Sqrt(disc);
            }
            float tMin = 0f, tMax = float.MaxValue;
            if (!Slab(m.x, d.x, s.half.x, ref tMin, ref tMax) || !Slab(m.y, d.y, s.half.y, ref tMin, ref tMax)) return -1f;
            return tMin;
        }

        static bool Slab(float m, float d, float half, ref float tMin, ref float tMax)
        {
            if (Math.Abs(d) < 1e-9f) return Math.Abs(m) <= half;
            float t1 = (-half - m) / d, t2 = (half - m) / d;
            if (t1 > t2) (t1, t2) = (t2, t1);
            tMin = Math.Max(tMin, t1);
            tMax = Math.Min(tMax, t2);
            return tMin <= tMax;
        }

        // The topmost collider at the point: the one nearest the camera, then the one made last.
        public static Collider2D OverlapPoint(Vector2 point)
        {
            Collider2D found = null;
            foreach (var c in LiveColliders())
                if (c.Contains(point) && (found == null || c.transform.position.z <= found.transform.position.z))
                    found = c;
            return found;
        }
    }

    public struct LayerMask
    {
        // The engine's built-in layers; the game's own layer names get the free user layers (8 and up) as they are first named.
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
            "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "" };

        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName)) return -1;
            int i = Array.IndexOf(names, layerName);
            if (i >= 0) return i;
            i = Array.IndexOf(names, "", 8);
            if (i >= 0) names[i] = layerName;
            return i;
        }

        public static string LayerToName(int layer) => layer >= 0 && layer < names.Length ? names[layer] : "";

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (var n in layerNames)
            {
                int layer = NameToLayer(n);
                if (layer >= 0) mask |= 1 << layer;
            }
            return mask;
        }
    }
}
