// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform, RectTransform): only the members that src/ and the host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        public string name;

        /// <summary>
        /// Copies the object with its children and components; references into the original and
        /// arrays are copied too, so each copy has its own parts.
        /// </summary>
        public static GameObject Instantiate(GameObject original) {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = original.Copy(null, map);
            // All fields are copied and remapped, private and unserialized ones too, while Unity
            // copies only serialized fields. A delegate whose target was copied is rebound to the
            // copy.
            foreach (Component component in map.Values.OfType<Component>()) {
                for (Type type = component.GetType(); type != typeof(Component); type = type.BaseType) {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                        field.SetValue(component, Mapped(field.GetValue(component), map));
                    }
                }
            }
            copy.name = original.name + "(Clone)";
            Engine.Awaken(copy.transform);
            return copy;
        }

        public static void Destroy(GameObject gameObject) {
            Engine.destroyed.Add(gameObject);
        }

        private static object Mapped(object value, Dictionary<object, object> map) {
            if (value is Array array) {
                array = (Array)array.Clone();
                for (int i = 0; i < array.Length; i++) {
                    array.SetValue(Mapped(array.GetValue(i), map), i);
                }
                return array;
            }
            if (value is Delegate action && action.Target != null && map.ContainsKey(action.Target)) {
                return Delegate.CreateDelegate(action.GetType(), map[action.Target], action.Method);
            }
            return value != null && map.TryGetValue(value, out object copy) ? copy : value;
        }
    }

    public class GameObject : Object {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name) {
            this.name = name;
            transform = AddComponent<RectTransform>();
            Engine.roots.Add(transform);
        }

        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) {
            activeSelf = value;
            Engine.Awaken(transform);
        }

        public bool CompareTag(string tag) {
            return this.tag == tag;
        }

        public T GetComponent<T>() {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new() {
            T component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour behaviour) {
                Engine.behaviours.Add(behaviour);
                Engine.Awaken(transform);
            }
            return component;
        }

        public static GameObject FindGameObjectWithTag(string tag) {
            return Engine.All().FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
        }

        internal GameObject Copy(Transform parent, Dictionary<object, object> map) {
            var copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            copy.transform.SetParent(parent);
            copy.transform.localScale = transform.localScale;
            copy.transform.position = transform.position;
            ((RectTransform)copy.transform).anchoredPosition = ((RectTransform)transform).anchoredPosition;
            map[this] = copy;
            map[transform] = copy.transform;
            foreach (Component component in components.Skip(1)) {
                map[component] = component.Clone(copy);
            }
            foreach (Transform child in transform) {
                child.gameObject.Copy(copy.transform, map);
            }
            return copy;
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() {
            return gameObject.GetComponent<T>();
        }

        internal virtual Component Clone(GameObject owner) {
            var clone = (Component)MemberwiseClone();
            clone.gameObject = owner;
            owner.components.Add(clone);
            return clone;
        }
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    /// <summary>
    /// Awake, Start, FixedUpdate and Update are found by name, private and inherited ones too, and
    /// run by Engine.
    /// </summary>
    public class MonoBehaviour : Behaviour {
        internal bool awoken;
        internal bool started;

        public void Invoke(string methodName, float time) {
            Engine.invokes.Add((Time.time + time, this, methodName));
        }

        public void CancelInvoke() {
            Engine.invokes.RemoveAll(i => i.behaviour == this);
        }

        public void StartCoroutine(IEnumerator routine) {
            Engine.Step(this, routine);
        }

        internal override Component Clone(GameObject owner) {
            var clone = (MonoBehaviour)base.Clone(owner);
            clone.awoken = clone.started = false;
            Engine.behaviours.Add(clone);
            return clone;
        }
    }

    public class Transform : Component, IEnumerable {
        private readonly List<Transform> children = new List<Transform>();
        public Vector3 localScale = Vector3.one;
        /// <summary>
        /// Position is a plain field here and does not follow the parent, unlike Unity's world
        /// position.
        /// </summary>
        public Vector3 position;

        public Transform parent { get; private set; }
        public int childCount => children.Count;

        public Transform GetChild(int index) {
            return children[index];
        }

        /// <summary>
        /// Only a direct child's name matches here, while Unity's Transform.Find also accepts
        /// slash-separated paths.
        /// </summary>
        public Transform Find(string name) {
            return children.FirstOrDefault(c => c.gameObject.name == name);
        }

        public void SetParent(Transform parent) {
            (this.parent?.children ?? Engine.roots).Remove(this);
            (parent?.children ?? Engine.roots).Add(this);
            this.parent = parent;
        }

        public void SetSiblingIndex(int index) {
            List<Transform> siblings = parent?.children ?? Engine.roots;
            siblings.Remove(this);
            siblings.Insert(Math.Min(index, siblings.Count), this);
        }

        public IEnumerator GetEnumerator() {
            for (int i = 0; i < childCount; i++) {
                yield return GetChild(i);
            }
        }
    }

    public class RectTransform : Transform {
        public Vector2 anchoredPosition;
    }
}
