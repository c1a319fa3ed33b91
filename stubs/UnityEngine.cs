// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement), which can't
// be had here. No renderer, physics or editor: Engine is a plain frame loop that calls the scripts'
// lifecycle methods by name, runs coroutines at a fixed deltaTime, sends 2D trigger contacts between
// boxes, loads scenes through builders that the host registers, and prints what the screen would show.
// Sound prints one line for what would be heard.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;

        public RequireComponent(Type type) => this.type = type;
    }

#pragma warning disable CS0660, CS0661
    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aAlive = (object)a != null && !a.destroyed;
            bool bAlive = (object)b != null && !b.destroyed;
            return aAlive || bAlive ? ReferenceEquals(a, b) : true;
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        // Copies the object, its tag and its components with their fields. The copy is active, as
        // one of a prefab asset is, so an inactive prefab in the scene stays asleep while its copies run.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.components.Clear();
            foreach (Component component in original.components)
            {
                copy.components.Add(component.CopyTo(copy));
            }
            copy.transform.position = position;
            return copy;
        }

        // Takes effect at the end of the frame in which t seconds have passed.
        public static void Destroy(Object obj, float t = 0f)
        {
            Engine.destroys.Add((obj as GameObject, Time.time + t));
        }

        // The components of type T on every active object.
        public static T[] FindObjectsOfType<T>() => Engine.objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).ToArray();

        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
    }
