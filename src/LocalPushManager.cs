using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ChemiJson;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

public class LocalPushManager
{
    public static LocalPushManager Instance;
    public void DeleteNotification(LocalPushManager.NotificationType CreateGold) { }
    public enum NotificationType
    {
        CreateGold,
        OneDay,
        ThreeDay,
        Week,
    }
}
