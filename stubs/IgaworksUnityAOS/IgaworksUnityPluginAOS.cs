using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI.ReuseGridExtensions;
using UnityEngine.SocialPlatforms;

namespace IgaworksUnityAOS
{
    public class IgaworksUnityPluginAOS
    {
        public static Action OnLiveOpsCancelPopupBtnClick;
        public static Action<bool> OnRequestPopupResource;
        public static void InitPlugin() { }
        public class Adbrix
        {
            public static void firstTimeExperience(string p0) { }
            public static void retention(string p0, string p1) { }
        }
        public class Common
        {
            public static void setUserId(string deviceUniqueIdentifier) { }
        }
        public class LiveOps
        {
            public static void enableService(bool p0) { }
            public static void initialize() { }
            public static void requestPopupResource() { }
            public static void setLiveOpsPopupEventListener() { }
            public static void showPopUp(string p0) { }
        }
    }
}
