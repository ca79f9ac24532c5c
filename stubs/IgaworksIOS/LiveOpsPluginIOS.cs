// Stands in for IGAWorks' iOS LiveOps plug-in (a component AdbrixManager adds): records each call in
// Calls as "Method(arg)"; no popup is configured, so none is shown. EngineLoop.Reset empties Calls.
using System.Collections.Generic;
using UnityEngine;

public class LiveOpsPluginIOS : MonoBehaviour
{
    public static readonly List<string> Calls = new List<string>();

    static LiveOpsPluginIOS()
    {
        EngineLoop.OnReset += () => Calls.Clear();
    }

    public static void LiveOpsPopupShowPopups(string spaceKey)
    {
        Calls.Add("LiveOpsPopupShowPopups(" + spaceKey + ")");
    }

    public static void LiveOpsSetRemotePushEnable(bool enable)
    {
        Calls.Add("LiveOpsSetRemotePushEnable(" + (enable ? "true" : "false") + ")");
    }
}
