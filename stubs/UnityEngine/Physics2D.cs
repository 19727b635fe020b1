// Stand-ins for Unity's 2D physics: Rigidbody2D, box colliders, collision data and a point raycast; the loop moves bodies and sends contacts.
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        internal virtual Vector2 Size => Vector2.one;

        internal bool Contains(Vector2 point)
        {
            Vector2 center = transform.position;
            Vector2 half = HalfExtents();
            return Mathf.Abs(point.x - center.x) <= half.x && Mathf.Abs(point.y - center.y) <= half.y;
        }

        internal bool Overlaps(Collider2D other)
        {
            Vector2 a = transform.position, b = other.transform.position;
            Vector2 half = HalfExtents() + other.HalfExtents();
            return Mathf.Abs(a.x - b.x) < half.x && Mathf.Abs(a.y - b.y) < half.y;
        }

        private Vector2 HalfExtents()
        {
            Vector3 scale = transform.lossyScale;
            return new Vector2(Mathf.Abs(Size.x * scale.x), Mathf.Abs(Size.y * scale.y)) / 2f;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal override Vector2 Size => size;
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }

        public GameObject gameObject => collider.gameObject;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
    }

    public static class Physics2D
    {
        /// <summary>
        /// With a zero direction this gives the collider under the point; where several are, the one drawn last.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            // In this stub the direction is ignored for any value. Unity's Physics2D.Raycast
            // follows the ray along a non-zero direction and reports the first collider it meets.
            return new RaycastHit2D { collider = EngineLoop.ActiveColliders().LastOrDefault(c => c.Contains(origin)) };
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unit = 2f * orthographicSize / Screen.height;
            Vector3 center = transform.position;
            // The input z is ignored and z comes back 0 in this stub; Unity puts the point
            // position.z units in front of the camera.
            return new Vector3(center.x + (position.x - Screen.width / 2f) * unit, center.y + (position.y - Screen.height / 2f) * unit, 0);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float unit = 2f * orthographicSize / Screen.height;
            Vector3 center = transform.position;
            return new Vector3((position.x - center.x) / unit + Screen.width / 2f, (position.y - center.y) / unit + Screen.height / 2f, 0);
        }
    }
}
