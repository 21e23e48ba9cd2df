// Stand-in for the Unity engine, which is not to be had here: the members that the scripts in src/
// call, and the host's part that runs them (class Host: one scene, the frame call; input, contacts
// and mouse messages given by the host). No physics simulation, no drawing, no sound.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// The host's part: the one scene that every new GameObject joins, and the frame call.
    /// </summary>
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static float time;

        /// <summary>
        /// Runs one frame: Start where still due, then FixedUpdate, Update and the Invoke calls that
        /// fall due; a key's down or up edge lasts this one frame.
        /// </summary>
        public static void RunFrame(float deltaTime)
        {
            time += deltaTime;
            // Both values get the frame length, so FixedUpdate runs exactly once per frame with
            // the same step. Unity keeps fixedDeltaTime as its own fixed step and may run
            // FixedUpdate zero or several times a frame.
            Time.deltaTime = Time.fixedDeltaTime = deltaTime;
            // Only Start, FixedUpdate and Update are ever called, with Start called on the first
            // frame a behaviour is seen. Unity also calls Awake and OnEnable when a component is
            // added, and LateUpdate after Update.
            Each(b => { if (!b.started) { b.started = true; b.Call("Start"); } });
            Each(b => { if (b.started) b.Call("FixedUpdate"); });
            Each(b => { if (b.started) b.Call("Update"); });
            foreach (var invoke in invokes.Where(i => i.due <= time).ToList())
            {
                invokes.Remove(invoke);
                if (!invoke.target.destroyed)
                    invoke.target.Call(invoke.method);
            }
            Input.EndFrame();
            doomed.ForEach(Remove);
            doomed.Clear();
        }

        /// <summary>
        /// Empties the scene and forgets input, time and what the scripts asked of the engine.
        /// </summary>
        public static void Reset()
        {
            objects.Clear();
            invokes.Clear();
            doomed.Clear();
            time = 0f;
            Input.Reset();
            SceneManager.requestedScene = null;
            Application.quitRequested = false;
            Cursor.current = null;
        }

        static void Remove(Object o)
        {
            if (o is GameObject g)
            {
                objects.Where(c => c.transform.parent == g.transform).ToList().ForEach(Remove);
                objects.Remove(g);
                g.components.ForEach(c => c.destroyed = true);
            }
            else if (o is Component c)
                c.gameObject.components.Remove(c);
            o.destroyed = true;
        }

        static void Each(Action<MonoBehaviour> call)
        {
            foreach (MonoBehaviour b in objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
                if (!b.destroyed && b.enabled && b.gameObject.activeInHierarchy)
                    call(b);
        }
    }

    public class Object
    {
        internal bool destroyed;

        public static implicit operator bool(Object o) => o != null && !o.destroyed;

        /// <summary>
        /// Takes a component, or an object with its children, out of the scene at the end of the
        /// frame.
        /// </summary>
        public static void Destroy(Object o) => Host.doomed.Add(o);
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T component = t.gameObject.GetComponent<T>();
                if (component != null)
                    return component;
            }
            return default;
        }

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Host.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();

        /// <summary>
        /// The host's part: delivers a message (OnTriggerEnter, OnCollisionStay, OnMouseEnter...) to
        /// the behaviours of this object, if it is active.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            // A behaviour without the named method is skipped silently, because Call gets a null
            // method. Unity's SendMessage logs an error by default when no receiver has the
            // method.
            if (activeInHierarchy)
                foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
                    if (!b.destroyed)
                        b.Call(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void Invoke(string methodName, float time) => Host.invokes.Add((this, methodName, Host.time + time));

        internal void Call(string methodName, object value = null)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        Vector3 localPosition;
        public Vector3 eulerAngles;

        public Vector3 position
        {
            // The world position is the parent's position plus the local offset, without the
            // parent's rotation or scale. Unity applies both.
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        /// <summary>
        /// Setting the parent keeps the world position.
        /// </summary>
        public Transform parent
        {
            get => parentTransform;
            set { Vector3 p = position; parentTransform = value; position = p; }
        }

        /// <summary>
        /// relativeTo is ignored and each angle is simply added to eulerAngles modulo 360. Unity
        /// composes the rotation in the given space.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo) =>
            eulerAngles = new Vector3((eulerAngles.x + xAngle) % 360f, (eulerAngles.y + yAngle) % 360f, (eulerAngles.z + zAngle) % 360f);
    }

    public enum Space { World, Self }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 toTarget = target - current;
            float distance = toTarget.magnitude;
            return distance <= maxDistanceDelta ? target : current + toTarget * (maxDistanceDelta / distance);
        }

        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static Vector2 zero => new Vector2(0f, 0f);
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public Rigidbody attachedRigidbody => gameObject.GetComponentInParent<Rigidbody>();
    }

    public class BoxCollider : Collider { }

    public class Collision
    {
        public GameObject gameObject;

        public Collision(GameObject gameObject) { this.gameObject = gameObject; }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public bool useGravity = true;

        /// <summary>
        /// The position changes at once. In Unity, Rigidbody.MovePosition takes effect in the next
        /// physics step.
        /// </summary>
        public void MovePosition(Vector3 position) => transform.position = position;
    }

    /// <summary>
    /// Keeps its parameters; a trigger stays set once set.
    /// </summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetTrigger(string name) => parameters[name] = true;
        public bool GetBool(string name) => parameters.TryGetValue(name, out bool value) && value;
    }

    public class Material : Object { }

    public class Sprite : Object { }

    public class Texture2D : Object { }

    public class MeshRenderer : Component
    {
        public Material[] materials = new Material[0];
    }

    public class SpriteRenderer : Component
    {
        public bool flipX;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }

    public enum KeyCode { None, Escape, Mouse0, Mouse1 }

    /// <summary>
    /// Axes, keys and the mouse as the host sets them.
    /// </summary>
    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        public static Vector3 mousePosition;

        public static float GetAxisRaw(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0f;
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);

        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
        public static void Press(KeyCode key) => down.Add(key);
        public static void Release(KeyCode key) => up.Add(key);

        internal static void EndFrame() { down.Clear(); up.Clear(); }
        internal static void Reset() { axes.Clear(); EndFrame(); mousePosition = default; }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float fixedDeltaTime;
    }

    public static class Mathf
    {
        public const float Rad2Deg = 57.29578f;

        public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is fixed; Unity reports the real window size.
        /// </summary>
        public static int width = 1920;
        public static int height = 1080;
    }

    public enum CursorMode { Auto, ForceSoftware }

    public static class Cursor
    {
        public static Texture2D current;

        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) => current = texture;
    }

    public static class Application
    {
        public static bool quitRequested;

        public static void Quit() => quitRequested = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The scene last asked for: its build index or its name.
        /// </summary>
        public static object requestedScene;

        public static void LoadScene(int sceneBuildIndex) => requestedScene = sceneBuildIndex;
        public static void LoadScene(string sceneName) => requestedScene = sceneName;
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}
