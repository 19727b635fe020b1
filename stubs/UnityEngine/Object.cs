// Stand-in for UnityEngine.Object: names, destroyed-is-null comparisons, Instantiate, Destroy and the Find methods.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        private string objectName;
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        internal virtual bool IsDestroyed => destroyed;

        public static implicit operator bool(Object obj)
        {
            return !(obj is null) && !obj.IsDestroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.IsDestroyed;
            bool bNull = b is null || b.IsDestroyed;
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object obj ? this == obj : other == null && IsDestroyed;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Instantiate(original, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            // Only GameObjects and components can be copied here, because any other Object fails
            // this cast, while Unity also clones assets such as ScriptableObjects.
            GameObject source = original is Component component ? component.gameObject : (GameObject)(Object)original;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Value is Component clone)
                    RemapFields(clone, map);
            if (parent)
                copy.transform.AttachTo(parent);
            else
                EngineLoop.AddRoot(copy);
            return (T)map[original];
        }

        private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, false);
            copy.tag = source.tag;
            copy.activeSelf = source.activeSelf;
            map[source] = copy;
            foreach (var component in source.components)
            {
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                clone.destroyed = false;
                if (clone is MonoBehaviour behaviour)
                    behaviour.started = false;
                if (clone is Transform transform)
                    transform.ResetHierarchy();
                copy.components.Add(clone);
                map[component] = clone;
            }
            foreach (Transform child in source.transform)
                CloneTree(child.gameObject, map).transform.AttachTo(copy.transform);
            return copy;
        }

        private static void RemapFields(Component clone, Dictionary<Object, Object> map)
        {
            for (Type type = clone.GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(clone);
                    // An event field gets a fresh empty instance, so none of the original's
                    // listeners carry over, whereas Unity keeps the persistent ones set in the
                    // inspector.
                    if (value is Object obj && !(obj is Transform && type == typeof(Transform)) && map.TryGetValue(obj, out var mapped))
                        field.SetValue(clone, mapped);
                    else if (value is UnityEventBase)
                        field.SetValue(clone, Activator.CreateInstance(value.GetType()));
                    else if (value is Array array && type != typeof(Transform))
                    {
                        var copy = (Array)array.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy.GetValue(i) is Object item && map.TryGetValue(item, out var mappedItem))
                                copy.SetValue(mappedItem, i);
                        field.SetValue(clone, copy);
                    }
                }
            }
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (obj)
                EngineLoop.ScheduleDestroy(obj, t);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject gameObject = target is Component component ? component.gameObject : target as GameObject;
            // Passing a child keeps its whole root, while Unity keeps only root objects and warns
            // when it is given a child.
            gameObject.transform.root.gameObject.keptOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Among<T>(EngineLoop.ActiveObjects().ToList());
        }

        internal static T[] Among<T>(List<GameObject> objects) where T : Object
        {
            return objects.SelectMany(g => g.components).OfType<T>().Concat(objects.OfType<T>()).ToArray();
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            var found = EngineLoop.ActiveObjects().SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
            var result = Array.CreateInstance(type, found.Length);
            Array.Copy(found, result, found.Length);
            return (Object[])result;
        }
    }
}
