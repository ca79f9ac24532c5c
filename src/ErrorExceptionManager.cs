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
    private GameObject m_pShownController;

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
        m_Instance = this;
    }

    /// <summary>
    /// Registers the handlers once, however often the login scene starts. The engine stand-in
    /// reports the exceptions of game code through EngineLoop.OnException, where the engine would
    /// raise Application.logMessageReceived.
    /// </summary>
    public void InitHandler()
    {
        if (m_isInit)
            return;

        AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;
        EngineLoop.OnException += OnEngineException;
        m_isInit = true;
    }

    private void OnDestroy()
    {
        if (!m_isInit)
            return;

        AppDomain.CurrentDomain.UnhandledException -= OnUnhandledException;
        EngineLoop.OnException -= OnEngineException;
        m_isInit = false;
    }

    private void OnEngineException(Exception e)
    {
        try
        {
            HandleException(e.Message, e.StackTrace);
        }
        catch (Exception inner)
        {
            Debug.LogError("ErrorExceptionManager: " + inner.Message);
        }
    }

    private void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
    {
        m_strLastError = e.ExceptionObject.ToString();
        Debug.LogError("Unhandled exception: " + m_strLastError);
    }

    /// <summary>
    /// An error caught while running the game: kept, and shown with the ERROR_EXCEPTION dialog of
    /// the scene's controller (once a scene).
    /// </summary>
    public void HandleException(string message, string stackTrace)
    {
        m_strLastError = message;

        GameObject controller = GameObject.Find("SceneController");
        if (controller == null || controller == m_pShownController)
            return;
        m_pShownController = controller;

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
