// Stand-in for UnityEngine.GameObject: a named, tagged object holding components, found by name or tag among active objects.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keptOnLoad;

        public string tag = "Untagged";
        public bool activeSelf { get; internal set; } = true;

        public GameObject(string name) : this(name, true)
        {
        }

        public GameObject(string name, params Type[] components) : this(name, true)
        {
            foreach (var type in components)
                AddComponent(type);
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            if (inScene)
            {
                components.Add(new Transform { gameObject = this });
                EngineLoop.AddRoot(this);
            }
        }

        public Transform transform => (Transform)components[0];

        public GameObject gameObject => this;

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(require.m_Type) == null)
                    AddComponent(require.m_Type);
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            // As a scene's serializer does, a script's public strings start empty, not null.
            if (component is MonoBehaviour)
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
                    if (field.FieldType == typeof(string) && field.GetValue(component) == null)
                        field.SetValue(component, string.Empty);
            if (component is Transform transform)
            {
                transform.TakeOver(this.transform);
                components[0] = transform;
            }
            else
                components.Add(component);
            return component;
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
        }

        public T GetComponent<T>()
        {
            return components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentsInChildren<T>().FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            CollectInChildren(found);
            return found.ToArray();
        }

        private void CollectInChildren<T>(List<T> found)
        {
            if (!activeInHierarchy)
                return;
            found.AddRange(components.Where(c => !c.destroyed).OfType<T>());
            foreach (Transform child in transform)
                child.gameObject.CollectInChildren(found);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T component = t.gameObject.GetComponent<T>();
                if (component != null && t.gameObject.activeInHierarchy)
                    return component;
            }
            return default;
        }

        public static GameObject Find(string name)
        {
            return EngineLoop.ActiveObjects().FirstOrDefault(g => g.name == name);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // There is no list of defined tags, so any tag is searched for and null comes back
            // when nothing matches, while Unity throws for a tag that is not defined.
            return EngineLoop.ActiveObjects().FirstOrDefault(g => g.tag == tag);
        }
    }
}
