using UnityEngine.SceneManagement;

/// <summary>
/// Loads a level; the fade around it has nothing to draw here.
/// </summary>
public class AutoFade
{
    public static void LoadLevel(string levelName)
    {
        SceneManager.LoadScene(levelName);
    }
}
