// Stand-in for UnityEngine's objects and components: GameObject, Transform, MonoBehaviour and the
// built-in components the game uses. Only position, rotation and flags are kept; nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>False for null and for an object destroyed at the end of an earlier frame.</summary>
        public static implicit operator bool(Object o) => (object)o != null && !o.destroyed;

        /// <summary>Copies the object and its components; the copies get Awake now and Start next frame.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var izvor = (GameObject)original;
            var kopija = new GameObject(izvor.name + "(Clone)") { tag = izvor.tag };
            kopija.transform.position = position;
            kopija.transform.rotation = rotation;
            foreach (var c in izvor.components)
            {
                var k = (Component)c.MemberwiseClone();
                k.gameObject = kopija;
                k.started = false;
                kopija.components.Add(k);
            }
            foreach (var k in kopija.components.ToList()) Engine.Call(k, "Awake");
            return kopija;
        }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj) { if (obj != null) Engine.toDestroy.Add(obj); }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            Engine.Call(c, "Awake");
            return c;
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        /// <summary>Calls the method on every component of the object; an IEnumerator result runs as a coroutine.</summary>
        public void SendMessage(string methodName) => SendMessage(methodName, null);
        public void SendMessage(string methodName, object value)
        {
            foreach (var c in components.ToList())
                if (value == null) Engine.Call(c, methodName); else Engine.Call(c, methodName, value);
        }

        /// <summary>The first object of that name, in creation order.</summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal bool started;
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
    }

    public enum Space { World, Self }

    /// <summary>A child keeps its offset from its parent (translation only); rotation is world rotation.</summary>
    public class Transform : Component
    {
        Vector3 local;
        Transform parent_;
        public Quaternion rotation = Quaternion.identity;

        public Vector3 position
        {
            get => parent_ == null ? local : parent_.position + local;
            set => local = parent_ == null ? value : value - parent_.position;
        }
        public Transform parent
        {
            get => parent_;
            set { var p = position; parent_ = value; position = p; }
        }
        public Vector3 eulerAngles => rotation.eulerAngles;
        public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }

        public void Rotate(Vector3 axis, float angle) => rotation = rotation * Quaternion.AngleAxis(angle, axis);
        public void Rotate(Vector3 eulers, Space relativeTo) =>
            rotation = relativeTo == Space.World ? Quaternion.Euler(eulers) * rotation : rotation * Quaternion.Euler(eulers);
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
        internal bool IsChildOf(Transform t) => parent_ != null && (parent_ == t || parent_.IsChildOf(t));
    }

    public class Behaviour : Component { public bool enabled = true; }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs to the first yield at once; ends with its object.</summary>
        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    public class Collider : Behaviour
    {
        /// <summary>Set by the host: the collider's box, centred on the object.</summary>
        public Vector3 size = Vector3.one;
        public Bounds bounds => new Bounds(transform.position, size);
    }

    public class Collision
    {
        public readonly GameObject gameObject;
        public Collision(GameObject other) { gameObject = other; }
    }

    public class Renderer : Behaviour { }

    /// <summary>Moved by the engine's fixed step; collisions are sent by the host.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public bool useGravity = true;
        public float mass = 1;
        public void AddForce(Vector3 force) => velocity += force * Time.fixedDeltaTime / mass;
    }

    /// <summary>No sound: it only keeps whether it is playing.</summary>
    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Light : Behaviour { public float intensity = 1; }

    public class Texture : Object { public int height; }

    public class GUIElement : Behaviour { }
    public class GUIText : GUIElement { public string text = ""; public Vector2 pixelOffset; public int fontSize; }
    public class GUITexture : GUIElement { public Texture texture; public Rect pixelInset; }

    public class Camera : Behaviour
    {
        bool custom;
        Matrix4x4 projection;

        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        /// <summary>Perspective (60 degrees, near 0.3, far 1000, the screen's aspect) until set.</summary>
        public Matrix4x4 projectionMatrix
        {
            get => custom ? projection : Matrix4x4.Perspective(60, (float)Screen.width / Screen.height, 0.3f, 1000);
            set { projection = value; custom = true; }
        }

        /// <summary>Camera space looks down -z, as in OpenGL.</summary>
        public Matrix4x4 worldToCameraMatrix
        {
            get
            {
                var v = Matrix4x4.TR(transform.position, transform.rotation).inverse;
                for (int c = 0; c < 4; c++) v[2, c] = -v[2, c];
                return v;
            }
        }

        /// <summary>Pixels from the bottom left; z is the distance in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var view = worldToCameraMatrix.MultiplyPoint(p);
            var clip = projectionMatrix * new Vector4(view.x, view.y, view.z, 1);
            return new Vector3((clip.x / clip.w + 1) / 2 * Screen.width, (clip.y / clip.w + 1) / 2 * Screen.height, -view.z);
        }

        /// <summary>Undoes WorldToScreenPoint: solves the projection for x and y at the given depth.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            var P = projectionMatrix;
            float xn = 2 * s.x / Screen.width - 1, yn = 2 * s.y / Screen.height - 1, vz = -s.z;
            float a = P[0, 0] - xn * P[3, 0], b = P[0, 1] - xn * P[3, 1];
            float c = P[1, 0] - yn * P[3, 0], d = P[1, 1] - yn * P[3, 1];
            float e = xn * (P[3, 2] * vz + P[3, 3]) - (P[0, 2] * vz + P[0, 3]);
            float f = yn * (P[3, 2] * vz + P[3, 3]) - (P[1, 2] * vz + P[1, 3]);
            float det = a * d - b * c;
            var view = new Vector3((e * d - b * f) / det, (a * f - e * c) / det, vz);
            return worldToCameraMatrix.inverse.MultiplyPoint(view);
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}
