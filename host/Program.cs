// The start: plays the engine's part for the game (see DESIGN.md, "The host"). It sets the stand-in's data
// folder and save file, registers the scene builders, loads scene 0 and runs the frame loop, reading one
// command a line from standard input: step N, click NAME, drag FROM TO, key K, show, quit.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Start();
            string line;
            while (!Application.Quitting && (line = Console.ReadLine()) != null)
                if (!Commands.Run(line, Console.Out)) break;
            return 0;
        }

        /// <summary>Local time server, data folder, scenes, scene 0 (tests start the game the same way).</summary>
        public static void Start()
        {
            Environment.SetEnvironmentVariable("GAME_NTP_SERVER", TimeServer.NtpServer.Start());
            Resources.DataPath = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources");
            Scenes.Register();
            SceneManager.LoadScene(0);
        }
    }
}
