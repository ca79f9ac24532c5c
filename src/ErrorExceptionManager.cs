using System;
using UnityEngine;

/// <summary>
/// Catches errors the game does not handle: the error is logged and kept, and the scene shows
/// the ERROR_EXCEPTION dialog, whose OK leaves the game.
/// </summary>
public class ErrorExceptionManager : MonoBehaviour
{
    private static ErrorExceptionManager m_Instance = null;
    public static ErrorExceptionManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                GameObject pObj = new GameObject("ErrorExceptionHandler");
                m_Instance = pObj.AddComponent<ErrorExceptionManager>();
            }
            return m_Instance;
        }
    }

    public string m_strLastError;

    private bool m_isInit;

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
        m_Instance = this;
    }

    // Registers the handler once, however often the login scene starts.
    public void InitHandler()
    {
        if (m_isInit)
            return;

        AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;
        m_isInit = true;
    }

    private void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
    {
        m_strLastError = e.ExceptionObject.ToString();
        Debug.LogError("Unhandled exception: " + m_strLastError);
    }

    /// <summary>
    /// An error caught by the engine while running the game: logged, kept, and shown with the
    /// ERROR_EXCEPTION dialog of the scene's controller.
    /// </summary>
    public void HandleException(string message, string stackTrace)
    {
        m_strLastError = message;
        Debug.LogError(message + "\n" + stackTrace);

        GameObject controller = GameObject.Find("SceneController");
        if (controller == null)
            return;

        string text = LanguageManager.GetInst().GetText("ERROR_EXCEPTION");
        LoginScene_Controller login = controller.GetComponent<LoginScene_Controller>();
        if (login != null)
        {
            login.OpenOkPanel(text, UI_Ok.State.GameExit);
            return;
        }
        LobbyScene_Controller lobby = controller.GetComponent<LobbyScene_Controller>();
        if (lobby != null)
        {
            lobby.OpenOkPanel(text, UI_Ok.State.GameExit);
            return;
        }
        PlayScene_Controller play = controller.GetComponent<PlayScene_Controller>();
        if (play != null)
            play.OpenOkPanel(text, UI_Ok.State.GameExit);
    }
}
