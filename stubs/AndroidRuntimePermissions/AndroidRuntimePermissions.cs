// Stands in for the AndroidRuntimePermissions plug-in: asks Android for runtime permissions. Every
// permission is granted unless a test puts its name in Denied; RequestPermissions grants what it asks
// for (the player says yes). EngineLoop.Reset empties Denied.
using System.Collections.Generic;
using UnityEngine;

public static class AndroidRuntimePermissions
{
    public enum Permission
    {
        ShouldAsk,
        Granted,
    }

    // Permissions the player has not granted (yet).
    public static readonly HashSet<string> Denied = new HashSet<string>();

    static AndroidRuntimePermissions()
    {
        EngineLoop.OnReset += Denied.Clear;
    }

    public static Permission CheckPermission(string permission)
    {
        return Denied.Contains(permission) ? Permission.ShouldAsk : Permission.Granted;
    }

    public static void RequestPermissions(string[] permissions)
    {
        Denied.ExceptWith(permissions);
    }
}
