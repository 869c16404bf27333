// Stand-in for the Unity engine: time, input, stored preferences, levels, logging, plain physics,
// camera, sound and animator, written from how the game's scripts use them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>The frame's time times timeScale.</summary>
        public static float deltaTime;
        public static float timeScale = 1;
        internal static float time;
    }

    public enum KeyCode { Escape, LeftArrow, RightArrow }

    public enum TouchPhase { Moved }

    public struct Touch
    {
        public TouchPhase phase;
    }

    /// <summary>Keys and a finger that the host sets for one frame.</summary>
    public static class Input
    {
        internal static HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        internal static float? fingerX;

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static int touchCount => fingerX == null ? 0 : 1;
        /// <summary>
        /// Any index gives a Moved touch with nothing else set, unlike Unity, which returns that
        /// finger's real phase and position.
        /// </summary>
        public static Touch GetTouch(int index) => new Touch { phase = TouchPhase.Moved };
        public static float GetAxis(string axisName) => axisName == "Mouse X" ? fingerX ?? 0 : 0;
    }

    /// <summary>Kept for the whole process, as the device keeps them.</summary>
    public static class PlayerPrefs
    {
        /// <summary>
        /// Values last only in memory for the process, unlike Unity, which saves them on the device
        /// across runs.
        /// </summary>
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static void SetFloat(string key, float value) => values[key] = value;
    }

    public static class Application
    {
        public static string loadedLevelName => Host.levelName;

        /// <summary>Loads a level by build index or name at the end of the frame.</summary>
        public static void LoadLevel(object level) => Host.pending = level;
        /// <summary>
        /// Loads at the end of the frame and returns nothing, unlike Unity, which loads over
        /// several frames and returns an AsyncOperation.
        /// </summary>
        public static void LoadLevelAsync(object level) => Host.pending = level;
        public static void Quit() => Host.quit = true;
        /// <summary>
        /// Only records the address, unlike Unity, which opens it.
        /// </summary>
        public static void OpenURL(string url) => Host.url = url;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void DrawRay(Vector3 start, Vector3 dir) => Console.Error.WriteLine($"ray {start} {dir}");
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>The nearest collider on the ray within maxDistance, not one the ray starts inside.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            foreach (Collider c in Host.Running().OfType<Collider>())
            {
                float t = c.Enter(origin, direction);
                if (t > 0 && t <= maxDistance)
                {
                    maxDistance = t;
                    hitInfo.collider = c;
                }
            }
            return hitInfo.collider != null;
        }
    }

    /// <summary>A box of the given size around its object.</summary>
    public class Collider : Behaviour
    {
        public bool isTrigger;
        public Vector3 size = new Vector3(1, 1, 1);
        internal bool inFront;

        /// <summary>
        /// The box stays axis-aligned and ignores rotation and scale, unlike a Unity BoxCollider,
        /// which turns and scales with its object.
        /// </summary>
        float[] Low => new[] { transform.position.x - size.x / 2, transform.position.y - size.y / 2, transform.position.z - size.z / 2 };
        float[] High => new[] { transform.position.x + size.x / 2, transform.position.y + size.y / 2, transform.position.z + size.z / 2 };

        internal bool Overlaps(Collider other)
        {
            float[] lo = Low, hi = High, olo = other.Low, ohi = other.High;
            return Enumerable.Range(0, 3).All(i => lo[i] < ohi[i] && olo[i] < hi[i]);
        }

        /// <summary>Distance along the ray to the box, or 0 when it misses or starts inside.</summary>
        internal float Enter(Vector3 origin, Vector3 direction)
        {
            float[] lo = Low, hi = High, o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
            float near = 0, far = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-6f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) return 0;
                    continue;
                }
                float a = (lo[i] - o[i]) / d[i], b = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(a, b));
                far = Math.Min(far, Math.Max(a, b));
            }
            return near <= far ? near : 0;
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        /// <summary>The active camera tagged MainCamera.</summary>
        public static Camera main => Host.Running().OfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera");
    }

    /// <summary>A clip lasts a second unless it loops.</summary>
    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool mute, loop, playOnAwake = true;
        float until = -1;

        public bool isPlaying => Running && Host.realtime < until;

        public void Play()
        {
            until = loop ? float.MaxValue : Host.realtime + 1;
        }

        void OnEnable()
        {
            if (playOnAwake) Play();
        }
    }

    public enum AvatarIKGoal { LeftHand }

    public class Animator : Behaviour
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        Dictionary<AvatarIKGoal, (Vector3 position, float weight)> goals = new Dictionary<AvatarIKGoal, (Vector3, float)>();

        public void SetBool(string name, bool value) => parameters[name] = value;
        /// <summary>
        /// A trigger stays set here, unlike Unity, which resets it once a transition uses it.
        /// </summary>
        public void SetTrigger(string name) => parameters[name] = true;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public float GetFloat(string name) => parameters.TryGetValue(name, out object v) && v is float f ? f : 0;

        public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) => goals[goal] = (goalPosition, GetIKPositionWeight(goal));
        public void SetIKPositionWeight(AvatarIKGoal goal, float value) => goals[goal] = (GetIKPosition(goal), value);
        public Vector3 GetIKPosition(AvatarIKGoal goal) => goals.TryGetValue(goal, out var g) ? g.position : default;
        public float GetIKPositionWeight(AvatarIKGoal goal) => goals.TryGetValue(goal, out var g) ? g.weight : 0;

        internal override Component Clone()
        {
            var a = (Animator)base.Clone();
            a.parameters = new Dictionary<string, object>(parameters);
            a.goals = new Dictionary<AvatarIKGoal, (Vector3, float)>(goals);
            return a;
        }
    }
}
