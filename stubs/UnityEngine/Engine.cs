// Stand-in for the engine's player loop: scene loading, frames, Invoke, coroutines, deferred
// Destroy, and the pointer and keys that the host sets. Not part of Unity's API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    /// <summary>
    /// Unlike Unity's player loop, time moves only when Frame is called, and each frame is one
    /// fixed step that runs FixedUpdate exactly once. Load builds a scene from a delegate
    /// registered under its name and replaces the current scene at once.
    /// </summary>
    public static class Engine {
        /// <summary>
        /// Scene builders by name, as the build settings list them.
        /// </summary>
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static string sceneName;
        /// <summary>
        /// The object under the pointer, or null; both raycasts report it.
        /// </summary>
        public static GameObject pointed;
        /// <summary>
        /// The key or mouse button that is down during the next frame.
        /// </summary>
        public static KeyCode pressed;

        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<(float time, MonoBehaviour behaviour, string method)> invokes = new List<(float, MonoBehaviour, string)>();
        internal static readonly List<GameObject> destroyed = new List<GameObject>();
        internal static string nextScene;

        private static readonly List<(MonoBehaviour behaviour, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private static bool building;
        private static int frames;

        /// <summary>
        /// Replaces the scene at once; Awake runs after the whole scene is built.
        /// </summary>
        public static void Load(string name) {
            roots.Clear();
            behaviours.Clear();
            invokes.Clear();
            coroutines.Clear();
            pointed = null;
            sceneName = name;
            building = true;
            scenes[name]();
            building = false;
            Console.WriteLine("Scene: " + name);
            foreach (Transform root in roots.ToList()) {
                Awaken(root);
            }
        }

        /// <summary>
        /// One fixed frame of 0.02 s: Start, FixedUpdate and Update, then due Invokes and
        /// coroutines; Destroy and LoadScene take effect at its end.
        /// </summary>
        public static void Frame() {
            Time.time = ++frames * Time.deltaTime;
            foreach (MonoBehaviour behaviour in Live().Where(b => !b.started)) {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in Live().Where(b => b.started)) {
                Call(behaviour, "FixedUpdate");
            }
            foreach (MonoBehaviour behaviour in Live().Where(b => b.started)) {
                Call(behaviour, "Update");
            }
            for (var due = NextInvoke(); due.behaviour != null; due = NextInvoke()) {
                invokes.Remove(due);
                Call(due.behaviour, due.method);
            }
            foreach (var coroutine in coroutines.ToList()) {
                coroutines.Remove(coroutine);
                Step(coroutine.behaviour, coroutine.routine);
            }
            pressed = KeyCode.None;
            EndFrame();
        }

        /// <summary>
        /// Runs an action as the engine runs game code: an exception is logged and play goes on.
        /// </summary>
        public static void Run(Action action) {
            try {
                action();
            } catch (Exception e) {
                // Only the first line of the stack trace is printed; Unity's console keeps the
                // whole trace.
                Console.WriteLine(e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace?.Split('\n')[0]);
            }
        }

        internal static IEnumerable<GameObject> All() {
            return All(roots.ToList());
        }

        internal static void Awaken(Transform transform) {
            if (building || !transform.gameObject.activeInHierarchy) {
                return;
            }
            foreach (MonoBehaviour behaviour in transform.gameObject.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList()) {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
            foreach (Transform child in transform) {
                Awaken(child);
            }
        }

        internal static void Step(MonoBehaviour behaviour, IEnumerator routine) {
            Run(() => {
                // Whatever the routine yields is ignored, and it always resumes on the next Frame,
                // so a yielded WaitForSeconds does not wait as it would in Unity.
                if (routine.MoveNext()) {
                    coroutines.Add((behaviour, routine));
                }
            });
        }

        private static IEnumerable<GameObject> All(IEnumerable<Transform> level) {
            return level.SelectMany(t => All(t.Cast<Transform>()).Prepend(t.gameObject));
        }

        private static IEnumerable<MonoBehaviour> Live() {
            return behaviours.ToList().Where(b => b.enabled && b.gameObject.activeInHierarchy);
        }

        private static (float time, MonoBehaviour behaviour, string method) NextInvoke() {
            return invokes.Where(i => i.time <= Time.time).OrderBy(i => i.time).FirstOrDefault();
        }

        private static void Call(MonoBehaviour behaviour, string name) {
            Type type = behaviour.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo method)) {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType) {
                    method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                }
                methods[(type, name)] = method;
            }
            if (method != null) {
                Run(() => method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null));
            }
        }

        private static void EndFrame() {
            if (destroyed.Count > 0) {
                foreach (GameObject gameObject in destroyed) {
                    gameObject.transform.SetParent(null);
                    roots.Remove(gameObject.transform);
                }
                destroyed.Clear();
                behaviours.RemoveAll(b => !roots.Contains(Root(b.transform)));
                invokes.RemoveAll(i => !behaviours.Contains(i.behaviour));
                coroutines.RemoveAll(c => !behaviours.Contains(c.behaviour));
            }
            if (nextScene != null) {
                string name = nextScene;
                nextScene = null;
                Load(name);
            }
        }

        private static Transform Root(Transform transform) {
            return transform.parent == null ? transform : Root(transform.parent);
        }
    }
}
