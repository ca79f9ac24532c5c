using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A run of the game as the host starts it: the server stand-in answering from a fresh folder, the login
// scene loaded, and the host's commands.
public sealed class GameRun : IDisposable
{
    public readonly string m_strAnswers;
    public readonly List<Exception> m_lExceptions = new List<Exception>();
    private readonly StringWriter m_pServerLog = new StringWriter();
    private readonly GameServer.GameServerStandIn m_pServer;
    private readonly Commands m_pCommands;
    private readonly StringWriter m_pScreen = new StringWriter();

    public GameRun()
    {
        EngineLoop.Reset();
        m_strAnswers = Path.Combine(Path.GetTempPath(), "game-answers-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(m_strAnswers);
        m_pServer = new GameServer.GameServerStandIn(m_strAnswers, m_pServerLog);
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", m_pServer.Url);
        Environment.SetEnvironmentVariable("PUBLISHER_SDK_USER_ID", "1001");
        Environment.SetEnvironmentVariable("PUBLISHER_SDK_TOKEN", "t1");
        PlayerPrefs.FilePath = null;
        PlayerPrefs.DeleteAll();
        EngineLoop.OnException += OnException;
        m_pCommands = new Commands(m_pScreen);
    }

    private void OnException(Exception e)
    {
        m_lExceptions.Add(e);
    }

    // Writes the answer the server stand-in gives to url (' stands for ").
    public GameRun Answer(string url, string json)
    {
        string file = Path.Combine(m_strAnswers, url + ".json");
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        File.WriteAllText(file, json.Replace('\'', '"'));
        return this;
    }

    // The example's answers (getClientSync, downAssetBundle, login) as the start needs them.
    public GameRun WithExampleAnswers()
    {
        string example = Path.Combine(AppContext.BaseDirectory, "example");
        foreach (string file in Directory.GetFiles(example, "*.json"))
        {
            File.Copy(file, Path.Combine(m_strAnswers, Path.GetFileName(file)));
        }
        return this;
    }

    // Writes the example's login answer with each pair of texts (old, new; ' for ") replaced.
    public GameRun Login(params string[] edits)
    {
        string login = File.ReadAllText(Path.Combine(m_strAnswers, "login.json"));
        for (int i = 0; i < edits.Length; i += 2)
        {
            string old = edits[i].Replace('\'', '"');
            Assert.Contains(old, login);
            login = login.Replace(old, edits[i + 1].Replace('\'', '"'));
        }
        return Answer("login", login);
    }

    // In the lobby after the example's login, edited as Login does.
    public static GameRun Lobby(params string[] edits)
    {
        return new GameRun().WithExampleAnswers().Login(edits).EnterLobby();
    }

    public void Start()
    {
        Commands.StartGame();
    }

    // Starts, logs in with the answers written so far and enters the lobby (B1).
    public GameRun EnterLobby()
    {
        Start();
        Run("wait 10", "call LoginScene_Controller.GameStart", "wait 1");
        return this;
    }

    // Runs host commands; returns what they printed.
    public string Run(params string[] lines)
    {
        m_pScreen.GetStringBuilder().Clear();
        foreach (string line in lines)
        {
            m_pCommands.Execute(line);
        }
        return m_pScreen.ToString();
    }

    // The requests the server stand-in received ("POST url body" lines).
    public string Requests
    {
        get { return m_pServerLog.ToString(); }
    }

    public void Dispose()
    {
        EngineLoop.OnException -= OnException;
        m_pServer.Dispose();
        EngineLoop.Reset();
        Directory.Delete(m_strAnswers, true);
    }
}
