// Stand-in for the Unity engine: the host's side, which registers and loads the scenes, runs the
// frame loop and sets the player's input. The start and the tests drive the game through it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>The running scene's objects.</summary>
        public static readonly List<GameObject> objects = new List<GameObject>();
        /// <summary>Set by Application.Quit and Application.OpenURL.</summary>
        public static bool quit;
        public static string url;
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static readonly List<(float at, MonoBehaviour target, string method)> invokes = new List<(float, MonoBehaviour, string)>();
        internal static readonly List<(float at, GameObject target)> destroys = new List<(float, GameObject)>();
        internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        internal static bool live;
        internal static object pending;
        internal static string levelName;
        internal static float realtime;

        /// <summary>Registers the next scene in build order; build makes its objects and sets their fields.</summary>
        public static void AddScene(string name, Action build)
        {
            scenes.Add((name, build));
        }

        /// <summary>Keeps the object and its children out of the running scene, for Instantiate to copy.</summary>
        public static GameObject Prefab(GameObject go)
        {
            go.inScene = false;
            objects.Remove(go);
            foreach (Transform t in go.transform.children) Prefab(t.gameObject);
            return go;
        }

        /// <summary>Clears the running scene and builds the one of that build index or name; then every object wakes.</summary>
        public static void Load(object level)
        {
            foreach (GameObject g in objects.Where(g => g.transform.parent == null).ToArray()) g.Remove();
            invokes.Clear();
            destroys.Clear();
            touching.Clear();
            int index = level is string s ? scenes.FindIndex(x => x.name == s) : (int)level;
            levelName = scenes[index].name;
            live = false;
            scenes[index].build();
            live = true;
            foreach (GameObject g in objects.Where(g => g.transform.parent == null && g.activeSelf).ToArray())
                GameObject.Switch(g, true);
        }

        internal static void Awaken(Behaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                b.Send("Awake");
            }
            if (b.enabled && b.gameObject.Live) b.Send("OnEnable");
        }

        internal static IEnumerable<Behaviour> Running()
        {
            return objects.ToArray().SelectMany(o => o.components.ToArray()).OfType<Behaviour>().Where(b => b.Running);
        }

        /// <summary>Runs one frame that lasts the given seconds of real time.</summary>
        public static void Frame(float seconds)
        {
            realtime += seconds;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            bool started;
            do
            {
                started = false;
                foreach (Behaviour b in Running().Where(b => !b.started).ToArray())
                {
                    b.started = started = true;
                    b.Send("Start");
                }
            } while (started);
            foreach (Behaviour b in Running().Where(b => b.started).ToArray())
                if (b.Running) b.Send("Update");
            foreach (var i in invokes.Where(i => i.at <= Time.time).OrderBy(i => i.at).ToArray())
            {
                if (invokes.Remove(i) && !i.target.gameObject.destroyed) i.target.Send(i.method);
            }
            foreach (Animator a in Running().OfType<Animator>().ToArray())
                Message(a.gameObject, "OnAnimatorIK", 0);
            Colliders();
            foreach (var d in destroys.Where(d => d.at <= Time.time).ToArray())
            {
                destroys.Remove(d);
                d.target.Remove();
            }
            if (pending != null)
            {
                object level = pending;
                pending = null;
                Load(level);
            }
            Input.up = Input.down;
            Input.down = new HashSet<KeyCode>();
            Input.fingerX = null;
        }

        static void Message(GameObject g, string message, params object[] args)
        {
            foreach (Behaviour b in g.components.OfType<Behaviour>().ToArray())
                if (b.Running) b.Send(message, args);
        }

        /// <summary>
        /// Two active colliders that start to overlap, one of them a trigger, each get
        /// OnTriggerEnter with the other; a collider that passes behind the main camera gets
        /// OnBecameInvisible.
        /// </summary>
        static void Colliders()
        {
            Collider[] all = Running().OfType<Collider>().ToArray();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                {
                    Collider a = all[i], b = all[j];
                    if (!(a.isTrigger || b.isTrigger) || !a.Overlaps(b)) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    Message(a.gameObject, "OnTriggerEnter", b);
                    Message(b.gameObject, "OnTriggerEnter", a);
                }
            touching = now;
            Camera cam = Camera.main;
            if (cam == null) return;
            foreach (Collider c in all.Where(c => c.Running))
            {
                bool front = Vector3.Dot(c.transform.position - cam.transform.position, cam.transform.rotation * Vector3.forward) > 0;
                if (c.inFront && !front) Message(c.gameObject, "OnBecameInvisible");
                c.inFront = front;
            }
        }

        /// <summary>The key is down for the next frame and up the frame after.</summary>
        public static void Press(KeyCode key)
        {
            Input.down.Add(key);
        }

        /// <summary>A finger moves dx along X during the next frame.</summary>
        public static void Drag(float dx)
        {
            Input.fingerX = dx;
        }

        /// <summary>Forgets the scenes, the running scene, time, input and the stored preferences.</summary>
        public static void Reset()
        {
            objects.Clear();
            scenes.Clear();
            invokes.Clear();
            destroys.Clear();
            touching.Clear();
            PlayerPrefs.values.Clear();
            Input.down.Clear();
            Input.up.Clear();
            Input.fingerX = null;
            Random.generator = new System.Random(1);
            Time.timeScale = 1;
            Time.time = realtime = 0;
            live = quit = false;
            url = null;
            pending = null;
            levelName = null;
        }
    }
}
