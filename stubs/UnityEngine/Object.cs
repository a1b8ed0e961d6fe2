// Stand-in for Unity's engine (UnityEngine): objects, components and the transform hierarchy, headless.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Equality here is plain reference equality, and objects are never destroyed, so a reference
    /// kept across a scene load stays non-null; Unity overloads == so that destroyed objects
    /// compare equal to null.
    /// </summary>
    public class Object
    {
        public virtual string name { get; set; }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var source = original is Component c ? c.gameObject : (GameObject)(Object)original;
            var map = new Dictionary<Object, Object>();
            var clone = CloneTree(source, map);
            clone.name = source.name + "(Clone)";
            foreach (var pair in map.Where(p => p.Key is Component && p.Key is not Transform))
                EngineHost.CopySerializedFields(pair.Key, pair.Value, map);
            clone.transform.SetParent(parent);
            EngineHost.Activate(clone);
            return (T)map[original];
        }

        private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var clone = new GameObject(source.name) { activeSelf = source.activeSelf };
            map[source] = clone;
            map[source.transform] = clone.transform;
            clone.transform.position = source.transform.position;
            clone.transform.localScale = source.transform.localScale;
            clone.transform.anchoredPosition = source.transform.anchoredPosition;
            foreach (var component in source.Components.Where(x => x is not Transform))
                map[component] = clone.Attach((Component)Activator.CreateInstance(component.GetType(), true));
            foreach (var child in source.transform.Children.ToList())
                CloneTree(child.gameObject, map).transform.SetParent(clone.transform);
            return clone;
        }

        public override string ToString() => name;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            Attach(new RectTransform());
            EngineHost.Roots.Add(this);
        }

        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public RectTransform transform => (RectTransform)Components[0];

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            var before = activeInHierarchy;
            activeSelf = value;
            if (before != activeInHierarchy) EngineHost.ActiveChanged(this, !before);
        }

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            Components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component
        {
            var component = (T)Attach((Component)Activator.CreateInstance(typeof(T), true));
            if (component is MonoBehaviour b && activeInHierarchy) EngineHost.Wake(b);
            return component;
        }

        public T GetComponent<T>() => Components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => Components.OfType<T>().ToArray();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
            transform.Subtree().Where(t => includeInactive || t.gameObject.activeInHierarchy).SelectMany(t => t.gameObject.GetComponents<T>()).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public RectTransform transform => gameObject.transform;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);

        /// <summary>
        /// Inactive objects on the way up are searched too; Unity's default skips components on
        /// inactive objects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
                if (t.GetComponent<T>() is T found && found != null) return found;
            return default;
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> Children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 position;
        public Vector3 localScale = Vector3.one;

        /// <summary>
        /// Moving an object under an inactive parent, or out of one, sends no OnDisable or OnEnable
        /// here, unlike Unity.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            parent?.Children.Remove(this);
            if (parent == null) EngineHost.Roots.Remove(gameObject);
            parent = newParent;
            if (parent == null) EngineHost.Roots.Add(gameObject);
            else parent.Children.Add(this);
        }

        internal IEnumerable<Transform> Subtree() => new[] { this }.Concat(Children.SelectMany(c => c.Subtree()));
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field, so changing it sends no OnEnable or OnDisable as Unity's property
        /// does; the host only reads it.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool Awoken, Started;

        public Coroutine StartCoroutine(IEnumerator routine) => EngineHost.StartCoroutine(this, routine);
        public void StopCoroutine(Coroutine coroutine) => EngineHost.Coroutines.Remove(coroutine);
        public void StopAllCoroutines() => EngineHost.Coroutines.RemoveAll(c => c.Owner == this);
    }

    public class Coroutine
    {
        internal MonoBehaviour Owner;
        internal IEnumerator Routine;
        internal float ResumeAt;
        internal int ResumeFrame;
    }

    public class WaitForSeconds
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }
}
