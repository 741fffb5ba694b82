// Stand-in for the Unity engine's value types, events, attributes, 2D physics, audio and web request:
// plain replacements that let the game's scripts run. Bodies are not simulated; Linecast is real geometry.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public override string ToString()
        {
            return string.Format("({0:F2}, {1:F2})", x, y);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 one
        {
            get { return new Vector3(1, 1, 1); }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }

        public override string ToString()
        {
            return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    /// <summary>
    /// Keeps the Euler angles it was made from.
    /// </summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion identity
        {
            get { return new Quaternion(); }
        }

        public static Quaternion Euler(Vector3 euler)
        {
            return new Quaternion { eulerAngles = euler };
        }
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask)
        {
            return mask.value;
        }

        public static implicit operator LayerMask(int value)
        {
            return new LayerMask { value = value };
        }
    }

    public enum KeyCode
    {
        LeftArrow,
        RightArrow,
        Space,
        Escape
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class HideInInspector : Attribute
    {
    }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type)
        {
        }
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        internal virtual float Hit(Vector2 from, Vector2 to)
        {
            return float.NaN;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        /// <summary>
        /// The part of the segment, 0 to 1, where it enters the scaled box; NaN when it misses.
        /// </summary>
        internal override float Hit(Vector2 from, Vector2 to)
        {
            Vector3 scale = transform.lossyScale;
            Vector3 centre = transform.position;
            float[] low = { centre.x + offset.x * scale.x - Math.Abs(size.x * scale.x) / 2, centre.y + offset.y * scale.y - Math.Abs(size.y * scale.y) / 2 };
            float[] high = { low[0] + Math.Abs(size.x * scale.x), low[1] + Math.Abs(size.y * scale.y) };
            float[] start = { from.x, from.y };
            float[] delta = { to.x - from.x, to.y - from.y };
            float enter = 0;
            float leave = 1;
            for (int i = 0; i < 2; i++)
            {
                if (delta[i] == 0)
                {
                    if (start[i] < low[i] || start[i] > high[i])
                    {
                        return float.NaN;
                    }
                    continue;
                }
                float a = (low[i] - start[i]) / delta[i];
                float b = (high[i] - start[i]) / delta[i];
                enter = Math.Max(enter, Math.Min(a, b));
                leave = Math.Min(leave, Math.Max(a, b));
            }
            return enter <= leave ? enter : float.NaN;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override float Hit(Vector2 from, Vector2 to)
        {
            Vector3 scale = transform.lossyScale;
            float r = radius * Math.Max(Math.Abs(scale.x), Math.Abs(scale.y));
            Vector2 centre = transform.position;
            float dx = to.x - from.x, dy = to.y - from.y, fx = from.x - centre.x, fy = from.y - centre.y;
            float a = dx * dx + dy * dy, b = 2 * (fx * dx + fy * dy), c = fx * fx + fy * fy - r * r;
            if (c <= 0)
            {
                return 0;
            }
            float d = b * b - 4 * a * c;
            float t = d < 0 || a == 0 ? float.NaN : (-b - (float)Math.Sqrt(d)) / (2 * a);
            return t >= 0 && t <= 1 ? t : float.NaN;
        }
    }

    public class Collision2D
    {
        public Collider2D collider;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;

        public static implicit operator bool(RaycastHit2D hit)
        {
            return hit.collider != null;
        }
    }

    public static class Physics2D
    {
        /// <summary>
        /// The enabled collider, on a layer in the mask, that the segment meets nearest to from.
        /// </summary>
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
        {
            Collider2D nearest = Engine.Active().Where(go => (layerMask >> go.layer & 1) == 1)
                .SelectMany(go => go.components.OfType<Collider2D>()).Where(c => c.enabled)
                .Select(c => new { c, t = c.Hit(start, end) }).Where(h => !float.IsNaN(h.t))
                .OrderBy(h => h.t).Select(h => h.c).FirstOrDefault();
            return new RaycastHit2D { collider = nearest };
        }
    }

    public class BuoyancyEffector2D : Behaviour
    {
        public int colliderMask = -1;
    }

    public class MeshRenderer : Behaviour
    {
    }

    public class AudioClip : Object
    {
    }

    /// <summary>
    /// Prints what it plays instead of making a sound.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
            Debug.Log("Music: " + clip.name);
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
            Debug.Log("Sound: " + clip.name);
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// A real HTTP GET, done when the constructor returns; a failed one has empty text.
    /// </summary>
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
        public string url;
        public string text = "";
        public string error;

        public WWW(string url)
        {
            this.url = url;
            try
            {
                text = client.GetStringAsync(url).GetAwaiter().GetResult();
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void RemoveAllListeners()
        {
            listeners.Clear();
        }

        public void Invoke()
        {
            listeners.ToList().ForEach(call => call());
        }
    }
}
