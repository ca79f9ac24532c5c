// Stand-in for the game engine's components: Component, Behaviour, Collider, BoxCollider, Camera, TextMesh.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_pGameObject;

        public GameObject gameObject
        {
            get { return m_pGameObject; }
        }

        public Transform transform
        {
            get { return m_pGameObject.transform; }
        }

        public override string name
        {
            get { return m_pGameObject.name; }
            set { m_pGameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return m_pGameObject.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return m_pGameObject.GetComponentsInChildren<T>(includeInactive);
        }

    }

    public class Behaviour : Component
    {
        private bool m_isEnabled = true;

        public bool enabled
        {
            get { return m_isEnabled; }
            set
            {
                if (m_isEnabled == value)
                {
                    return;
                }
                m_isEnabled = value;
                EngineLoop.RefreshComponent(this);
            }
        }

        public bool isActiveAndEnabled
        {
            get { return m_isEnabled && gameObject.activeInHierarchy; }
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        // The first active camera of the scene.
        public static Camera main
        {
            get
            {
                // Unlike Unity, whose Camera.main is the first enabled camera tagged "MainCamera",
                // this stub ignores tags and returns the first active, enabled camera found under
                // any root.
                foreach (GameObject root in EngineLoop.Roots)
                {
                    Camera camera = root.GetComponentInChildren<Camera>();
                    if (camera != null && camera.isActiveAndEnabled)
                    {
                        return camera;
                    }
                }
                return null;
            }
        }
    }

    public class TextMesh : Component
    {
        public string text = string.Empty;
        public Color color = Color.white;
    }
}
