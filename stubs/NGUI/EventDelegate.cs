// Stands in for NGUI's EventDelegate: a callback in the notification lists of NGUI widgets (onChange,
// onSubmit), either a delegate or a method (with no parameters) named on a target behaviour.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
    private readonly Action m_pCallback;
    private readonly MonoBehaviour m_pTarget;
    private readonly string m_strMethodName;

    // Removed from its list after it runs once.
    public bool oneShot;

    public EventDelegate(Action callback)
    {
        m_pCallback = callback;
    }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        m_pTarget = target;
        m_strMethodName = methodName;
    }

    public MonoBehaviour target
    {
        get { return m_pTarget; }
    }

    public string methodName
    {
        get { return m_strMethodName; }
    }

    public bool isValid
    {
        get
        {
            if (m_pCallback != null)
            {
                return true;
            }
            return m_pTarget != null && !string.IsNullOrEmpty(m_strMethodName);
        }
    }

    public bool Execute()
    {
        if (m_pCallback != null)
        {
            m_pCallback();
            return true;
        }
        if (m_pTarget == null || string.IsNullOrEmpty(m_strMethodName))
        {
            return false;
        }
        MethodInfo method = FindMethod(m_pTarget.GetType(), m_strMethodName);
        if (method == null)
        {
            Debug.LogError("EventDelegate: " + m_pTarget.GetType().Name + " has no method " + m_strMethodName + "()");
            return false;
        }
        method.Invoke(m_pTarget, null);
        return true;
    }

    private static MethodInfo FindMethod(Type type, string name)
    {
        for (Type t = type; t != null; t = t.BaseType)
        {
            MethodInfo method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            if (method != null)
            {
                return method;
            }
        }
        return null;
    }

    public static bool IsValid(List<EventDelegate> list)
    {
        if (list == null)
        {
            return false;
        }
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] != null && list[i].isValid)
            {
                return true;
            }
        }
        return false;
    }

    // Runs every delegate of the list in order; one-shot delegates leave the list.
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
        {
            return;
        }
        for (int i = 0; i < list.Count;)
        {
            EventDelegate del = list[i];
            if (del != null)
            {
                del.Execute();
                if (i >= list.Count)
                {
                    break;
                }
                if (list[i] != del)
                {
                    continue;
                }
                if (del.oneShot)
                {
                    list.RemoveAt(i);
                    continue;
                }
            }
            i++;
        }
    }

    // Replaces the whole list with this one callback.
    public static EventDelegate Set(List<EventDelegate> list, Action callback)
    {
        if (list == null)
        {
            return null;
        }
        EventDelegate del = new EventDelegate(callback);
        list.Clear();
        list.Add(del);
        return del;
    }

    public static EventDelegate Add(List<EventDelegate> list, Action callback)
    {
        return Add(list, callback, false);
    }

    // A callback already in the list is not added twice.
    public static EventDelegate Add(List<EventDelegate> list, Action callback, bool oneShot)
    {
        if (list == null)
        {
            return null;
        }
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] != null && list[i].m_pCallback != null && list[i].m_pCallback.Equals(callback))
            {
                return list[i];
            }
        }
        EventDelegate del = new EventDelegate(callback);
        del.oneShot = oneShot;
        list.Add(del);
        return del;
    }

    public static void Add(List<EventDelegate> list, EventDelegate ev)
    {
        if (list != null && ev != null && !list.Contains(ev))
        {
            list.Add(ev);
        }
    }

    public static bool Remove(List<EventDelegate> list, Action callback)
    {
        if (list == null)
        {
            return false;
        }
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] != null && list[i].m_pCallback != null && list[i].m_pCallback.Equals(callback))
            {
                list.RemoveAt(i);
                return true;
            }
        }
        return false;
    }
}
