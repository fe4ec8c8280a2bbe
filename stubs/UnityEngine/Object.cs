// A stand-in for the Unity engine, not Unity itself: an in-memory tree of game objects and their
// components, with only the members that Scripts calls. Nothing is drawn, and each position is
// a plain vector relative to the parent, with no rotation or scale. Searches among children include
// inactive objects; the scene-wide searches (FindObjectOfType, FindObjectsOfType, GameObject.Find)
// see active ones only.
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

        /// <summary>
        /// Takes the game object out of the tree at once.
        /// </summary>
        public static void Destroy(GameObject obj)
        {
            // Unity delays destruction until after the current frame's Update loop, but here the
            // object drops out of every search immediately.
            obj.transform.Detach();
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return GameObject.ActiveObjects().SelectMany(g => g.GetComponents<T>()).ToArray();
        }

        /// <summary>
        /// Copies the game object with its components and children; references among them point at
        /// the copies.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Transform parent = null, bool worldPositionStays = true)
        {
            var copies = new Dictionary<Object, Object>();
            var copy = original.Copy(copies);
            foreach (var component in copies.Values.OfType<Component>())
            {
                component.Remap(copies);
            }
            // worldPositionStays is ignored here, while in Unity it decides whether the world or
            // the local position is kept.
            copy.transform.SetParent(parent);
            return copy;
        }
    }

    public class GameObject : Object
    {
        private readonly List<Component> _components = new List<Component>();

        /// <summary>
        /// A new root object; RectTransform among the types gives it a RectTransform.
        /// </summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Attach(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            transform.SetParent(null);
        }

        private GameObject()
        {
        }

        public bool activeSelf { get; private set; } = true;
        public string tag { get; set; }
        public Transform transform { get; private set; }

        public static GameObject Find(string name)
        {
            return ActiveObjects().FirstOrDefault(g => g.name == name);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T();
            Attach(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return _components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return _components.OfType<T>().ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentsInChildren<T>().FirstOrDefault();
        }

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var component = t.gameObject.GetComponent<T>();
                if (component != null)
                {
                    return component;
                }
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            // Inactive descendants are included, unlike Unity, whose parameterless
            // GetComponentsInChildren skips them.
            return Tree(false).SelectMany(g => g.GetComponents<T>()).ToArray();
        }

        public void SetActive(bool value)
        {
            // Only the flag changes, and unlike Unity no OnEnable or OnDisable callbacks run.
            activeSelf = value;
        }

        internal static IEnumerable<GameObject> ActiveObjects()
        {
            return Transform.Roots.ToList().SelectMany(t => t.gameObject.Tree(true));
        }

        internal GameObject Copy(Dictionary<Object, Object> copies)
        {
            var copy = new GameObject { name = name, activeSelf = activeSelf, tag = tag };
            copies[this] = copy;
            foreach (var component in _components)
            {
                var componentCopy = component.Clone();
                copy.Attach(componentCopy);
                copies[component] = componentCopy;
            }
            foreach (Transform child in transform)
            {
                child.gameObject.Copy(copies).transform.SetParent(copy.transform);
            }
            return copy;
        }

        private void Attach(Component component)
        {
            component.gameObject = this;
            _components.Add(component);
            if (component is Transform)
            {
                transform = (Transform)component;
            }
        }

        private IEnumerable<GameObject> Tree(bool activeOnly)
        {
            if (activeOnly && !activeSelf)
            {
                return Enumerable.Empty<GameObject>();
            }
            return new[] { this }.Concat(transform.Children.SelectMany(t => t.gameObject.Tree(activeOnly)));
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public Transform transform => gameObject.transform;

        public bool CompareTag(string tag)
        {
            return gameObject.tag == tag;
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }

        public T[] GetComponents<T>()
        {
            return gameObject.GetComponents<T>();
        }

        internal virtual Component Clone()
        {
            return (Component)MemberwiseClone();
        }

        /// <summary>
        /// Points the copy's references to copied objects at their copies.
        /// </summary>
        internal void Remap(Dictionary<Object, Object> copies)
        {
            for (var type = GetType(); type != typeof(Object); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.GetValue(this) is Object value && copies.TryGetValue(value, out var copy))
                    {
                        field.SetValue(this, copy);
                    }
                }
            }
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class Transform : Component, IEnumerable
    {
        internal static readonly List<Transform> Roots = new List<Transform>();
        private List<Transform> _children = new List<Transform>();

        public Transform parent { get; private set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        /// <summary>
        /// This is relative to the parent, as Unity's localPosition is, whereas Unity's position is
        /// in world space.
        /// </summary>
        public Vector3 position { get; set; }

        internal List<Transform> Children => _children.ToList();

        private List<Transform> Siblings => parent == null ? Roots : parent._children;

        public Transform Find(string name)
        {
            // This matches direct children by exact name only, while Unity's Find also takes a
            // slash-separated path.
            return _children.FirstOrDefault(c => c.name == name);
        }

        public IEnumerator GetEnumerator()
        {
            return Children.GetEnumerator();
        }

        public void SetAsLastSibling()
        {
            Siblings.Remove(this);
            Siblings.Add(this);
        }

        public void SetParent(Transform parent)
        {
            Siblings.Remove(this);
            this.parent = parent;
            Siblings.Add(this);
        }

        public void Translate(Vector3 translation)
        {
            position += translation;
        }

        internal override Component Clone()
        {
            var copy = (Transform)base.Clone();
            copy._children = new List<Transform>();
            copy.parent = null;
            return copy;
        }

        internal void Detach()
        {
            Siblings.Remove(this);
        }
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// The rectangle always starts at 0,0, while Unity offsets it by the pivot, so a centred
        /// pivot gives negative x and y.
        /// </summary>
        public Rect rect => new Rect(0, 0, sizeDelta.x, sizeDelta.y);
        public Vector2 sizeDelta { get; set; }
    }
}
