// Stand-in for the Unity engine's scripting API: not Unity, only the members that src/ calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Clones a GameObject with its own copy of each component, at that position in the scene.
        /// Rotation is not modelled.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = (GameObject)original;
            GameObject clone = new GameObject(source.name + "(Clone)");
            foreach (Component component in source.components.Where(c => !(c is Transform)))
            {
                Component copy = (Component)component.MemberwiseClone();
                copy.gameObject = clone;
                clone.components.Add(copy);
            }
            clone.transform.localScale = source.transform.localScale;
            clone.transform.position = position;
            return clone;
        }

        public static void Destroy(Object obj)
        {
            Host.scene.Remove((GameObject)obj);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public readonly Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.scene.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = Vector3.one;
        public Transform parent;

        public Vector3 forward
        {
            get { return new Vector3(0, 0, 1); }
        }

        public Vector3 up
        {
            get { return Vector3.up; }
        }

        /// <summary>
        /// The scales multiplied up the parents, so anything inside a group scaled to zero is hidden.
        /// </summary>
        public Vector3 lossyScale
        {
            get
            {
                Vector3 outer = parent == null ? Vector3.one : parent.lossyScale;
                return new Vector3(localScale.x * outer.x, localScale.y * outer.y, localScale.z * outer.z);
            }
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public static void print(object message)
        {
            Console.WriteLine(message);
        }

        /// <summary>
        /// Runs the routine to its first yield now; the frame loop resumes it once its wait is over.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Host.Advance(routine);
        }
    }

    /// <summary>
    /// Mass 1, no gravity and no collisions; each physics step moves the body and damps its motion.
    /// </summary>
    public class Rigidbody : Component
    {
        private const float Damping = 0.95f;
        private const float SleepThreshold = 0.05f;

        private Vector3 velocity;
        private Vector3 angularVelocity;

        /// <summary>
        /// As Unity's default force mode: the force acts over one fixed step.
        /// </summary>
        public void AddForce(Vector3 force)
        {
            velocity = velocity + force * Host.FixedStep;
        }

        public void AddTorque(Vector3 torque)
        {
            angularVelocity = angularVelocity + torque * Host.FixedStep;
        }

        public bool IsSleeping()
        {
            return velocity.magnitude < SleepThreshold && angularVelocity.magnitude < SleepThreshold;
        }

        internal void Step()
        {
            transform.position = transform.position + velocity * Host.FixedStep;
            velocity = velocity * Damping;
            angularVelocity = angularVelocity * Damping;
        }
    }

    public class TextMesh : Component
    {
        public string text;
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

        public static Vector3 zero
        {
            get { return new Vector3(0, 0, 0); }
        }

        public static Vector3 one
        {
            get { return new Vector3(1, 1, 1); }
        }

        public static Vector3 up
        {
            get { return new Vector3(0, 1, 0); }
        }

        public float magnitude
        {
            get { return (float)Math.Sqrt(x * x + y * y + z * z); }
        }

        public Vector3 normalized
        {
            get { return magnitude > 0 ? this * (1 / magnitude) : zero; }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public static bool operator ==(Vector3 a, Vector3 b)
        {
            return (a - b).magnitude < 1e-5f;
        }

        public static bool operator !=(Vector3 a, Vector3 b)
        {
            return !(a == b);
        }
    }

    /// <summary>
    /// Rotation is not modelled, so identity carries no value.
    /// </summary>
    public struct Quaternion
    {
        public static Quaternion identity
        {
            get { return new Quaternion(); }
        }
    }

    public static class Random
    {
        private static readonly System.Random generator = new System.Random();

        /// <summary>
        /// A value from min to max, both included.
        /// </summary>
        public static float Range(float min, float max)
        {
            return (float)(min + (max - min) * (generator.Next(int.MaxValue) / (double)(int.MaxValue - 1)));
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public enum RuntimePlatform
    {
        WindowsEditor,
        Android,
        LinuxPlayer
    }

    /// <summary>
    /// The host sets platform and dataPath. There is no browser: OpenURL prints the address.
    /// </summary>
    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static string dataPath = Environment.CurrentDirectory + "/Assets";

        public static void OpenURL(string url)
        {
            Console.WriteLine("Open URL: " + url);
        }

        public static void Quit()
        {
            Console.WriteLine("Application Quit");
            Host.quitting = true;
        }
    }

    /// <summary>
    /// Kept in memory; Save writes them to FilePath, which the next launch reads back.
    /// </summary>
    public static class PlayerPrefs
    {
        private static string filePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify), "unity3d", "PlayerPrefs.txt");
        private static Dictionary<string, int> values;

        /// <summary>
        /// The host may point the prefs at another file; they are read from it on next use.
        /// </summary>
        public static string FilePath
        {
            get { return filePath; }
            set
            {
                filePath = value;
                values = null;
            }
        }

        private static Dictionary<string, int> Values
        {
            get
            {
                if (values == null)
                {
                    values = File.Exists(filePath)
                        ? File.ReadAllLines(filePath).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
                        : new Dictionary<string, int>();
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return Values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
        }

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(filePath)));
            File.WriteAllLines(filePath, Values.Select(pair => pair.Key + "=" + pair.Value));
        }
    }
}
