// Stand-in for the Unity engine's core types: only the members the game and the host's part
// (Engine.cs) call. Objects, components and their lifecycle run for real; there is no renderer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent = null) where T : Component
        {
            GameObject source = original.gameObject;
            GameObject clone = Clone(source, parent);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            clone.SetActive(source.activeSelf);
            return (T)clone.components[source.components.IndexOf(original)];
        }

        private static GameObject Clone(GameObject source, Transform parent)
        {
            var clone = new GameObject(source.name + "(Clone)") { activeSelf = false };
            clone.transform.SetParent(parent);
            clone.transform.localPosition = source.transform.localPosition;
            clone.transform.rotation = source.transform.rotation;
            foreach (Component component in source.components.Skip(1))
            {
                // MemberwiseClone keeps every field as it is, so a reference to an object inside
                // the source hierarchy still points there. Unity instead points such references at
                // the clone's matching object.
                var copy = (Component)component.MemberwiseClone();
                if (copy is Behaviour behaviour)
                {
                    behaviour.awoken = behaviour.live = behaviour.started = false;
                }
                clone.Attach(copy);
            }
            foreach (Transform child in source.transform.children)
            {
                // Every cloned child also gets (Clone) added to its name, unlike Unity, where only
                // the root's name changes.
                Clone(child.gameObject, clone.transform).activeSelf = child.gameObject.activeSelf;
            }
            return clone;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = Attach(new Transform());
        }

        public Transform transform { get; }
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
            foreach (Behaviour behaviour in Tree().OfType<Behaviour>().ToList())
            {
                behaviour.Refresh();
            }
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes<RequireComponent>())
            {
                if (!components.Any(required.type.IsInstanceOfType))
                {
                    AddComponent(required.type);
                }
            }
            Component component = Attach((Component)Activator.CreateInstance(type));
            (component as Behaviour)?.Refresh();
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        internal T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        internal IEnumerable<Component> Tree() => components.Concat(transform.children.SelectMany(child => child.gameObject.Tree()));

        internal IEnumerable<T> ActiveInChildren<T>() => activeInHierarchy
            ? components.OfType<T>().Concat(transform.children.SelectMany(child => child.gameObject.ActiveInChildren<T>()))
            : Enumerable.Empty<T>();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool TryGetComponent<T>(out T component) => (component = GetComponent<T>()) != null;
        public T GetComponentInChildren<T>() => gameObject.ActiveInChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => gameObject.ActiveInChildren<T>().ToArray();
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform _parent;

        public Vector3 localPosition { get; set; }
        /// <summary>
        /// Rotation is stored per transform and not inherited, unlike Unity, where turning a parent
        /// turns its children.
        /// </summary>
        public Quaternion rotation { get; set; } = Quaternion.identity;

        public Vector3 position
        {
            // World position only adds up the parents' positions, ignoring their rotation and
            // scale, which Unity also applies.
            get => _parent == null ? localPosition : _parent.position + localPosition;
            set => localPosition = _parent == null ? value : value - _parent.position;
        }

        public Transform parent => _parent;

        public void SetParent(Transform parent)
        {
            Vector3 world = position;
            _parent?.children.Remove(this);
            _parent = parent;
            _parent?.children.Add(this);
            position = world;
        }
    }

    /// <summary>Awake runs once, when first active; OnEnable and OnDisable follow enabled and active.</summary>
    public class Behaviour : Component
    {
        private bool _enabled = true;
        internal bool awoken, live, started;

        public bool enabled
        {
            get => _enabled;
            set
            {
                _enabled = value;
                Refresh();
            }
        }

        internal void Refresh()
        {
            bool active = gameObject.activeInHierarchy;
            if (active && !awoken)
            {
                awoken = true;
                Engine.behaviours.Add(this);
                Call("Awake");
            }
            if (live != (active && _enabled))
            {
                live = !live;
                Call(live ? "OnEnable" : "OnDisable");
            }
        }

        internal void Call(string method)
        {
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Here the coroutine runs until it ends or is stopped, even if this object is deactivated,
        /// unlike Unity, which stops it then.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { routine = routine };
            Engine.coroutines.Add(coroutine);
            Engine.Advance(coroutine);
            return coroutine;
        }

        public void StopCoroutine(Coroutine coroutine)
        {
            Engine.coroutines.Remove(coroutine);
        }
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal float wait;
        internal int frame;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public record struct Vector2(float x, float y);

    public record struct Vector3Int(int x, int y, int z);

    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 up => new Vector3(0, 1, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public record struct Quaternion(float x, float y, float z, float w)
    {
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        public static Quaternion Euler(float x, float y, float z)
        {
            const float radians = MathF.PI / 180;
            return From(System.Numerics.Quaternion.CreateFromYawPitchRoll(y * radians, x * radians, z * radians));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => From(a.ToNumerics() * b.ToNumerics());
        public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => From(System.Numerics.Quaternion.Slerp(a.ToNumerics(), b.ToNumerics(), t));

        private System.Numerics.Quaternion ToNumerics() => new System.Numerics.Quaternion(x, y, z, w);
        private static Quaternion From(System.Numerics.Quaternion q) => new Quaternion(q.X, q.Y, q.Z, q.W);
    }

    public record struct Color(float r, float g, float b, float a);

    public static class Mathf
    {
        public static int Max(int a, int b) => Math.Max(a, b);
        public static int Min(int a, int b) => Math.Min(a, b);
    }

    public static class Random
    {
        private static readonly System.Random Generator = new System.Random();

        /// <summary>
        /// Max is never returned here, while Unity's float Range includes it.
        /// </summary>
        public static float Range(float min, float max) => min + (float)Generator.NextDouble() * (max - min);

        public static Vector3 insideUnitSphere
        {
            get
            {
                var point = new Vector3(Range(-1, 1), Range(-1, 1), Range(-1, 1));
                return point.x * point.x + point.y * point.y + point.z * point.z <= 1 ? point : insideUnitSphere;
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        public static void LogError(object message, Object context) => Console.Error.WriteLine($"{message} ({context?.name})");
    }

    public class SerializeField : Attribute { }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class SpaceAttribute : Attribute { }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string menuName { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        internal readonly Type type;

        public RequireComponent(Type type) => this.type = type;
    }

    public class ScriptableObject : Object { }

    public class Sprite : Object { }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height) => (this.width, this.height) = (width, height);

        public int width { get; }
        public int height { get; }
    }

    public class RenderTexture : Object
    {
        private bool _created;

        /// <summary>
        /// Only a flag is set here, while Unity's Create allocates the texture on the GPU.
        /// </summary>
        public bool Create() => _created = true;
        public void Release() => _created = false;
        public bool IsCreated() => _created;
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Any live camera counts here, while Unity's Camera.main takes the first enabled camera
        /// tagged MainCamera.
        /// </summary>
        public static Camera main => Engine.behaviours.OfType<Camera>().FirstOrDefault(camera => camera.live);

        /// <summary>A unit a pixel from the camera: a plain stand-in for the projection.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + position;
    }

    public class Canvas : Behaviour { }

    public class Collider : Behaviour { }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; } = true;

        public void Stop(bool withChildren = true)
        {
            foreach (ParticleSystem system in withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this })
            {
                system.isPlaying = false;
            }
        }
    }

    public enum CursorMode
    {
        Auto
    }

    public static class Cursor
    {
        public static Texture2D texture { get; private set; }
        public static Vector2 hotspot { get; private set; }

        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode)
        {
            Cursor.texture = texture;
            Cursor.hotspot = hotspot;
        }
    }
}
