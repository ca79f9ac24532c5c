using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Local notifications the device shows later (gold produced, come back after a day, three
/// days, a week), one per type; turning push off cancels them.
/// </summary>
public class LocalPushManager : MonoBehaviour
{
    public enum NotificationType
    {
        CreateGold = 1,
        OneDay,
        ThreeDay,
        Week,
    }

    private static LocalPushManager m_Instance = null;
    public static LocalPushManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                GameObject pObj = new GameObject("LocalPushManager");
                m_Instance = pObj.AddComponent<LocalPushManager>();
            }
            return m_Instance;
        }
    }

    public List<NotificationType> m_lNotification = new List<NotificationType>();

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
        m_Instance = this;
    }

    public void DeleteNotification(NotificationType type)
    {
        m_lNotification.Remove(type);
    }
}
