using System;
using UnityEngine;

// Builds the scenes the game loads, in code: only the objects the game's code looks up by path or name, or
// has wired into public fields, each with the components the code gets from it.
public static partial class Scenes
{
    public static bool Build(string sceneName)
    {
        switch (sceneName)
        {
            case "LoginScene":
                BuildLoginScene();
                return true;
            case "LobbyScene":
                BuildLobbyScene();
                return true;
            case "PlayScene":
                BuildPlayScene();
                return true;
        }
        // A scene no file of the game belongs to (InvasionScene, EndingScene) loads empty.
        return false;
    }

    // A new object under parent (a scene root when parent is null).
    public static GameObject Node(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent.transform);
        }
        go.SetActive(active);
        return go;
    }

    public static T Node<T>(string name, GameObject parent = null, bool active = true) where T : Component
    {
        return Node(name, parent, active).AddComponent<T>();
    }

    // A prefab asset registered under path for Resources.Load; kept out of the scene.
    public static GameObject Prefab(string path)
    {
        return Resources.NewPrefab(path);
    }
}
