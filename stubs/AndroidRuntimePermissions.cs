using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

public class AndroidRuntimePermissions
{
    public static AndroidRuntimePermissions.Permission CheckPermission(string p0) { return default; }
    public static void RequestPermissions(string[] p0) { }
    public enum Permission
    {
        Granted,
    }
}
