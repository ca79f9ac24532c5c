using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

public class UIToggle : MonoBehaviour
{
    public static UIToggle current;
    public bool value;
    public int group; // PENDING W1
    public bool startsActive; // PENDING W1
    public List<EventDelegate> onChange = new List<EventDelegate>(); // PENDING W1
}

public class EventDelegate // PENDING W1
{
    public static EventDelegate Add(List<EventDelegate> list, Action callback) { return null; } // PENDING W1
}
