// A plain stand-in for the Unity engine (not Unity): the objects, components and frame loop that the
// game's scripts call, and the Host class through which Game/ builds a scene and feeds frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>The host's side of the stand-in: the scene's objects, the frame loop and its log.</summary>
    public static class Host
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static readonly List<string> log = new List<string>();
        public static bool quit;
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        public static void Reset()
        {
            objects.Clear();
            log.Clear();
            coroutines.Clear();
            touching.Clear();
            Input.Clear();
            Time.timeScale = 1f;
            Cursor.lockState = CursorLockMode.None;
            RenderTexture.active = null;
            SceneManagement.SceneManager.loadedScene = null;
            quit = false;
        }

        /// <summary>One frame: Start where due, Update, the coroutines, then trigger entries.</summary>
        public static void Frame(float step)
        {
            // deltaTime here is the host's fixed step times timeScale; in Unity it is the measured
            // real time since the last frame, scaled by timeScale.
            Time.deltaTime = step * Time.timeScale;
            MonoBehaviour[] behaviours = Active<MonoBehaviour>().ToArray();
            foreach (MonoBehaviour b in behaviours.Where(b => !b.started && b.isActiveAndEnabled))
            {
                b.started = true;
                Send(b, "Start");
            }
            foreach (UI.Button button in Input.clicks.Where(b => b.isActiveAndEnabled))
            {
                Guard(button.onClick.Invoke);
            }
            foreach (MonoBehaviour b in behaviours.Where(b => b.started && b.isActiveAndEnabled))
            {
                Send(b, "Update");
            }
            foreach (Coroutine c in coroutines.ToArray())
            {
                Guard(() => c.Step());
            }
            coroutines.RemoveAll(c => c.done);
            foreach (CharacterController cc in Active<CharacterController>().ToArray())
            {
                foreach (Collider trigger in Active<Collider>().Where(t => t.isTrigger && t.enabled).ToArray())
                {
                    if (!cc.Overlaps(trigger))
                    {
                        touching.Remove((cc, trigger));
                    }
                    else if (touching.Add((cc, trigger)))
                    {
                        // Only the trigger's object gets OnTriggerEnter, after Update, with no
                        // OnTriggerStay or OnTriggerExit; Unity sends trigger messages to both
                        // objects during its physics step before Update, and sends Stay and Exit
                        // as well.
                        trigger.gameObject.SendMessage("OnTriggerEnter", cc);
                    }
                }
            }
            Input.Clear();
        }

        internal static IEnumerable<T> Active<T>()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>());
        }

        internal static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Declared))
                {
                    yield return f;
                }
            }
        }

        /// <summary>Calls a message as Unity finds it: private or public, declared here or in a base class.</summary>
        internal static void Send(Component target, string name, params object[] args)
        {
            (Type, string) key = (target.GetType(), name);
            if (!messages.TryGetValue(key, out MethodInfo method))
            {
                for (Type t = key.Item1; method == null && t != null; t = t.BaseType)
                {
                    method = t.GetMethods(Declared).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
                }
                messages[key] = method;
            }
            if (method != null)
            {
                Guard(() => method.Invoke(target, args));
            }
        }

        /// <summary>An exception in one callback is logged and the frame goes on.</summary>
        internal static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                if (e is TargetInvocationException && e.InnerException != null)
                {
                    e = e.InnerException;
                }
                log.Add(e.GetType().Name + ": " + e.Message);
            }
        }
    }

    /// <summary>The Inspector's part: sets a serialized field, private ones included, by name.</summary>
    public static class Inspector
    {
        public static void Set(Object target, string field, object value)
        {
            Host.Fields(target.GetType()).First(f => f.Name == field).SetValue(target, value);
        }
    }

    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static implicit operator bool(Object o) => Alive(o);
        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();

        public static T FindObjectOfType<T>() where T : Object
        {
            return Host.Active<T>().FirstOrDefault();
        }

        public static void Destroy(Object target)
        {
            // Destruction happens at once here; Unity delays it until after the current Update
            // loop.
            if (target is GameObject g)
            {
                g.SetActive(false);
                Host.objects.Remove(g);
            }
            else if (target is Component c)
            {
                c.gameObject.components.Remove(c);
            }
            target.destroyed = true;
        }
    }

    public class ScriptableObject : Object
    {
    }

    public class GameObject : Object
    {
        public int layer;
        /// <summary>
        /// Any string is accepted; Unity throws when a tag not defined in the Tag Manager is
        /// assigned.
        /// </summary>
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Host.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            // Only the flag changes: unlike Unity, no OnEnable or OnDisable is sent, and no Awake
            // on first activation.
            active = value;
        }

        public bool CompareTag(string value)
        {
            return tag == value;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>Awake runs at once; serialized UnityEvent fields left null are filled, as Unity's serializer does.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            foreach (FieldInfo f in Host.Fields(typeof(T)).Where(f => f.FieldType == typeof(UnityEvent) && f.GetValue(component) == null))
            {
                f.SetValue(component, new UnityEvent());
            }
            // Awake runs even when the object is inactive; Unity defers it until the object is
            // first activated.
            Host.Send(component, "Awake");
            return component;
        }

        public void SendMessage(string message, params object[] args)
        {
            // A message no component defines is silently dropped; Unity's default SendMessage logs
            // an error when there is no receiver.
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
            {
                Host.Send(b, message, args);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public bool CompareTag(string value)
        {
            return gameObject.CompareTag(value);
        }
    }

    /// <summary>Rotation is kept as Euler angles; a child's position is its parent's plus its local offset.</summary>
    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;
        public Quaternion localRotation;

        public Vector3 position
        {
            // Unlike Unity, the parent's rotation and scale are ignored, so a child's offset never
            // turns with its parent.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }
        public Vector3 eulerAngles => parent == null ? localRotation.eulerAngles : parent.eulerAngles + localRotation.eulerAngles;
        public Vector3 forward => TransformDirection(Vector3.forward);
        public Vector3 right => TransformDirection(new Vector3(1f, 0f, 0f));

        public void Rotate(Vector3 eulers)
        {
            localRotation.eulerAngles = localRotation.eulerAngles + eulers;
        }

        /// <summary>Pitch about x, then yaw about y, as Unity's Euler order gives with no roll.</summary>
        public Vector3 TransformDirection(Vector3 d)
        {
            float pitch = eulerAngles.x * MathF.PI / 180f, yaw = eulerAngles.y * MathF.PI / 180f;
            float y = d.y * MathF.Cos(pitch) - d.z * MathF.Sin(pitch);
            float z = d.y * MathF.Sin(pitch) + d.z * MathF.Cos(pitch);
            return new Vector3(d.x * MathF.Cos(yaw) + z * MathF.Sin(yaw), y, -d.x * MathF.Sin(yaw) + z * MathF.Cos(yaw));
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        public bool isActiveAndEnabled => enabled && !destroyed && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>Runs the routine to its first yield at once; the frame loop steps it after Update.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine { routine = routine };
            c.Step();
            if (!c.done)
            {
                // The coroutine is not tied to this behaviour and keeps running when its object is
                // deactivated or destroyed; Unity stops it then.
                Host.coroutines.Add(c);
            }
            return c;
        }
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal bool done;
        object waiting;

        internal void Step()
        {
            if (waiting is Coroutine c && !c.done || waiting is WaitUntil w && !w.predicate())
            {
                return;
            }
            done = !routine.MoveNext();
            waiting = done ? null : routine.Current;
        }
    }

    public class WaitUntil
    {
        internal readonly Func<bool> predicate;

        public WaitUntil(Func<bool> predicate)
        {
            this.predicate = predicate;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TextAreaAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute
    {
        public string menuName;
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode
    {
        E, Tab, Escape, Space, Alpha1, Alpha2
    }

    /// <summary>What the host pressed, released or held for this frame; cleared when the frame ends.</summary>
    public static class Input
    {
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static readonly HashSet<int> buttonsDown = new HashSet<int>();
        public static readonly HashSet<int> buttonsUp = new HashSet<int>();
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        /// <summary>The UI buttons the host clicks this frame, handled after Start as the event system does.</summary>
        public static readonly List<UI.Button> clicks = new List<UI.Button>();
        public static Vector3 mousePosition;

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static bool GetMouseButtonDown(int button) => buttonsDown.Contains(button);
        public static bool GetMouseButtonUp(int button) => buttonsUp.Contains(button);
        /// <summary>
        /// Returns exactly what the host set this frame; Unity's input manager smooths key axes
        /// such as Horizontal and Vertical toward their target over several frames.
        /// </summary>
        public static float GetAxis(string axis) => axes.TryGetValue(axis, out float v) ? v : 0f;

        internal static void Clear()
        {
            keysDown.Clear();
            buttonsDown.Clear();
            buttonsUp.Clear();
            axes.Clear();
            clicks.Clear();
        }
    }

    public enum CursorLockMode
    {
        None, Locked
    }

    public static class Cursor
    {
        public static CursorLockMode lockState;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Host.log.Add(message?.ToString());
        }
    }

    public static class Application
    {
        public static void Quit()
        {
            // Only sets the flag the host loop checks; Unity closes the player.
            Host.quit = true;
        }
    }

    /// <summary>The renderer's stand-in: Render draws nothing.</summary>
    public class Camera : Behaviour
    {
        public int cullingMask = -1;
        public float fieldOfView = 60f;
        public RenderTexture targetTexture;

        public static Camera main => Host.Active<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));

        public void Render()
        {
        }

        /// <summary>The locked cursor sits at the screen's centre, so the ray runs along the camera's forward.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(transform.position, transform.forward);
        }
    }

    public class Light : Behaviour
    {
        public float intensity;
    }

    /// <summary>Keeps its bools; a clip event attached to a bool's value sends its message to this object.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<(string, bool), string> events = new Dictionary<(string, bool), string>();

        public void AddEvent(string parameter, bool value, string message)
        {
            events[(parameter, value)] = message;
        }

        public bool GetBool(string parameter) => bools.TryGetValue(parameter, out bool v) && v;

        public void SetBool(string parameter, bool value)
        {
            bool before = GetBool(parameter);
            bools[parameter] = value;
            if (before != value && events.TryGetValue((parameter, value), out string message))
            {
                // The message goes out at once inside SetBool; in Unity an animation event fires
                // when clip playback reaches its time.
                gameObject.SendMessage(message);
            }
        }
    }

    /// <summary>The speaker's stand-in: logs which sound started.</summary>
    public class AudioSource : Behaviour
    {
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
            Host.log.Add("som: " + name);
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    /// <summary>An axis-aligned box of size around its object.</summary>
    public class Collider : Behaviour
    {
        public bool isTrigger;
        public Vector3 size = Vector3.one;

        internal Vector3 min => transform.position - size * 0.5f;
        internal Vector3 max => transform.position + size * 0.5f;

        internal bool Overlaps(Collider other)
        {
            return min.x < other.max.x && other.min.x < max.x && min.y < other.max.y && other.min.y < max.y
                && min.z < other.max.z && other.min.z < max.z;
        }
    }

    public class CharacterController : Collider
    {
        public void Move(Vector3 motion)
        {
            // Moves straight through everything; Unity's Move stops and slides against colliders
            // in the way.
            transform.position = transform.position + motion;
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        const int DefaultRaycastLayers = ~(1 << 2);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, DefaultRaycastLayers);
        }

        /// <summary>The nearest enabled collider along the ray within the distance and mask, skipping any the ray starts inside.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit { distance = maxDistance };
            foreach (Collider c in Host.Active<Collider>().Where(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                float near = 0f, far = float.MaxValue;
                Vector3 min = c.min, max = c.max;
                for (int axis = 0; axis < 3 && near <= far; axis++)
                {
                    float o = origin[axis], d = direction[axis];
                    if (MathF.Abs(d) < 1e-6f)
                    {
                        far = o < min[axis] || o > max[axis] ? -1f : far;
                        continue;
                    }
                    float t1 = (min[axis] - o) / d, t2 = (max[axis] - o) / d;
                    near = MathF.Max(near, MathF.Min(t1, t2));
                    far = MathF.Min(far, MathF.Max(t1, t2));
                }
                bool inside = origin.x > min.x && origin.x < max.x && origin.y > min.y && origin.y < max.y && origin.z > min.z && origin.z < max.z;
                if (near <= far && !inside && near <= hitInfo.distance)
                {
                    hitInfo = new RaycastHit { collider = c, distance = near };
                }
            }
            return hitInfo.collider != null;
        }
    }

    public struct LayerMask
    {
        public int value;
        static string[] layers;

        public static implicit operator LayerMask(int value) => new LayerMask { value = value };

        /// <summary>Reads the layer names from ProjectSettings/TagManager.asset; -1 for a name it lacks.</summary>
        public static int NameToLayer(string layerName)
        {
            layers ??= File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "TagManager.asset"))
                .Select(l => l.Trim()).SkipWhile(l => l != "layers:").Skip(1).TakeWhile(l => l.StartsWith("-"))
                .Select(l => l.Substring(1).Trim()).ToArray();
            return Array.IndexOf(layers, layerName);
        }
    }

    /// <summary>Textures keep their size only: no pixels.</summary>
    public class Texture : Object
    {
        public int width;
        public int height;
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;

        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
        }
    }

    public enum TextureFormat
    {
        RGB24
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height)
        {
        }

        /// <summary>
        /// Empty: Unity copies pixels from the active render target, the screen or
        /// RenderTexture.active, into the texture here.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        public void Apply()
        {
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            // Rect and pivot are ignored; Unity's sprite uses them for its area and origin.
            return new Sprite { texture = texture };
        }
    }
}
