// Stand-in for the rest of the UnityEngine namespace that src/ uses: vectors, colour, random
// numbers, time, input, logging, application, resources, sound, camera, physics and the
// inspector attributes. Only the members that src/ and the host call.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine {
    public struct Vector2 {
        public float x;
        public float y;

        public Vector2(float x, float y) {
            this.x = x;
            this.y = y;
        }

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

        public override string ToString() => $"({x:0.##}, {y:0.##})";
    }

    public struct Vector3 {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z = 0) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);

        public static Vector3 operator *(Vector3 v, float d) => new Vector3(v.x * d, v.y * d, v.z * d);

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) {
            Vector3 d = new Vector3(target.x - current.x, target.y - current.y, target.z - current.z);
            float distance = MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
            if (distance <= maxDistanceDelta) {
                return target;
            }
            float f = maxDistanceDelta / distance;
            return new Vector3(current.x + d.x * f, current.y + d.y * f, current.z + d.z * f);
        }

        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    public struct Color {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a = 1) {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white => new Color(1, 1, 1);
        public static Color green => new Color(0, 1, 0);
    }

    public static class Random {
        private static System.Random random = new System.Random();

        public static void InitState(int seed) {
            random = new System.Random(seed);
        }

        /// <summary>
        /// The maximum is excluded.
        /// </summary>
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);

        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
    }

    public static class Time {
        public static float time { get; internal set; }
        /// <summary>
        /// Every frame lasts 0.02 seconds here. In Unity, deltaTime is the measured length of the
        /// last frame.
        /// </summary>
        public static float deltaTime => 0.02f;
    }

    public enum KeyCode {
        None = 0,
        Alpha1 = 49,
        Mouse0 = 323,
    }

    public static class Input {
        /// <summary>
        /// Engine.pointed says what is under the pointer; the position itself carries nothing.
        /// </summary>
        public static Vector3 mousePosition => Vector3.zero;

        public static bool GetKeyDown(KeyCode key) => Engine.pressed == key;
    }

    public static class Debug {
        public static void Log(object message) {
            Console.WriteLine(message);
        }
    }

    public static class Application {
        private static string path = Path.Combine(AppContext.BaseDirectory, "persistent");

        public static event Action quitting;

        /// <summary>
        /// Unity's persistentDataPath is read-only. This one can be set, and reading it creates the
        /// folder.
        /// </summary>
        public static string persistentDataPath {
            get { return Directory.CreateDirectory(path).FullName; }
            set { path = value; }
        }

        public static void Quit() {
            quitting?.Invoke();
        }
    }

    public class Sprite : Object {
    }

    public static class Resources {
        /// <summary>
        /// Loads the project's file Resources/path, of any extension, named after the path.
        /// </summary>
        public static T Load<T>(string path) where T : Object, new() {
            var folder = new DirectoryInfo(Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path)));
            bool found = folder.Exists && folder.EnumerateFiles(Path.GetFileName(path) + ".*").Any();
            return found ? new T { name = path } : null;
        }
    }

    public class AsyncOperation {
    }

    public class AudioSource : Behaviour {
        public float volume = 1;

        /// <summary>
        /// Playing prints the object's name instead of making any sound.
        /// </summary>
        public void Play() {
            Console.WriteLine("Sound: " + gameObject.name);
        }
    }

    public class Canvas : Behaviour {
        public float scaleFactor = 1;
    }

    public class CanvasGroup : Behaviour {
        public float alpha = 1;
        public bool blocksRaycasts = true;
    }

    public struct Ray {
    }

    public struct RaycastHit {
        public Transform transform;
    }

    public class Camera : Behaviour {
        public Ray ScreenPointToRay(Vector3 position) => new Ray();
    }

    public static class Physics {
        /// <summary>
        /// The ray is ignored, unlike Unity's physics; only Engine.pointed decides what is hit.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) {
            hitInfo = new RaycastHit { transform = Engine.pointed?.transform };
            return Engine.pointed != null && Engine.pointed.activeInHierarchy;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpaceAttribute : Attribute {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute {
        public HeaderAttribute(string header) {
        }
    }
}
