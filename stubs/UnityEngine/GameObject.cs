// Stand-in for the Unity engine: a scene object holding a transform and components.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal bool inScene;
        [NonSerialized] internal bool active = true;

        public string tag { get; set; } = "Untagged";
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && (transform.parentTransform == null || transform.parentTransform.gameObject.activeInHierarchy); }
        }

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.Register(this);
        }

        internal void Attach(Component component)
        {
            component.owner = this;
            components.Add(component);
        }

        // A RectTransform takes the place of the plain transform, as in a UI object.
        internal void ReplaceTransform(Transform replacement)
        {
            Transform old = transform;
            replacement.owner = this;
            replacement.localPosition = old.localPosition;
            replacement.localRotation = old.localRotation;
            replacement.localScale = old.localScale;
            replacement.parentTransform = old.parentTransform;
            if (old.parentTransform != null)
                old.parentTransform.children[old.parentTransform.children.IndexOf(old)] = replacement;
            foreach (Transform child in old.children)
            {
                child.parentTransform = replacement;
                replacement.children.Add(child);
            }
            components[components.IndexOf(old)] = replacement;
            transform = replacement;
            old.destroyed = true;
        }

        public void SetActive(bool value)
        {
            if (active == value)
                return;
            bool wasActive = activeInHierarchy;
            active = value;
            if (inScene && !Engine.loading && wasActive != activeInHierarchy)
                Engine.Propagate(this, value);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T match)
                    return match;
            return default(T);
        }

        public T GetComponentInChildren<T>()
        {
            T own = GetComponent<T>();
            if (own != null)
                return own;
            foreach (Transform child in transform.children)
                if (child.gameObject.activeInHierarchy)
                {
                    T found = child.gameObject.GetComponentInChildren<T>();
                    if (found != null)
                        return found;
                }
            return default(T);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            var component = (Component)Activator.CreateInstance(componentType);
            if (component is Transform replacement)
            {
                ReplaceTransform(replacement);
                return component;
            }
            Attach(component);
            if (component is MonoBehaviour behaviour && inScene && !Engine.loading && activeInHierarchy)
                Engine.Enable(behaviour);
            return component;
        }

        public void SendMessage(string methodName, object value = null)
        {
            // Finding no receiver does nothing in this stub, whereas Unity's SendMessage by
            // default logs an error that no one received the message.
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour behaviour && IsAlive(behaviour))
                    Engine.Send(behaviour, methodName, value);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that is not defined gives an empty array in this stub, unlike Unity, which
            // throws.
            return Engine.objects.Where(go => go.tag == tag && go.activeInHierarchy).ToArray();
        }
    }
}
