// A stand-in for the Unity engine (namespace UnityEngine), not Unity itself: only the members the game's
// scripts call, plus the little the host does to play them (Host: frames, keys, pointer presses, assets).
// No rendering, sound device or physics: a rigidbody only keeps its velocity, and the host stages each hit.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        internal static readonly Dictionary<GameObject, float> destroyAt = new Dictionary<GameObject, float>();
        string m_name;

        public virtual string name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        //a copy of the object with its components and children, in the active scene
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            GameObject copy = source.Copy(position, rotation);
            copy.name = source.name + "(Clone)";
            if (original is GameObject)
            {
                return copy as T;
            }
            return copy.components[source.components.IndexOf(original as Component)] as T;
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        //goes at the end of the frame in which its time comes; the earliest time set stands
        public static void Destroy(Object obj, float t)
        {
            // The cast means a component passed here throws InvalidCastException. In Unity,
            // Destroy on a component removes only that component.
            GameObject gameObject = (GameObject)obj;
            float due = Time.time + t;
            if (!destroyAt.TryGetValue(gameObject, out float set) || due < set)
            {
                destroyAt[gameObject] = due;
            }
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            SceneManager.objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            // Only the flag changes here. Unity also calls OnEnable or OnDisable on the object's
            // scripts.
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        //an active object of the active scene, at any depth
        public static GameObject Find(string name)
        {
            // The whole string is compared with the name here. Unity's GameObject.Find also
            // accepts a path with slashes.
            return SceneManager.objects.Find(o => o.name == name && o.activeInHierarchy);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // Any string works as a tag here, and an unknown one gives an empty array. Unity
            // throws for a tag not defined in the project.
            return SceneManager.objects.FindAll(o => o.tag == tag && o.activeInHierarchy).ToArray();
        }

        //calls the method on each script of the object that has it
        public void SendMessage(string methodName, object value)
        {
            // Here, when no script has the method, nothing happens. Unity's SendMessage by default
            // logs an error when no receiver is found.
            if (!SceneManager.objects.Contains(this))
            {
                return;
            }
            foreach (Component component in components.ToArray())
            {
                (component as MonoBehaviour)?.Call(methodName, value);
            }
        }

        internal GameObject Copy(Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(name);
            copy.tag = tag;
            copy.activeSelf = activeSelf;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Component component in components)
            {
                if (component != transform)
                {
                    copy.components.Add(component.CopyTo(copy));
                }
            }
            foreach (Transform child in transform.children)
            {
                // Each child is placed at its old offset from the root without turning that offset
                // by the new rotation. Unity keeps the child's local position, so in Unity the
                // offset turns with the root.
                child.gameObject.Copy(position + (child.position - transform.position), child.rotation).transform.parent = copy.transform;
            }
            return copy;
        }

        //leaves the scene with its children
        internal void Remove()
        {
            SceneManager.objects.Remove(this);
            foreach (Transform child in transform.children)
            {
                child.gameObject.Remove();
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        //itself and its active descendants
        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            Collect(transform, found);
            return found.ToArray();
        }

        static void Collect<T>(Transform node, List<T> found)
        {
            if (!node.gameObject.activeSelf)
            {
                return;
            }
            foreach (Component component in node.gameObject.components)
            {
                if (component is T t)
                {
                    found.Add(t);
                }
            }
            foreach (Transform child in node.children)
            {
                Collect(child, found);
            }
        }

        internal Component CopyTo(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            if (copy is MonoBehaviour script)
            {
                script.started = false;
            }
            return copy;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        //the scripts' messages are private: called by name
        internal void Call(string methodName, params object[] args)
        {
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform m_parent;

        /// <summary>
        /// This is a world position with no link to the parent, so moving a parent leaves its
        /// children where they are. Unity carries children along with their parent.
        /// </summary>
        public Vector3 position { get; set; }
        public Quaternion rotation { get; set; } = Quaternion.identity;

        public Transform parent
        {
            get { return m_parent; }
            set
            {
                m_parent?.children.Remove(this);
                m_parent = value;
                m_parent?.children.Add(this);
            }
        }

        //a direct child by name, inactive ones too
        public Transform Find(string name)
        {
            return children.Find(c => c.name == name);
        }

        public void Translate(Vector3 translation)
        {
            Translate(translation.x, translation.y, translation.z, Space.Self);
        }

        public void Translate(float x, float y, float z)
        {
            Translate(x, y, z, Space.Self);
        }

        public void Translate(float x, float y, float z, Space relativeTo)
        {
            Vector3 translation = new Vector3(x, y, z);
            position += relativeTo == Space.World ? translation : rotation * translation;
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            Rotate(xAngle, yAngle, zAngle, Space.Self);
        }

        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo)
        {
            Quaternion euler = Quaternion.Euler(xAngle, yAngle, zAngle);
            rotation = relativeTo == Space.World ? euler * rotation : rotation * euler;
        }

        public Vector3 TransformDirection(Vector3 direction)
        {
            return rotation * direction;
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 up => new Vector3(0, 1, 0);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public override string ToString()
        {
            return FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
        }
    }

    public struct Quaternion
    {
        System.Numerics.Quaternion q;

        public static Quaternion identity => new Quaternion { q = System.Numerics.Quaternion.Identity };

        //degrees, turned about z, then x, then y
        internal static Quaternion Euler(float x, float y, float z)
        {
            const float rad = MathF.PI / 180f;
            return new Quaternion { q = System.Numerics.Quaternion.CreateFromYawPitchRoll(y * rad, x * rad, z * rad) };
        }

        public static Quaternion operator *(Quaternion lhs, Quaternion rhs) => new Quaternion { q = lhs.q * rhs.q };

        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            System.Numerics.Vector3 v = System.Numerics.Vector3.Transform(new System.Numerics.Vector3(point.x, point.y, point.z), rotation.q);
            return new Vector3(v.X, v.Y, v.Z);
        }
    }

    public readonly record struct Color(float r, float g, float b, float a)
    {
        public static Color black => new Color(0, 0, 0, 1);
        public static Color red => new Color(1, 0, 0, 1);
    }

    public enum Space
    {
        World,
        Self
    }

    public enum KeyCode
    {
        A,
        D,
        S,
        W,
        Space,
        UpArrow,
        DownArrow,
        RightArrow,
        LeftArrow
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
    }

    //kept in memory only
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key) => values.TryGetValue(key, out int value) ? value : 0;

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static void DeleteAll()
        {
            values.Clear();
        }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object => assets.TryGetValue(path, out Object asset) ? asset as T : null;
    }

    public class AudioClip : Object
    {
    }

    //no sound device: keeps what it was told to play
    public class AudioSource : Behaviour
    {
        public readonly List<AudioClip> oneShots = new List<AudioClip>();
        /// <summary>
        /// This stays true until Stop. In Unity it turns false on its own when a non-looping clip
        /// ends.
        /// </summary>
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
            oneShots.Add(clip);
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }

        //one 0.02 s physics step at mass 1
        public void AddForce(Vector3 force)
        {
            velocity += force * 0.02f;
        }
    }

    public class Collider : Component
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored, so AddComponent adds nothing more here. Unity also adds the
        /// required component.
        /// </summary>
        public RequireComponent(Type requiredComponent)
        {
        }
    }

    //the Unity player's part: frames, keys, pointer presses, and the assets it loads
    public static class Host
    {
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            List<MonoBehaviour> scripts = new List<MonoBehaviour>();
            foreach (GameObject gameObject in SceneManager.objects.FindAll(o => o.activeInHierarchy))
            {
                foreach (Component component in gameObject.components)
                {
                    if (component is MonoBehaviour script && script.enabled)
                    {
                        scripts.Add(script);
                    }
                }
            }
            foreach (MonoBehaviour script in scripts.FindAll(s => !s.started))
            {
                script.started = true;
                script.Call("Start");
            }
            foreach (MonoBehaviour script in scripts)
            {
                script.Call("Update");
            }
            foreach (GameObject gameObject in SceneManager.objects)
            {
                Rigidbody body = gameObject.GetComponent<Rigidbody>();
                if (body != null)
                {
                    gameObject.transform.position += body.velocity * deltaTime;
                }
            }
            foreach (GameObject gameObject in new List<GameObject>(Object.destroyAt.Keys))
            {
                if (Object.destroyAt[gameObject] <= Time.time)
                {
                    Object.destroyAt.Remove(gameObject);
                    gameObject.transform.parent = null;
                    gameObject.Remove();
                }
            }
            Input.pressed.Clear();
        }

        public static void Press(KeyCode key)
        {
            Input.held.Add(key);
            Input.pressed.Add(key);
        }

        public static void Release(KeyCode key)
        {
            Input.held.Remove(key);
        }

        public static void PointerDown(GameObject target)
        {
            Pointer(target, EventTriggerType.PointerDown);
        }

        public static void PointerUp(GameObject target)
        {
            Pointer(target, EventTriggerType.PointerUp);
        }

        static void Pointer(GameObject target, EventTriggerType type)
        {
            foreach (Component component in target.components.ToArray())
            {
                if (component is EventTrigger trigger)
                {
                    trigger.triggers.FindAll(e => e.eventID == type).ForEach(e => e.callback.Invoke(new BaseEventData()));
                }
            }
        }

        //a prefab: an asset, out of the scene
        public static void Asset(GameObject prefab)
        {
            prefab.Remove();
        }

        public static void Resource(string path, GameObject prefab)
        {
            Asset(prefab);
            Resources.assets[path] = prefab;
        }
    }
}
