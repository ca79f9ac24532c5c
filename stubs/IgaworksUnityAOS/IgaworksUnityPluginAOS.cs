// Stands in for IGAWorks' Android plug-in (IgaworksUnityAOS): the AdBrix analytics, the common user id and
// the LiveOps popups and push. Every call is recorded in Calls as "Class.method(arg, ...)" (e.g.
// "Adbrix.retention(a, b)"); nothing is sent anywhere. LiveOps.requestPopupResource answers through
// OnRequestPopupResource on the next frame: true once InitPlugin and LiveOps.initialize were called
// (the popup resources loaded), false before. No popup is configured, so showPopUp shows nothing and
// OnLiveOpsCancelPopupBtnClick is never raised. EngineLoop.Reset empties Calls and the state.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace IgaworksUnityAOS
{
    public class IgaworksUnityPluginAOS
    {
        public static readonly List<string> Calls = new List<string>();

        public static Action OnLiveOpsCancelPopupBtnClick;
        public static Action<bool> OnRequestPopupResource;

        private static bool s_isPluginInit;
        private static bool s_isLiveOpsInit;

        static IgaworksUnityPluginAOS()
        {
            EngineLoop.OnReset += Reset;
        }

        public static void Reset()
        {
            Calls.Clear();
            OnLiveOpsCancelPopupBtnClick = null;
            OnRequestPopupResource = null;
            s_isPluginInit = false;
            s_isLiveOpsInit = false;
        }

        public static void InitPlugin()
        {
            Record("InitPlugin");
            s_isPluginInit = true;
        }

        private static void Record(string name, params object[] args)
        {
            string[] texts = new string[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                texts[i] = args[i] is bool ? ((bool)args[i] ? "true" : "false") : Convert.ToString(args[i]);
            }
            Calls.Add(name + "(" + string.Join(", ", texts) + ")");
        }

        public class Adbrix
        {
            public static void firstTimeExperience(string name)
            {
                Record("Adbrix.firstTimeExperience", name);
            }

            public static void retention(string name, string subActivity)
            {
                Record("Adbrix.retention", name, subActivity);
            }
        }

        public class Common
        {
            public static void setUserId(string userId)
            {
                Record("Common.setUserId", userId);
            }
        }

        public class LiveOps
        {
            public static void initialize()
            {
                Record("LiveOps.initialize");
                s_isLiveOpsInit = true;
            }

            public static void enableService(bool enable)
            {
                Record("LiveOps.enableService", enable);
            }

            public static void setLiveOpsPopupEventListener()
            {
                Record("LiveOps.setLiveOpsPopupEventListener");
            }

            public static void requestPopupResource()
            {
                Record("LiveOps.requestPopupResource");
                bool isLoaded = s_isPluginInit && s_isLiveOpsInit;
                EngineLoop.Post(() =>
                {
                    if (OnRequestPopupResource != null)
                    {
                        OnRequestPopupResource(isLoaded);
                    }
                });
            }

            public static void showPopUp(string spaceKey)
            {
                Record("LiveOps.showPopUp", spaceKey);
            }
        }
    }
}
