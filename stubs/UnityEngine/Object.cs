// Stand-in for the Unity engine (UnityEngine): objects, components and their hierarchy. Unity
// itself can't run here; this holds only what the game's scripts, the example and the tests call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Clones the object with its components and children; references to the original and its
        /// children point at the clones. An inactive original gives an inactive clone.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a GameObject can be cloned here. Unity also accepts a component and clones its
            // GameObject, and it names the root clone with "(Clone)" appended, while here the name
            // is kept as it is.
            var source = original as GameObject;
            var map = new Dictionary<object, object>();
            var clone = CloneTree(source, null, map);
            foreach (var pair in map)
            {
                if (pair.Key is Component)
                {
                    for (var type = pair.Key.GetType(); type != typeof(Object); type = type.BaseType)
                    {
                        foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        {
                            // Every instance field without [NonSerialized] is copied, including
                            // private fields without [SerializeField] and fields of any type,
                            // whereas Unity copies only serialized fields.
                            if (field.IsDefined(typeof(NonSerializedAttribute))) continue;
                            var value = field.GetValue(pair.Key);
                            field.SetValue(pair.Value, value != null && map.TryGetValue(value, out var mapped) ? mapped : value);
                        }
                    }
                }
            }
            clone.SetActive(source.activeSelf);
            return clone as T;
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            var clone = new GameObject(source.name) { tag = source.tag };
            clone.active = parent != null && source.activeSelf;
            clone.transform.SetParent(parent);
            map[source] = clone;
            foreach (var component in source.components)
            {
                map[component] = component is Transform ? clone.transform : clone.AddComponent(component.GetType());
            }
            foreach (var child in source.transform.children)
            {
                CloneTree(child.gameObject, clone.transform, map);
            }
            return clone;
        }

        /// <summary>
        /// Frees an asset's native memory in Unity; here its memory is managed, so nothing is left to free.
        /// </summary>
        public static void Destroy(Object obj)
        {
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.Active<T>().ToArray();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        [NonSerialized] public Transform transform;
        [NonSerialized] internal List<Component> components = new List<Component>();
        [NonSerialized] internal bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.Objects.Add(this);
        }

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Awake (first time), OnEnable and OnDisable follow the change, for children too.
        /// </summary>
        public void SetActive(bool value)
        {
            var was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy)
            {
                Engine.Activate(this, value);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            // A RequireComponent attribute on the type is not honoured here, whereas Unity also
            // adds the components it names.
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour && activeInHierarchy)
            {
                Engine.Wake(behaviour);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }
    }

    public class Component : Object
    {
        [NonSerialized] public GameObject gameObject;

        public Transform transform => gameObject.transform;

        public string tag => gameObject.tag;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 eulerAngles;
        [NonSerialized] public Transform parent;
        [NonSerialized] internal List<Transform> children = new List<Transform>();

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (this is MonoBehaviour behaviour && behaviour.awake && gameObject.activeInHierarchy)
                {
                    Engine.Send(behaviour, value ? "OnEnable" : "OnDisable");
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awake;
        [NonSerialized] internal bool started;

        /// <summary>
        /// Nothing is returned here, unlike Unity, which returns a Coroutine handle.
        /// </summary>
        public void StartCoroutine(System.Collections.IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
        }

        public void StopAllCoroutines()
        {
            Engine.Routines.RemoveAll(r => r.Owner == this);
        }

        public void Invoke(string methodName, float time)
        {
            Engine.Invokes.Add(new Engine.Routine { Owner = this, Method = methodName, At = Time.time + time });
        }

        public void CancelInvoke(string methodName)
        {
            Engine.Invokes.RemoveAll(i => i.Owner == this && i.Method == methodName);
        }
    }
}
