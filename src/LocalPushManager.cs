using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Local notifications the device shows later (gold produced, come back after a day, three
/// days, a week), one per type. Nothing is scheduled while the push preference is off; a
/// notification whose time has come is dropped as shown.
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

    public class NotificationData
    {
        public NotificationType m_eType;
        public int m_iFireTime;     // server time in seconds
        public string m_strMessage;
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

    public Dictionary<NotificationType, NotificationData> m_dNotification = new Dictionary<NotificationType, NotificationData>();

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
        m_Instance = this;
    }

    /// <summary>
    /// Schedules a notification delaySeconds from now in place of the one of the same type.
    /// </summary>
    public void AddNotification(NotificationType type, int delaySeconds, string message)
    {
        if (PlayerPrefs.GetInt("push", 1) != 1)
            return;

        NotificationData data = new NotificationData();
        data.m_eType = type;
        data.m_iFireTime = SubUtill.GetServerTime() + delaySeconds;
        data.m_strMessage = message;
        m_dNotification[type] = data;
    }

    public void DeleteNotification(NotificationType type)
    {
        m_dNotification.Remove(type);
    }

    private void Update()
    {
        if (m_dNotification.Count == 0)
            return;

        int now = SubUtill.GetServerTime();
        List<NotificationType> shown = new List<NotificationType>();
        foreach (KeyValuePair<NotificationType, NotificationData> pair in m_dNotification)
        {
            if (pair.Value.m_iFireTime <= now)
                shown.Add(pair.Key);
        }
        for (int i = 0; i < shown.Count; i++)
            m_dNotification.Remove(shown[i]);
    }
}
