// Stand-in for the game engine's Transform: the parent/child tree, lookups by name and path, positions.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps a parent/child tree of transforms, tells the engine loop when an object stops or
    /// starts being a root, and walks name paths downward.
    /// </summary>
    public class Transform : Component
    {
        internal Transform m_pParent;
        internal readonly List<Transform> m_lChildren = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        /// <summary>
        /// World position here is only the sum of local positions up the parent chain; Unity also
        /// applies each parent's scale and rotation, which this stub ignores.
        /// </summary>
        public Vector3 position
        {
            get { return m_pParent == null ? localPosition : m_pParent.position + localPosition; }
            set { localPosition = m_pParent == null ? value : value - m_pParent.position; }
        }

        public Transform parent
        {
            get { return m_pParent; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get
            {
                Transform t = this;
                while (t.m_pParent != null)
                {
                    t = t.m_pParent;
                }
                return t;
            }
        }

        public int childCount
        {
            get { return m_lChildren.Count; }
        }

        public Transform GetChild(int index)
        {
            return m_lChildren[index];
        }

        public void SetParent(Transform newParent)
        {
            SetParent(newParent, true);
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            if (newParent == m_pParent)
            {
                return;
            }
            Vector3 world = position;
            if (m_pParent != null)
            {
                m_pParent.m_lChildren.Remove(this);
            }
            else
            {
                EngineLoop.RemoveRoot(gameObject);
            }
            m_pParent = newParent;
            if (newParent != null)
            {
                newParent.m_lChildren.Add(this);
            }
            else
            {
                EngineLoop.AddRoot(gameObject);
            }
            if (worldPositionStays)
            {
                position = world;
            }
            EngineLoop.RefreshTree(gameObject);
        }

        // A descendant by a path of child names ("A/B"), inactive ones included.
        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                if (part.Length == 0)
                {
                    continue;
                }
                Transform next = null;
                foreach (Transform child in current.m_lChildren)
                {
                    if (child.gameObject.name == part)
                    {
                        next = child;
                        break;
                    }
                }
                if (next == null)
                {
                    return null;
                }
                current = next;
            }
            return current;
        }

        public Transform FindChild(string path)
        {
            return Find(path);
        }

    }
}
