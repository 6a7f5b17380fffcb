// Stand-in for the Unity engine: plain 2D physics of axis-aligned boxes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    /// <summary>
    /// A box of its size around its object's position plus its offset.
    /// </summary>
    public class BoxCollider2D : Collider2D
    {
        const float Skin = 0.001f;
        public Vector2 offset;
        public Vector2 size = new Vector2(1, 1);

        /// <summary>
        /// Transform scale is ignored here, unlike Unity, where a BoxCollider2D grows and shrinks
        /// with its transform's scale.
        /// </summary>
        internal Vector2 Min => new Vector2(transform.position.x + offset.x - size.x / 2, transform.position.y + offset.y - size.y / 2);

        internal Vector2 Max => new Vector2(transform.position.x + offset.x + size.x / 2, transform.position.y + offset.y + size.y / 2);

        /// <summary>
        /// Boxes that only touch, within a skin, do not overlap.
        /// </summary>
        internal bool Overlaps(BoxCollider2D other) =>
            Min.x + Skin < other.Max.x && other.Min.x + Skin < Max.x && Min.y + Skin < other.Max.y && other.Min.y + Skin < Max.y;
    }

    public enum ForceMode2D
    {
        Impulse = 1,
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;

        /// <summary>
        /// An impulse adds force over mass (1) to the velocity at once.
        /// </summary>
        public void AddForce(Vector2 force, ForceMode2D mode) => velocity = new Vector2(velocity.x + force.x, velocity.y + force.y);

        internal void Step(float seconds)
        {
            velocity.y -= 9.81f * gravityScale * seconds;
            Move(velocity.x * seconds, 0f);
            Move(0f, velocity.y * seconds);
        }

        /// <summary>
        /// Moves along one axis and stops at the surface of a solid box, losing that part of the velocity.
        /// </summary>
        void Move(float dx, float dy)
        {
            var p = transform.position;
            transform.position = new Vector3(p.x + dx, p.y + dy, p.z);
            var box = GetComponent<BoxCollider2D>();
            if (box == null || box.isTrigger || dx == 0f && dy == 0f)
            {
                return;
            }
            // A body stops against any solid box here, including another body's, without pushing
            // it, unlike Unity, where dynamic bodies push each other.
            foreach (var wall in Physics2D.Boxes().Where(b => !b.isTrigger && b.gameObject != gameObject && box.Overlaps(b)))
            {
                p = transform.position;
                if (dx != 0f)
                {
                    p.x = (dx > 0f ? wall.Min.x - box.size.x / 2 : wall.Max.x + box.size.x / 2) - box.offset.x;
                    velocity.x = 0f;
                }
                else
                {
                    p.y = (dy > 0f ? wall.Min.y - box.size.y / 2 : wall.Max.y + box.size.y / 2) - box.offset.y;
                    velocity.y = 0f;
                }
                transform.position = p;
            }
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        internal static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new();

        internal static BoxCollider2D[] Boxes() => GameObject.Live().OfType<BoxCollider2D>().ToArray();

        /// <summary>
        /// The first box that the segment from origin, along direction, of that distance, crosses.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            var hit = new RaycastHit2D();
            float nearest = float.MaxValue;
            foreach (var box in Boxes())
            {
                float enter = 0f, leave = distance;
                if (Slab(origin.x, direction.x, box.Min.x, box.Max.x, ref enter, ref leave)
                    && Slab(origin.y, direction.y, box.Min.y, box.Max.y, ref enter, ref leave) && enter < nearest)
                {
                    nearest = enter;
                    hit.collider = box;
                }
            }
            return hit;
        }

        static bool Slab(float origin, float direction, float min, float max, ref float enter, ref float leave)
        {
            if (direction == 0f)
            {
                return origin >= min && origin <= max;
            }
            float a = (min - origin) / direction, b = (max - origin) / direction;
            enter = Math.Max(enter, Math.Min(a, b));
            leave = Math.Min(leave, Math.Max(a, b));
            return enter <= leave;
        }

        /// <summary>
        /// Moves the bodies, then tells both sides of each trigger overlap that starts or ends.
        /// </summary>
        internal static void Step(float seconds)
        {
            foreach (var body in GameObject.Live().OfType<Rigidbody2D>())
            {
                body.Step(seconds);
            }
            var boxes = Boxes();
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Length; i++)
            {
                for (int j = i + 1; j < boxes.Length; j++)
                {
                    // Here any overlap involving a trigger counts, even with no Rigidbody2D on
                    // either side, unlike Unity, which needs a Rigidbody2D on at least one of the
                    // two.
                    if ((boxes[i].isTrigger || boxes[j].isTrigger) && boxes[i].gameObject != boxes[j].gameObject && boxes[i].Overlaps(boxes[j]))
                    {
                        now.Add((boxes[i], boxes[j]));
                    }
                }
            }
            Tell("OnTriggerEnter2D", now.Except(touching));
            Tell("OnTriggerExit2D", touching.Except(now));
            touching = now;
        }

        static void Tell(string message, IEnumerable<(BoxCollider2D a, BoxCollider2D b)> pairs)
        {
            foreach (var (a, b) in pairs.ToArray())
            {
                // Only enter and exit are sent here, unlike Unity, which also sends
                // OnTriggerStay2D on each physics step while the overlap lasts.
                a.gameObject.Send(message, b);
                b.gameObject.Send(message, a);
            }
        }
    }
}
