// Stands in for the AndroidRuntimePermissions plug-in: asks Android for runtime permissions. Every
// permission is granted unless a test puts its name in Denied; RequestPermissions grants what it asks
// for (the player says yes). EngineLoop.Reset empties Denied and Requested.
using System.Collections.Generic;
using UnityEngine;

public static class AndroidRuntimePermissions
{
    public enum Permission
    {
        Denied = 0,
        Granted = 1,
        ShouldAsk = 2,
    }

    // Permissions the player has not granted (yet).
    public static readonly HashSet<string> Denied = new HashSet<string>();

    // Every permission asked for by RequestPermissions, in order.
    public static readonly List<string> Requested = new List<string>();

    static AndroidRuntimePermissions()
    {
        EngineLoop.OnReset += () =>
        {
            Denied.Clear();
            Requested.Clear();
        };
    }

    public static Permission CheckPermission(string permission)
    {
        return Denied.Contains(permission) ? Permission.ShouldAsk : Permission.Granted;
    }

    public static Permission[] RequestPermissions(string[] permissions)
    {
        Permission[] result = new Permission[permissions.Length];
        for (int i = 0; i < permissions.Length; i++)
        {
            Requested.Add(permissions[i]);
            Denied.Remove(permissions[i]);
            result[i] = Permission.Granted;
        }
        return result;
    }
}
