// Stand-in for Unity's engine (UnityEngine): the components the game's scripts touch, carried
// with their state (no sound plays and no clip animates), a plain orthographic camera and plain
// 2D physics (axis-aligned boxes and circles; UnityHost sends the contact messages).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object { }
    public class Sprite : Object { }
    public class RuntimeAnimatorController : Object { }
    public class TextAsset : Object { public string text { get; internal set; } }
    public class Material : Object { public Color color { get; set; } = Color.white; }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Play only records the flag, so isPlaying stays true until Stop is called; in Unity it
        /// also turns false once the clip ends.
        /// </summary>
        public void Play() => isPlaying = enabled;
        public void Stop() => isPlaying = false;
    }

    public static class AudioListener
    {
        public static bool pause { get; set; }
    }

    public class Animator : Behaviour
    {
        [NonSerialized] readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        [NonSerialized] readonly List<string> triggers = new List<string>();
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
        public void SetTrigger(string name) => triggers.Add(name);
    }

    public class SpriteRenderer : Component
    {
        [NonSerialized] Material instance;
        public Material material => instance ??= new Material();
    }

    public class Canvas : Behaviour { public string sortingLayerName { get; set; } = "Default"; }
    public class CanvasGroup : Behaviour { public bool blocksRaycasts { get; set; } = true; }
    public class Rigidbody2D : Component { public float gravityScale { get; set; } = 1; }

    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
        float halfWidth => orthographicSize * Screen.width / Screen.height;

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * halfWidth, c.y + (p.y / Screen.height * 2 - 1) * orthographicSize, c.z + p.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / halfWidth / 2 + 0.5f, (p.y - c.y) / orthographicSize / 2 + 0.5f, p.z - c.z);
        }
    }

    public static class RectTransformUtility
    {
        // The drag plane is flat in this 2D game, so the point only takes the plane's depth.
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = cam == null ? (Vector3)screenPoint : cam.ScreenToWorldPoint(screenPoint);
            worldPoint.z = rect.position.z;
            return true;
        }
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }
        internal Vector2 center
        {
            get
            {
                Vector3 p = transform.position, s = transform.lossyScale;
                return new Vector2(p.x + offset.x * s.x, p.y + offset.y * s.y);
            }
        }
        // Half extents for a box, radius in x for a circle.
        internal abstract Vector2 extents { get; }
        internal bool IsCircle => this is CircleCollider2D;

        internal bool Contains(Vector2 point) => Overlaps(point, Vector2.zero, false);

        internal bool Overlaps(Collider2D other) => Overlaps(other.center, other.extents, other.IsCircle);

        bool Overlaps(Vector2 c, Vector2 e, bool circle)
        {
            Vector2 mc = center, me = extents;
            if (IsCircle && circle) return Distance(mc, c) < me.x + e.x;
            if (!IsCircle && !circle) return Math.Abs(mc.x - c.x) < me.x + e.x && Math.Abs(mc.y - c.y) < me.y + e.y;
            if (IsCircle) return Nearest(c, e, mc) < me.x;
            return Nearest(mc, me, c) < e.x;
        }

        static float Distance(Vector2 a, Vector2 b) => (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
        static float Nearest(Vector2 boxCenter, Vector2 half, Vector2 p)
            => Distance(p, new Vector2(Mathf.Clamp(p.x, boxCenter.x - half.x, boxCenter.x + half.x), Mathf.Clamp(p.y, boxCenter.y - half.y, boxCenter.y + half.y)));
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1, 1);
        internal override Vector2 extents
        {
            // The box ignores the object's rotation here, unlike Unity, where a rotated
            // BoxCollider2D turns with its transform.
            get { Vector3 s = transform.lossyScale; return new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2); }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
        internal override Vector2 extents
        {
            get { Vector3 s = transform.lossyScale; return new Vector2(radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)), 0); }
        }
    }

    public class Collision2D
    {
        internal Collision2D(Collider2D other) { collider = other; }
        public Collider2D collider { get; }
        public GameObject gameObject => collider.gameObject;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
    }

    public static class Physics2D
    {
        // Only point casts are made (direction zero): the newest active collider holding the point.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
            => new RaycastHit2D { collider = UnityHost.Colliders().LastOrDefault(c => c.Contains(origin)) };
    }
}
