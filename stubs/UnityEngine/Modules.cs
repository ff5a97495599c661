// Stand-in for the Unity engine, not Unity's code: maths, input, time, physics, light, sound and UI,
// only as far as Project Outpost's scripts call them.
namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 up => new Vector3(0, 1, 0);
        /// <summary>
        /// Any index other than 0 or 1 gives z in this stub, whereas Unity's Vector3 throws for
        /// indexes outside 0 to 2.
        /// </summary>
        public float this[int index] => index == 0 ? x : index == 1 ? y : z;
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            float half = angle * MathF.PI / 360, sin = MathF.Sin(half);
            return new Quaternion { x = axis.x * sin, y = axis.y * sin, z = axis.z * sin, w = MathF.Cos(half) };
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color black => new Color(0, 0, 0, 1);
        public static Color blue => new Color(0, 0, 1, 1);
        public static Color white => new Color(1, 1, 1, 1);
        public override string ToString() => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
    }

    public struct Color32
    {
        public byte r, g, b, a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
    }

    public enum KeyCode { Space, LeftShift, W, A, S, D, UpArrow, DownArrow, LeftArrow, RightArrow }

    public static class Input
    {
        internal static HashSet<KeyCode> held = new(), previous = new();

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !previous.Contains(key);

        /// <summary>
        /// Gives -1, 0 or 1 at once from the held keys, whereas Unity's input manager smooths
        /// GetAxis over several frames.
        /// </summary>
        public static float GetAxis(string axisName) => axisName == "Horizontal"
            ? Axis(KeyCode.D, KeyCode.RightArrow) - Axis(KeyCode.A, KeyCode.LeftArrow)
            : Axis(KeyCode.W, KeyCode.UpArrow) - Axis(KeyCode.S, KeyCode.DownArrow);

        static float Axis(KeyCode key, KeyCode arrow) => GetKey(key) || GetKey(arrow) ? 1 : 0;
    }

    // A frame is 1/50 s of game time, times timeScale.
    public static class Time
    {
        public static float timeScale = 1;
        public static float time;
        public static int frameCount;
        /// <summary>
        /// Fixed per frame in this stub; in Unity deltaTime is the measured length of the last
        /// frame.
        /// </summary>
        public static float deltaTime => 0.02f * timeScale;
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    // A box along the axes, at its object's position.
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        /// <summary>
        /// Ignores rotation and scale, whereas Unity's box colliders turn and scale with their
        /// transform.
        /// </summary>
        internal bool Overlaps(BoxCollider other)
        {
            var d = transform.position + center - other.transform.position - other.center;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) * 2 >= size[i] + other.size[i])
                {
                    return false;
                }
            }
            return true;
        }

        // How far along the unit direction the ray enters the box; infinity where it misses.
        internal float Entry(Vector3 origin, Vector3 direction)
        {
            var c = transform.position + center;
            float near = 0, far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float low = (c[i] - size[i] / 2 - origin[i]) / direction[i], high = (c[i] + size[i] / 2 - origin[i]) / direction[i];
                near = Math.Max(near, Math.Min(low, high));
                far = Math.Min(far, Math.Max(low, high));
            }
            return near <= far ? near : float.PositiveInfinity;
        }
    }

    public enum QueryTriggerInteraction { Ignore }

    public struct RaycastHit
    {
        public Transform transform;
    }

    public static class Physics
    {
        internal static HashSet<(BoxCollider, BoxCollider)> contacts = new();

        // The nearest solid box the ray meets within maxDistance, on a layer in layerMask.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
        {
            hitInfo = default;
            direction = direction * (1 / direction.magnitude);
            foreach (var box in Object.FindObjectsOfType<BoxCollider>().Where(b => !b.isTrigger && (layerMask & 1 << b.gameObject.layer) != 0))
            {
                float distance = box.Entry(origin, direction);
                if (distance <= maxDistance)
                {
                    maxDistance = distance;
                    hitInfo.transform = box.transform;
                }
            }
            return hitInfo.transform;
        }

        // Sends each object OnTriggerEnter, OnTriggerStay and OnTriggerExit with the other collider,
        // where a trigger box and another box begin to overlap, overlap, and part.
        internal static void Triggers()
        {
            // Any overlap that involves a trigger sends messages here, whereas Unity sends trigger
            // messages only where at least one of the two objects has a Rigidbody.
            var boxes = Object.FindObjectsOfType<BoxCollider>();
            var now = boxes.SelectMany(a => boxes.Where(b => a != b && (a.isTrigger || b.isTrigger) && a.Overlaps(b)).Select(b => (a, b))).ToHashSet();
            foreach (var (a, b) in now)
            {
                Send(a, contacts.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter", b);
            }
            foreach (var (a, b) in contacts.Where(pair => !now.Contains(pair)))
            {
                Send(a, "OnTriggerExit", b);
            }
            contacts = now;
        }

        static void Send(Collider to, string method, Collider other)
        {
            foreach (var script in to.gameObject.components.OfType<MonoBehaviour>())
            {
                script.Send(method, other);
            }
        }
    }

    public class Light : Component
    {
        public float intensity = 1;
        public Color color = Color.white;
    }

    public class Camera : Component
    {
    }

    public class Rigidbody2D : Component
    {
    }

    public class Animator : Component
    {
        Dictionary<string, float> parameters = new();

        public void SetBool(string name, bool value) => parameters[name] = value ? 1 : 0;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.GetValueOrDefault(name) != 0;
    }

    // Plays no sound: isPlaying tells that Play was called.
    public class AudioSource : Component
    {
        public bool mute;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true once set, whereas in Unity it turns false when the clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class AsyncOperation
    {
        public bool isDone => SceneManagement.SceneManager.requested == null;
    }

    // The log goes to standard error, as Unity's player log does.
    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public static class Application
    {
        public static event Action quitting;
        /// <summary>
        /// Only raises quitting and the process keeps running, whereas a Unity player closes
        /// afterwards.
        /// </summary>
        public static void Quit() => quitting?.Invoke();
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class RawImage : Component
    {
        public Color color = Color.white;
    }
}
