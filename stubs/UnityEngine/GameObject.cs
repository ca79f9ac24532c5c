// Stand-in for the game engine's GameObject: a tree of named objects with active flags and components.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_lComponents = new List<Component>();
        internal bool m_isActiveSelf = true;
        internal bool m_isAsset;
        internal bool m_isPersistent;
        private readonly Transform m_pTransform;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool isSceneRoot)
        {
            this.name = name;
            m_pTransform = new Transform();
            m_pTransform.m_pGameObject = this;
            m_lComponents.Add(m_pTransform);
            if (isSceneRoot)
            {
                EngineLoop.AddRoot(this);
            }
        }

        public Transform transform
        {
            get { return m_pTransform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return m_isActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (!m_isActiveSelf || m_isDestroyed)
                {
                    return false;
                }
                Transform parent = m_pTransform.m_pParent;
                return parent == null ? !m_isAsset : parent.gameObject.activeInHierarchy;
            }
        }

        internal bool IsAsset
        {
            get { return m_pTransform.root.gameObject.m_isAsset; }
        }

        public void SetActive(bool value)
        {
            if (m_isActiveSelf == value)
            {
                return;
            }
            m_isActiveSelf = value;
            EngineLoop.RefreshTree(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type, true);
            component.m_pGameObject = this;
            m_lComponents.Add(component);
            EngineLoop.RefreshComponent(component);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in m_lComponents)
            {
                if (component is T && !component.m_isDestroyed)
                {
                    return (T)(object)component;
                }
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> result = new List<T>();
            foreach (Component component in m_lComponents)
            {
                if (component is T && !component.m_isDestroyed)
                {
                    result.Add((T)(object)component);
                }
            }
            return result.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] found = GetComponentsInChildren<T>(includeInactive);
            return found.Length > 0 ? found[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> result = new List<T>();
            CollectInChildren(this, includeInactive, result);
            return result.ToArray();
        }

        private static void CollectInChildren<T>(GameObject go, bool includeInactive, List<T> result)
        {
            if (!includeInactive && !go.activeInHierarchy && !go.IsAsset)
            {
                return;
            }
            result.AddRange(go.GetComponents<T>());
            foreach (Transform child in go.m_pTransform.m_lChildren)
            {
                CollectInChildren(child.gameObject, includeInactive, result);
            }
        }

        // Calls the method of that name (public or not) on every component of this object.
        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null);
        }

        public void SendMessage(string methodName, object value)
        {
            // Unlike Unity, this also sends to inactive objects and does nothing when no component
            // has the method, whereas Unity sends no messages to inactive objects and by default
            // logs an error when there is no receiver.
            foreach (Component component in m_lComponents.ToArray())
            {
                MethodInfo method = FindMessageMethod(component.GetType(), methodName, value);
                if (method != null)
                {
                    object[] args = method.GetParameters().Length == 0 ? null : new object[] { value };
                    EngineLoop.Call(component, method, args);
                }
            }
        }

        internal static MethodInfo FindMessageMethod(Type type, string methodName, object value)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                foreach (MethodInfo method in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (method.Name != methodName)
                    {
                        continue;
                    }
                    ParameterInfo[] parameters = method.GetParameters();
                    if (parameters.Length == 0 && value == null)
                    {
                        return method;
                    }
                    if (parameters.Length == 1 && (value == null || parameters[0].ParameterType.IsInstanceOfType(value)))
                    {
                        return method;
                    }
                }
            }
            return null;
        }

        // An active object by name, or by path from a root when the name holds '/'.
        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string path = name.TrimStart('/');
                int slash = path.IndexOf('/');
                string rootName = slash < 0 ? path : path.Substring(0, slash);
                foreach (GameObject root in EngineLoop.Roots)
                {
                    if (root.name != rootName || !root.activeInHierarchy)
                    {
                        continue;
                    }
                    Transform found = slash < 0 ? root.transform : root.transform.Find(path.Substring(slash + 1));
                    if (found != null && found.gameObject.activeInHierarchy)
                    {
                        return found.gameObject;
                    }
                }
                return null;
            }
            foreach (GameObject root in EngineLoop.Roots)
            {
                GameObject found = FindActive(root, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        private static GameObject FindActive(GameObject go, string name)
        {
            if (!go.activeInHierarchy)
            {
                return null;
            }
            if (go.name == name)
            {
                return go;
            }
            foreach (Transform child in go.m_pTransform.m_lChildren)
            {
                GameObject found = FindActive(child.gameObject, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
