// Stand-in for the Unity engine: objects, GameObjects and components, with cloning and destruction.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        // A destroyed object compares equal to null and is false, as in the engine.
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object o) => Engine.destroyQueue.Add(o);

        public static void DontDestroyOnLoad(Object o) => ((o as Component)?.gameObject ?? (GameObject)o).transform.root.gameObject.keep = true;

        public static T FindObjectOfType<T>() where T : Object => Engine.Live().SelectMany(go => go.components).OfType<T>().FirstOrDefault();

        public static T Instantiate<T>(T original) where T : Object
        {
            Transform from = ((original as Component)?.gameObject ?? original as GameObject).transform;
            return Instantiate(original, from.position, from.rotation, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            Instantiate(original, position, rotation, null);

        /// <summary>
        /// Clones the whole GameObject tree: fresh behaviours with the original's public field values,
        /// references into the tree pointing at the clone's parts.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            GameObject source = (original as Component)?.gameObject ?? original as GameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = source.CloneTree(map);
            copy.name = source.name + "(Clone)";
            copy.transform.SetParent(parent, false);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (MonoBehaviour behaviour in map.Values.OfType<MonoBehaviour>())
                foreach (FieldInfo field in behaviour.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                    if (field.GetValue(behaviour) is Object value && map.TryGetValue(value, out Object inClone))
                        field.SetValue(behaviour, inClone);
            copy.Awake();
            return (T)map[original];
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keep, prefab;
        bool activeSelfValue = true;
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            Engine.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => activeSelfValue;
        public bool activeInHierarchy => activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>The old name of activeSelf and SetActive.</summary>
        public bool active { get => activeSelf; set => SetActive(value); }
        internal bool InScene => !destroyed && !transform.root.gameObject.prefab;

        public void SetActive(bool value)
        {
            activeSelfValue = value;
            if (!value) Disable();
            Awake();
        }

        /// <summary>
        /// Sends Awake to the behaviours of this tree that have not had it, once it is active, then
        /// OnEnable to the enabled ones that have not had it since they were last deactivated.
        /// </summary>
        internal void Awake()
        {
            if (!activeInHierarchy || !InScene) return;
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                if (!behaviour.awoken)
                {
                    behaviour.awoken = true;
                    Engine.Send(behaviour, "Awake", null);
                }
                if (behaviour.enabled && !behaviour.enableSent)
                {
                    behaviour.enableSent = true;
                    Engine.Send(behaviour, "OnEnable", null);
                }
            }
            foreach (Transform child in transform) child.gameObject.Awake();
        }

        void Disable()
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>()) behaviour.enableSent = false;
            foreach (Transform child in transform) child.gameObject.Disable();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            Awake();
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default;
            T found = GetComponent<T>();
            foreach (Transform child in transform)
                if (found == null) found = child.gameObject.GetComponentInChildren<T>();
            return found;
        }

        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
                Engine.Send(behaviour, methodName, value);
        }

        public static GameObject FindGameObjectWithTag(string tag) => Engine.Live().FirstOrDefault(go => go.tag == tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Live().Where(go => go.tag == tag).ToArray();

        internal GameObject CloneTree(Dictionary<Object, Object> map)
        {
            var copy = new GameObject(name) { tag = tag, layer = layer, activeSelfValue = activeSelfValue };
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            copy.transform.localScale = transform.localScale;
            map[this] = copy;
            map[transform] = copy.transform;
            foreach (Component component in components.Skip(1))
            {
                Component clone = component.CloneFor(copy);
                copy.components.Add(clone);
                map[component] = clone;
            }
            foreach (Transform child in transform)
                child.gameObject.CloneTree(map).transform.SetParent(copy.transform, false);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

        internal virtual Component CloneFor(GameObject owner)
        {
            var clone = (Component)MemberwiseClone();
            clone.gameObject = owner;
            return clone;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }
}