#pragma warning restore CS0660, CS0661

    public class ScriptableObject : Object { }

    public class Material : Object { }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        private bool active = true;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public Transform transform => GetComponent<Transform>();

        public T AddComponent<T>() where T : Component
        {
            foreach (RequireComponent required in typeof(T).GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (!components.Any(required.type.IsInstanceOfType))
                {
                    Add(required.type);
                }
            }
            return (T)Add(typeof(T));
        }

        internal Component Add(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public bool CompareTag(string other) => tag == other;

        public void SetActive(bool value)
        {
            if (active && !value)
            {
                foreach (Component component in components.Where(c => c.awoken))
                {
                    Engine.Call(component, "OnDisable");
                }
            }
            active = value;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal bool awoken, started;

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public bool CompareTag(string tag) => gameObject.CompareTag(tag);

        // What the screen shows of this component.
        internal virtual string Shows => "";

        internal Component CopyTo(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            copy.awoken = copy.started = false;
            return copy;
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    // Its box is centred on transform.position, with transform.localScale's x and y as its size.
    public class BoxCollider2D : Collider2D { }

    public enum CollisionDetectionMode2D
    {
        Discrete,
        Continuous
    }

    public class Rigidbody2D : Component
    {
        public bool isKinematic;
        public CollisionDetectionMode2D collisionDetectionMode;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        internal override string Shows => " sprite " + sprite?.name;
    }

    public class Animator : Component
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;

        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
    }

    // No device plays sound here: each call prints what would be heard.
    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine($"Audio play {clip?.name}{(loop ? " (loop)" : "")}");
        }

        public void Stop()
        {
            isPlaying = false;
            Console.WriteLine($"Audio stop {clip?.name}");
        }

        public void PlayOneShot(AudioClip oneShot) => Console.WriteLine($"Audio one-shot {oneShot.name}");
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        // A binary fraction, so that waits of whole seconds end on a frame.
        public static float deltaTime => 1f / 64f;
        public static float time { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);

        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Mathf
    {
        public static float Clamp01(float value) => Math.Clamp(value, 0f, 1f);

        public static float Max(float a, float b) => Math.Max(a, b);

        public static int CeilToInt(float f) => (int)Math.Ceiling(f);
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        // The maximum is excluded.
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);

        // The maximum is included.
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (maxInclusive - minInclusive) * random.Next(0x1000001) / 0x1000000;
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        private Vector3(System.Numerics.Vector3 v) : this(v.X, v.Y, v.Z)
        {
        }

        internal System.Numerics.Vector3 Numerics => new System.Numerics.Vector3(x, y, z);

        public static Vector3 zero => new Vector3();

        // As in Unity, a vector too short to normalise gives zero.
        public Vector3 normalized => Numerics.Length() > 1e-5f ? new Vector3(System.Numerics.Vector3.Normalize(Numerics)) : zero;

        public static Vector3 Reflect(Vector3 inDirection, Vector3 inNormal) => new Vector3(System.Numerics.Vector3.Reflect(inDirection.Numerics, inNormal.Numerics));

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.Numerics + b.Numerics);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.Numerics - b.Numerics);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.Numerics * d);
        public static Vector3 operator *(Quaternion rotation, Vector3 point) => new Vector3(System.Numerics.Vector3.Transform(point.Numerics, rotation.value));
    }

    public struct Quaternion
    {
        internal System.Numerics.Quaternion value;

        public static Quaternion identity => new Quaternion { value = System.Numerics.Quaternion.Identity };

        // Degrees about z, then x, then y, as in Unity.
        public static Quaternion Euler(float x, float y, float z)
        {
            const float radians = MathF.PI / 180f;
            return new Quaternion { value = System.Numerics.Quaternion.CreateFromYawPitchRoll(y * radians, x * radians, z * radians) };
        }
    }

    // The host's side of the stand-in: it steps frames, loads scenes, sets serialized fields and reads the screen.
    public static partial class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(GameObject obj, float at)> destroys = new List<(GameObject, float)>();
        private static readonly List<(MonoBehaviour owner, IEnumerator routine, float until)> coroutines = new List<(MonoBehaviour, IEnumerator, float)>();
        private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        // The scene builders by build index: each makes a scene's objects, as its scene file would.
        public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();

        // Sets a field as Unity's serializer does, private [SerializeField] ones included.
        public static T Set<T>(this T target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
            return target;
        }

        // Gives every public reference of a script an object, a component or a material of its own, named
        // like the field, as a scene file would.
        public static T Wire<T>(this T script)
        {
            foreach (FieldInfo field in typeof(T).GetFields())
            {
                if (field.FieldType == typeof(Material))
                {
                    field.SetValue(script, new Material { name = field.Name });
                }
                else if (field.FieldType == typeof(GameObject))
                {
                    field.SetValue(script, new GameObject(field.Name));
                }
                else if (typeof(Component).IsAssignableFrom(field.FieldType))
                {
                    field.SetValue(script, new GameObject(field.Name).Add(field.FieldType));
                }
            }
            return script;
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            Time.time += Time.deltaTime;
            List<Component> all = objects.SelectMany(o => o.components).ToList();
            foreach (Component c in all.Where(c => !c.awoken && Running(c)))
            {
                c.awoken = true;
                Call(c, "Awake");
                Call(c, "OnEnable");
            }
            Flush();
            foreach (Component c in all.Where(c => c.awoken && !c.started && Running(c)))
            {
                c.started = true;
                Call(c, "Start");
            }
            foreach (Component c in all.Where(c => c.started && Running(c)))
            {
                Call(c, "Update");
            }
            foreach (var coroutine in coroutines.ToList())
            {
                if (!Running(coroutine.owner))
                {
                    coroutines.Remove(coroutine);
                }
                else if (Time.time >= coroutine.until)
                {
                    coroutines.Remove(coroutine);
                    Resume(coroutine.owner, coroutine.routine);
                }
            }
            Touch();
            Flush();
        }

        // Each active object, with what it shows: text, material or sprite.
        public static string Screen() => string.Join("\n", objects.Where(o => o.activeSelf).Select(o => "  " + o.name + string.Concat(o.components.Select(c => c.Shows))));

        // Destroys every object, kept ones too, so that a test starts from an empty title scene.
        public static void Reset()
        {
            objects.ToList().ForEach(DestroyNow);
            destroys.Clear();
            coroutines.Clear();
            touching.Clear();
            Scenes.Clear();
            SceneManager.active = 0;
        }

        internal static void Load(int index)
        {
            objects.Where(o => !o.kept).ToList().ForEach(DestroyNow);
            SceneManager.active = index;
            if (Scenes.TryGetValue(index, out Action build))
            {
                build();
            }
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                float wait = routine.Current is WaitForSeconds w ? w.seconds : Time.deltaTime;
                coroutines.Add((owner, routine, Time.time + wait));
            }
        }

        internal static void Call(Component c, string method, params object[] args)
        {
            c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        private static bool Running(Component c) => !c.destroyed && c.gameObject.activeSelf;

        private static void Flush()
        {
            foreach (var due in destroys.Where(d => d.at <= Time.time).ToList())
            {
                destroys.Remove(due);
                DestroyNow(due.obj);
            }
        }

        private static void DestroyNow(GameObject obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            foreach (Component c in obj.components.Where(c => c.awoken))
            {
                if (obj.activeSelf)
                {
                    Call(c, "OnDisable");
                }
                Call(c, "OnDestroy");
            }
            obj.destroyed = true;
            obj.components.ForEach(c => c.destroyed = true);
            objects.Remove(obj);
        }

        // Boxes that begin to overlap, one of them a trigger, send OnTriggerEnter2D to every script on both objects.
        private static void Touch()
        {
            List<BoxCollider2D> boxes = objects.Where(o => o.activeSelf).Select(o => o.GetComponent<BoxCollider2D>()).Where(b => b != null).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider2D a = boxes[i], b = boxes[j];
                    Vector3 d = a.transform.position - b.transform.position, size = a.transform.localScale + b.transform.localScale;
                    if ((a.isTrigger || b.isTrigger) && Math.Abs(d.x) * 2 < size.x && Math.Abs(d.y) * 2 < size.y && now.Add((a, b)) && !touching.Contains((a, b)))
                    {
                        a.gameObject.components.ToList().ForEach(c => Call(c, "OnTriggerEnter2D", b));
                        b.gameObject.components.ToList().ForEach(c => Call(c, "OnTriggerEnter2D", a));
                    }
                }
            }
            touching = now;
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Material material;
        internal override string Shows => " material " + material?.name;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        internal static int active;

        public static Scene GetActiveScene() => new Scene { buildIndex = active };

        // Destroys every object not kept by DontDestroyOnLoad and runs the builder registered for that index.
        public static void LoadScene(int sceneBuildIndex) => Engine.Load(sceneBuildIndex);
    }
}
