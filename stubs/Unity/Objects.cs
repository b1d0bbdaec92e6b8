// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform): only what the game's scripts and the player call.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// No == operator is defined, so a destroyed object still differs from null, unlike Unity,
    /// where it compares equal to null.
    /// </summary>
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public static void Destroy(Object obj)
        {
            Engine.Destroy(obj);
        }

        /// <summary>
        /// Given a component, this stub clones its whole GameObject and casts that clone to T,
        /// unlike Unity, which returns the copy's matching component.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)(Object)Engine.Clone(ToGameObject(original));
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject clone = Engine.Clone(ToGameObject(original));
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return (T)(Object)clone;
        }

        static GameObject ToGameObject(Object original)
        {
            return original as GameObject ?? ((Component)original).gameObject;
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { go = this };
            components.Add(transform);
            Engine.AddRoot(this);
        }

        public Transform transform { get; }

        public GameObject gameObject => this;

        public bool activeSelf => active;

        public bool activeInHierarchy =>
            active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            component.go = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
                if (component is T found)
                    return found;
            return default;
        }

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy)
                return default;
            T found = GetComponent<T>();
            if (found != null)
                return found;
            foreach (Transform child in transform)
            {
                found = child.gameObject.GetComponentInChildren<T>();
                if (found != null)
                    return found;
            }
            return default;
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject => go;

        public Transform transform => go.transform;

        public override string name
        {
            get => go.name;
            set => go.name = value;
        }

        public T GetComponent<T>()
        {
            return go.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        /// <summary>
        /// The position is kept apart from the parent's, so moving a parent leaves its children in
        /// place, unlike Unity, where a child's world position follows its parent.
        /// </summary>
        public Vector3 position { get; set; }

        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 eulerAngles { get; set; }

        public Quaternion rotation
        {
            get => Quaternion.Euler(eulerAngles);
            set => eulerAngles = value.euler;
        }

        public Transform parent => parentTransform;

        public int childCount => children.Count;

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public int GetChildCount()
        {
            return children.Count;
        }

        public void SetParent(Transform newParent)
        {
            if (parentTransform != null)
                parentTransform.children.Remove(this);
            else
                Engine.RemoveRoot(go);
            parentTransform = newParent;
            if (newParent != null)
                newParent.children.Add(this);
            else
                Engine.AddRoot(go);
        }

        /// <summary>
        /// Walks the live list by index, so children added during the walk are visited and a
        /// destroyed child stays in place until the frame ends.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < children.Count; i++)
                yield return children[i];
        }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }
}
