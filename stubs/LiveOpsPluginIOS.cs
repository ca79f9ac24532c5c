using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

public class LiveOpsPluginIOS : MonoBehaviour
{
    public static void LiveOpsPopupShowPopups(string p0) { }
    public static void LiveOpsSetRemotePushEnable(bool p0) { }
}
