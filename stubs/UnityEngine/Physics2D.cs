// Stand-in for the Unity engine: circle colliders, trigger contacts, point and circle queries.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        internal virtual float reach { get { return 0f; } }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override float reach { get { return radius; } }
    }

    public class Rigidbody2D : Component
    {
    }

    public struct Ray
    {
        public Vector3 origin { get; private set; }
        public Vector3 direction { get; private set; }

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
    }

    public static class Physics2D
    {
        private static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        private static List<Collider2D> Colliders()
        {
            return Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled).ToList();
        }

        private static float Distance(Collider2D c, Vector2 point)
        {
            return (point - (Vector2)c.transform.position).magnitude;
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius)
        {
            return Colliders().Where(c => Distance(c, point) <= c.reach + radius).ToArray();
        }

        // The collider that holds the origin point, the nearest centre first; the direction is
        // that of a tap into the screen.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            // Only colliders holding the origin are hit and the direction is ignored, whereas
            // Unity casts along it and also hits colliders farther on.
            return new RaycastHit2D
            {
                collider = Colliders().Where(c => Distance(c, origin) <= c.reach).OrderBy(c => Distance(c, origin)).FirstOrDefault()
            };
        }

        // OnTriggerEnter2D on both objects when two colliders, one of them a trigger, begin to
        // overlap.
        internal static void Step()
        {
            // No Rigidbody2D is needed and only entry is reported, whereas Unity needs one on
            // either object and also sends OnTriggerStay2D and OnTriggerExit2D.
            List<Collider2D> colliders = Colliders();
            var now = new HashSet<(Collider2D, Collider2D)>();
            var begun = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if ((a.isTrigger || b.isTrigger) && Distance(a, b.transform.position) < a.reach + b.reach)
                    {
                        now.Add((a, b));
                        if (!contacts.Contains((a, b)))
                            begun.Add((a, b));
                    }
                }
            contacts = now;
            foreach ((Collider2D a, Collider2D b) in begun)
            {
                Engine.SendToActive(a.gameObject, "OnTriggerEnter2D", b);
                Engine.SendToActive(b.gameObject, "OnTriggerEnter2D", a);
            }
        }

        internal static void Clear()
        {
            contacts.Clear();
        }
    }
}
