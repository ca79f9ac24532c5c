// Stands in for IGAWorks' iOS AdBrix plug-in (a component AdbrixManager adds): records each analytics
// call in Calls as "Method(arg)"; nothing is sent. EngineLoop.Reset empties Calls.
using System.Collections.Generic;
using UnityEngine;

public class AdBrixPluginIOS : MonoBehaviour
{
    public static readonly List<string> Calls = new List<string>();

    static AdBrixPluginIOS()
    {
        EngineLoop.OnReset += () => Calls.Clear();
    }

    public static void FirstTimeExperience(string name)
    {
        Calls.Add("FirstTimeExperience(" + name + ")");
    }

    public static void Retention(string name)
    {
        Calls.Add("Retention(" + name + ")");
    }
}
