// A stand-in for the Unity engine, not the engine: bodies move by their velocity and circles that
// begin to overlap get enter messages. There is no collision response.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// No gravity acts here, unlike Unity, where a new Rigidbody2D is dynamic with a gravity scale
    /// of 1 and falls.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool simulated = true;

        public Vector2 position => transform.position;
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius;
    }

    public class Collision2D
    {
        public GameObject gameObject { get; }

        internal Collision2D(GameObject other)
        {
            gameObject = other;
        }
    }

    public static class LayerMask
    {
        private static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "Collectables" };

        public static int NameToLayer(string layerName) => Array.IndexOf(layers, layerName);
    }

    public static class Physics2D
    {
        private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) =>
            World().FirstOrDefault(c => (layerMask & (1 << c.gameObject.layer)) != 0 && Overlaps(c, point, radius));

        internal static void Step()
        {
            foreach (var body in Engine.All<Rigidbody2D>().Where(b => b.simulated))
                body.transform.position += (Vector3)(body.velocity * Time.fixedDeltaTime);

            var world = World();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < world.Count; i++)
            {
                for (int j = i + 1; j < world.Count; j++)
                {
                    CircleCollider2D a = world[i], b = world[j];
                    if (a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null || !Overlaps(a, b.transform.position, b.radius))
                        continue;
                    now.Add((a, b));
                    // Only enter messages are sent. Unity also sends the Stay and Exit messages,
                    // which never arrive here.
                    if (touching.Contains((a, b)))
                        continue;
                    if (a.isTrigger || b.isTrigger)
                    {
                        a.gameObject.Message("OnTriggerEnter2D", b);
                        b.gameObject.Message("OnTriggerEnter2D", a);
                    }
                    else
                    {
                        a.gameObject.Message("OnCollisionEnter2D", new Collision2D(b.gameObject));
                        b.gameObject.Message("OnCollisionEnter2D", new Collision2D(a.gameObject));
                    }
                }
            }
            touching = now;
        }

        // Colliders on active objects, less those whose body is not simulated.
        private static List<CircleCollider2D> World() =>
            Engine.All<CircleCollider2D>().Where(c => c.GetComponent<Rigidbody2D>()?.simulated != false).ToList();

        private static bool Overlaps(CircleCollider2D c, Vector2 point, float radius)
        {
            float dx = c.transform.position.x - point.x, dy = c.transform.position.y - point.y;
            return dx * dx + dy * dy < (c.radius + radius) * (c.radius + radius);
        }
    }
}
