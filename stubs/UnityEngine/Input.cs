// Stand-in for the Unity engine: input and physics queries. The host feeds the input for the
// next frame (pointer, mouse button and axes, touches, a released key); the frame then clears it.
// No physics is simulated: rays hit nothing but the 2D boxes that hold the point.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode
    {
        R = 114
    }

    public struct Touch
    {
        public Vector2 position;
        public Vector2 deltaPosition;
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool mouseHeld, mouseDown;
        public static Vector2 mouseAxes;
        public static Touch[] touches = new Touch[0];
        public static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();

        public static int touchCount { get { return touches.Length; } }

        public static Touch GetTouch(int index) { return touches[index]; }
        /// <summary>
        /// Only button 0 ever reports here; Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }

        public static float GetAxis(string axisName)
        {
            // Axis names other than the two mouse axes give 0 here; Unity throws for an axis that
            // is not set up.
            return axisName == "Mouse X" ? mouseAxes.x : axisName == "Mouse Y" ? mouseAxes.y : 0;
        }

        internal static void Clear()
        {
            mouseHeld = mouseDown = false;
            mouseAxes = Vector2.zero;
            touches = new Touch[0];
            keysUp.Clear();
        }
    }

    public class Collider : Component
    {
    }

    public class MeshCollider : Collider
    {
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 offset;
        public Vector2 size = new Vector2(1, 1);

        internal bool Holds(Vector2 p)
        {
            Vector2 c = (Vector2)transform.position + offset;
            return System.Math.Abs(p.x - c.x) <= size.x / 2 && System.Math.Abs(p.y - c.y) <= size.y / 2;
        }
    }

    public struct RaycastHit
    {
        public float distance;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics
    {
        /// <summary>
        /// Always misses here; Unity casts against the scene's colliders.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            return false;
        }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            return false;
        }
    }

    public static class Physics2D
    {
        /// <summary>
        /// Ignores the direction and returns the first enabled box that holds the origin; Unity
        /// casts along the direction and checks every 2D collider shape.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            return new RaycastHit2D
            {
                collider = Object.FindObjectsOfType<BoxCollider2D>().FirstOrDefault(b => b.enabled && b.Holds(origin))
            };
        }
    }

    public enum RigidbodyConstraints
    {
        FreezeRotationX = 16,
        FreezeRotationZ = 64
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity;
        public RigidbodyConstraints constraints;
    }

    public struct JointSpring
    {
        public float spring, damper, targetPosition;
    }

    public class WheelCollider : Collider
    {
        public JointSpring suspensionSpring { get; set; }
    }

    public class Terrain : Behaviour
    {
        public Terrain left, top, right, bottom;

        public void SetNeighbors(Terrain left, Terrain top, Terrain right, Terrain bottom)
        {
            this.left = left;
            this.top = top;
            this.right = right;
            this.bottom = bottom;
        }
    }
}
