using System;
using UnityEngine;

/// <summary>
/// Catches errors the game does not handle: the scene shows the ERROR_EXCEPTION dialog, whose OK
/// leaves the game.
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

    private bool m_isInit;
    private GameObject m_pShownController;

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
        m_Instance = this;
    }

    /// <summary>
    /// Registers the handler once, however often the login scene starts. The engine stand-in reports
    /// the exceptions of game code through EngineLoop.OnException, where the engine would raise
    /// Application.logMessageReceived.
    /// </summary>
    public void InitHandler()
    {
        if (m_isInit)
            return;

        EngineLoop.OnException += HandleException;
        m_isInit = true;
    }

    private void OnDestroy()
    {
        if (m_isInit)
            EngineLoop.OnException -= HandleException;
    }

    // Shown with the ERROR_EXCEPTION dialog of the scene's controller, once a scene.
    private void HandleException(Exception e)
    {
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
