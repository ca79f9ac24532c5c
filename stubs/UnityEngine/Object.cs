// Stand-in for the game engine's UnityEngine.Object: names, fake null for destroyed objects, Destroy,
// Instantiate (a deep copy of an object tree) and DontDestroyOnLoad.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool m_isDestroyed;
        private string m_strName = string.Empty;

        public virtual string name
        {
            get { return m_strName; }
            set { m_strName = value; }
        }

        public static bool operator ==(Object a, Object b)
        {
            bool isANull = IsNull(a);
            bool isBNull = IsNull(b);
            if (isANull || isBNull)
            {
                return isANull && isBNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public override bool Equals(object other)
        {
            if (other == null)
            {
                return IsNull(this);
            }
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            // This gives the bare name. Unity's ToString adds the type after it, as in "Player
            // (UnityEngine.GameObject)".
            return name;
        }

        internal static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.m_isDestroyed;
        }

        internal Object CloneShallow()
        {
            return (Object)MemberwiseClone();
        }

        public static void Destroy(Object obj)
        {
            EngineLoop.DestroyAtEndOfFrame(obj);
        }

        public static void Destroy(Object obj, float delay)
        {
            if (delay <= 0f)
            {
                Destroy(obj);
                return;
            }
            float due = Time.time + delay;
            EngineLoop.AddTimer(due, () => Destroy(obj));
        }

        public static void DestroyImmediate(Object obj)
        {
            EngineLoop.DestroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (go == null && target is Component)
            {
                go = ((Component)target).gameObject;
            }
            if (go != null)
            {
                go.transform.root.gameObject.m_isPersistent = true;
            }
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Instantiate(original, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            if (IsNull(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Value is Component && !(pair.Value is Transform))
                {
                    RemapFields(pair.Value, map);
                }
            }
            copy.name = source.name + "(Clone)";
            EngineLoop.AddRoot(copy);
            if (parent != null)
            {
                copy.transform.SetParent(parent, false);
            }
            EngineLoop.RefreshTree(copy);
            return (T)map[original];
        }

        private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, false);
            copy.m_isActiveSelf = source.m_isActiveSelf;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component component in source.m_lComponents)
            {
                if (component is Transform)
                {
                    continue;
                }
                // MemberwiseClone copies every field, private and unmarked ones included. Unity's
                // Instantiate carries over only serialized fields, so the other fields in its
                // clone start as a new instance of the script would have them.
                Component clone = (Component)component.CloneShallow();
                clone.m_pGameObject = copy;
                MonoBehaviour behaviour = clone as MonoBehaviour;
                if (behaviour != null)
                {
                    behaviour.ResetEngineState();
                }
                copy.m_lComponents.Add(clone);
                map[component] = clone;
            }
            foreach (Transform child in source.transform.m_lChildren)
            {
                GameObject childCopy = CloneTree(child.gameObject, map);
                childCopy.transform.m_pParent = copy.transform;
                copy.transform.m_lChildren.Add(childCopy.transform);
            }
            return copy;
        }

        // Fields of a copied component that point into the original tree point into the copy; lists,
        // arrays and dictionaries are copied so that the copy does not share them with the original.
        private static void RemapFields(Object target, Dictionary<Object, Object> map)
        {
            for (Type type = target.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(target);
                    if (value == null)
                    {
                        continue;
                    }
                    object mapped = Remap(value, map);
                    if (!ReferenceEquals(mapped, value))
                    {
                        field.SetValue(target, mapped);
                    }
                }
            }
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object unityObject = value as Object;
            if (!ReferenceEquals(unityObject, null))
            {
                Object mapped;
                return map.TryGetValue(unityObject, out mapped) ? mapped : value;
            }
            Array array = value as Array;
            if (array != null)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    object element = copy.GetValue(i);
                    if (element is Object)
                    {
                        copy.SetValue(Remap(element, map), i);
                    }
                }
                return copy;
            }
            Type type = value.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object element in (IList)value)
                {
                    list.Add(Remap(element, map));
                }
                return list;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>))
            {
                // Unity does not serialize dictionaries, so its clone would not receive a copy
                // like this one. Only the values are remapped here; the keys are kept as they are.
                IDictionary dictionary = (IDictionary)Activator.CreateInstance(type);
                foreach (DictionaryEntry entry in (IDictionary)value)
                {
                    dictionary[entry.Key] = Remap(entry.Value, map);
                }
                return dictionary;
            }
            return value;
        }
    }
}
