// Stand-in for Unity's 2D sprites, colliders, raycast, camera, input and animator: only the
// members that the game calls.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Bounds bounds;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public int sortingOrder;
    }

    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 offset, size;

        // whether the world point lies in the box, under its object's position, scale and z rotation
        internal bool Holds(Vector2 point)
        {
            double angle = -transform.rotation.z * Math.PI / 180;
            double dx = point.x - transform.position.x, dy = point.y - transform.position.y;
            double x = (dx * Math.Cos(angle) - dy * Math.Sin(angle)) / transform.localScale.x - offset.x;
            double y = (dx * Math.Sin(angle) + dy * Math.Cos(angle)) / transform.localScale.y - offset.y;
            return Math.Abs(x) <= size.x / 2 && Math.Abs(y) <= size.y / 2;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public static class Physics2D
    {
        // with a zero direction: the active collider under the point
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            return new RaycastHit2D
            {
                collider = Host.Scene().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<BoxCollider2D>())
                                       .FirstOrDefault(c => c.enabled && c.Holds(origin))
            };
        }
    }

    // maps a screen point to the same world point
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get { return Host.Scene().Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return position;
        }
    }

    // the host's click, for the one frame after it
    public static class Input
    {
        internal static bool mouseUp;
        public static Vector3 mousePosition { get; internal set; }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && mouseUp;
        }
    }

    public class Animator : Behaviour
    {
    }
}
