// Stands in for NGUI's EventDelegate: a callback in the notification lists of NGUI widgets (onChange).
using System;
using System.Collections.Generic;

public class EventDelegate
{
    private readonly Action m_pCallback;

    public EventDelegate(Action callback)
    {
        m_pCallback = callback;
    }

    public static void Add(List<EventDelegate> list, Action callback)
    {
        list.Add(new EventDelegate(callback));
    }

    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate eventDelegate in list.ToArray())
        {
            eventDelegate.m_pCallback();
        }
    }
}
