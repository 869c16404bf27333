// Stand-in for the Unity engine: objects, components, scripts and the transform hierarchy, written
// from how the game's scripts use them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        /// <summary>
        /// A destroyed object is only flagged here. Because == is not overloaded, a destroyed
        /// object still differs from null, unlike Unity, where it compares equal to null.
        /// </summary>
        internal bool destroyed;

        public static GameObject Instantiate(GameObject original)
        {
            return Instantiate(original, original.transform.position, original.transform.rotation);
        }

        /// <summary>
        /// Copies the object with its children and components; references inside the copy point
        /// into the copy. The copy joins the running scene and wakes.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = original.Copy(map);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Component c in map.Values.OfType<Component>().ToArray())
            {
                // Every instance field below Component, private and unserialized ones too, is
                // carried over by MemberwiseClone, whereas Unity's Instantiate copies only
                // serialized fields. Only a field holding an Object or an Object array is pointed
                // into the copy, while Unity also remaps references held in serialized lists.
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object v = f.GetValue(c);
                        if (v is Object o && map.TryGetValue(o, out Object m))
                            f.SetValue(c, m);
                        else if (v is Object[] a)
                        {
                            var b = (Object[])a.Clone();
                            for (int i = 0; i < b.Length; i++)
                                if (b[i] != null && map.TryGetValue(b[i], out m)) b[i] = m;
                            f.SetValue(c, b);
                        }
                    }
            }
            if (Host.live && copy.activeSelf) GameObject.Switch(copy, true);
            return copy;
        }

        /// <summary>Destroys the object at the end of the frame, or t seconds of game time later.</summary>
        public static void Destroy(GameObject obj, float t = 0)
        {
            // Only a GameObject can be passed here, while Unity's Destroy also takes a component
            // or any other Object.
            Host.destroys.Add((Time.time + t, obj));
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { go = this };
            components.Add(transform);
            Host.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal bool Live => inScene && !destroyed && Host.live && activeInHierarchy;

        public T AddComponent<T>() where T : Component
        {
            T c = Activator.CreateInstance<T>();
            c.go = this;
            components.Add(c);
            if (Live && c is Behaviour b) Host.Awaken(b);
            return c;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            if (inScene && !destroyed && Host.live && (transform.parent == null || transform.parent.gameObject.activeInHierarchy))
                Switch(this, value);
        }

        /// <summary>Wakes (OnEnable) or sends OnDisable down the part of the tree that follows this object.</summary>
        internal static void Switch(GameObject g, bool on)
        {
            foreach (Behaviour b in g.components.OfType<Behaviour>().ToArray())
            {
                if (on) Host.Awaken(b);
                else if (b.enabled) b.Send("OnDisable");
            }
            foreach (Transform t in g.transform.children.ToArray())
                if (t.gameObject.activeSelf) Switch(t.gameObject, on);
        }

        internal GameObject Copy(Dictionary<Object, Object> map)
        {
            var copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            map[this] = copy;
            map[transform] = copy.transform;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            foreach (Component c in components.Where(c => !(c is Transform)))
            {
                Component k = c.Clone();
                k.go = copy;
                copy.components.Add(k);
                map[c] = k;
            }
            foreach (Transform t in transform.children)
            {
                Transform child = t.gameObject.Copy(map).transform;
                child.parentTransform = copy.transform;
                copy.transform.children.Add(child);
            }
            return copy;
        }

        /// <summary>Takes the object and its children out of the scene, as Destroy and a level load do.</summary>
        internal void Remove()
        {
            if (destroyed) return;
            if (Live) Switch(this, false);
            transform.parent?.children.Remove(transform);
            Drop(this);
        }

        internal static void Drop(GameObject g)
        {
            g.destroyed = true;
            Host.objects.Remove(g);
            foreach (Transform t in g.transform.children) Drop(t.gameObject);
        }

        public static GameObject FindWithTag(string tag)
        {
            return FindGameObjectsWithTag(tag).FirstOrDefault();
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindWithTag(tag);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that is not defined simply matches nothing, giving an empty array here and
            // null from FindWithTag, while Unity throws for an undefined tag.
            return Host.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        /// <summary>
        /// Only the getter is overridden, so setting a component's name stores it in the inherited
        /// Object property and leaves the GameObject's name unchanged; in Unity it renames the
        /// GameObject.
        /// </summary>
        public override string name => go.name;
        public string tag => go.tag;

        public T GetComponent<T>() where T : Component
        {
            return go.GetComponent<T>();
        }

        internal virtual Component Clone()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class Behaviour : Component
    {
        bool on = true;
        internal bool awoken, started;
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        public bool enabled
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                if (gameObject.Live)
                {
                    if (value) Host.Awaken(this);
                    else Send("OnDisable");
                }
            }
        }

        internal bool Running => on && gameObject.Live;

        internal override Component Clone()
        {
            var b = (Behaviour)base.Clone();
            b.awoken = b.started = false;
            return b;
        }

        /// <summary>
        /// Calls the script's method of that name, private ones too, as the engine sends its
        /// messages. An exception goes to standard error and the frame goes on.
        /// </summary>
        internal void Send(string message, params object[] args)
        {
            Type type = GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo m))
            {
                for (Type t = type; m == null && t != null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == message && x.GetParameters().Length == args.Length);
                messages[(type, message)] = m;
            }
            try
            {
                m?.Invoke(this, args);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Calls the method of that name after the given seconds of game time.</summary>
        public void Invoke(string methodName, float time)
        {
            Host.invokes.Add((Time.time + time, this, methodName));
        }

        /// <summary>Drops this script's pending calls of that name.</summary>
        public void CancelInvoke(string methodName)
        {
            Host.invokes.RemoveAll(i => i.target == this && i.method == methodName);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
            set => localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
        }

        public Quaternion rotation
        {
            get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        /// <summary>Setting the parent keeps the world position and rotation.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                if (value == parentTransform) return;
                Vector3 p = position;
                Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public void Translate(Vector3 translation)
        {
            position = position + rotation * translation;
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        }

        public void Rotate(Vector3 eulers)
        {
            Rotate(eulers.x, eulers.y, eulers.z);
        }

        public Vector3 TransformDirection(Vector3 direction)
        {
            return rotation * direction;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }
}
