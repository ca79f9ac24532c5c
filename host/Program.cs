using System;
using System.IO;
using UnityEngine;

// The start: the game-server stand-in on 127.0.0.1 answering from ANSWERS, the login scene loaded, then the
// player's commands, one a line, from standard input or a script file.
public static class Program
{
    public static int Main(string[] args)
    {
        string answers = null;
        string script = null;
        string prefs = "playerprefs.txt";
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--script" && i + 1 < args.Length)
            {
                script = args[++i];
            }
            else if (args[i] == "--prefs" && i + 1 < args.Length)
            {
                prefs = args[++i];
            }
            else if (args[i] == "--log")
            {
                Debug.Writer = Console.Error;
            }
            else
            {
                answers = args[i];
            }
        }
        if (answers == null || !Directory.Exists(answers))
        {
            Console.Error.WriteLine("usage: Host ANSWERS_FOLDER [--script FILE] [--prefs FILE] [--log]");
            return 2;
        }

        // Settings of the device the run stands for (the publisher SDK's account, ...): KEY=VALUE lines in
        // ANSWERS/settings.txt, unless the environment already sets them.
        string settings = Path.Combine(answers, "settings.txt");
        if (File.Exists(settings))
        {
            foreach (string line in File.ReadAllLines(settings))
            {
                int equals = line.IndexOf('=');
                if (equals > 0 && Environment.GetEnvironmentVariable(line.Substring(0, equals).Trim()) == null)
                {
                    Environment.SetEnvironmentVariable(line.Substring(0, equals).Trim(), line.Substring(equals + 1).Trim());
                }
            }
        }

        using (GameServer.GameServerStandIn server = new GameServer.GameServerStandIn(answers, Console.Out))
        {
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.Url);
            PlayerPrefs.FilePath = Path.GetFullPath(prefs);
            EngineLoop.OnException += e => Console.Error.WriteLine("exception: " + e);

            Commands commands = new Commands(Console.Out);
            Commands.StartGame();
            TextReader input = script != null ? File.OpenText(script) : Console.In;
            string line;
            while ((line = input.ReadLine()) != null)
            {
                if (!commands.Execute(line))
                {
                    break;
                }
            }
        }
        return 0;
    }
}
