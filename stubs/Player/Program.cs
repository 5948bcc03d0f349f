// The start: `dotnet run --project stubs/Player`. Starts the stand-in server on GAME_SERVER_URL (127.0.0.1),
// keeps the game's files in PLAYER_DATA (default: .player beside src/), boots the game and reads typed
// commands, one a line, until the input ends.
using System;
using System.IO;

namespace Player
{
    static class Program
    {
        static int Main()
        {
            string root = AppContext.BaseDirectory;
            while (root != null && !File.Exists(Path.Combine(root, "src", "Game.csproj"))) root = Path.GetDirectoryName(root);
            root = root ?? Directory.GetCurrentDirectory();
            string data = Environment.GetEnvironmentVariable("PLAYER_DATA") ?? Path.Combine(root, ".player");
            string url = StandIn.GameServer.UrlFromSetting();
            Environment.SetEnvironmentVariable(StandIn.GameServer.UrlSetting, url);

            Host.Setup(data, Path.Combine(root, "src", "Resources"));
            using (Host.Server = StandIn.GameServer.Start(url, Path.Combine(data, "server.json")))
            {
                Host.Boot();
                string line;
                while ((line = Console.ReadLine()) != null && !UnityEngine.StandIn.Engine.QuitRequested)
                {
                    Console.WriteLine("> " + line);
                    foreach (string shown in Host.Command(line)) Console.WriteLine(shown);
                }
            }
            // The game ends with the input, its own threads too (ThreadManager's worker is a foreground thread).
            Environment.Exit(0);
            return 0;
        }
    }
}
