using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Player;
using UnityEngine.StandIn;

namespace Game.Tests
{
    /// <summary>The game as the start joins it: the stand-in server on a free port of 127.0.0.1, the scenes, the touches.</summary>
    public abstract class PlayerTest : EngineTest
    {
        protected readonly StandIn.GameServer server;

        protected PlayerTest()
        {
            string root = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "src", "Game.csproj"))) root = Path.GetDirectoryName(root);
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            Environment.SetEnvironmentVariable(StandIn.GameServer.UrlSetting, url);
            server = StandIn.GameServer.Start(url, Path.Combine(DataFolder, "server.json"));
            Host.Setup(DataFolder, Path.Combine(root, "src", "Resources"));
        }

        protected string Screen() { return string.Join("\n", Host.Show()); }

        /// <summary>The stand-in server's state file: its users and what they hold.</summary>
        protected string ServerState() { return File.ReadAllText(Path.Combine(DataFolder, "server.json")); }

        /// <summary>The sample user, past the tutorial, logs in (atTitle runs at the title) and, unless told not to,
        /// closes the day's login bonus.</summary>
        protected void Login(Action atTitle = null, bool closeBonus = true)
        {
            SerializeHelper.Save(new UserData { UID = 1, AuthKey = "sample-auth-key" }, "ud.bin");
            Host.Boot();
            PlayerManager.Instance.PlayerModel.TutorialFlag = (int)TutorialManager.eTutorialFlag.All;
            atTitle?.Invoke();
            Tap("titleController/button");
            Host.Wait(120);
            if (closeBonus) Tap("singleLayout/positiveButton");
        }

        protected void Tap(string path)
        {
            if (!Host.Tap(path)) throw new InvalidOperationException("no button " + path + " in:\n" + Screen());
        }

        public override void Dispose()
        {
            base.Dispose();
            server.Dispose();
            if (File.Exists(Path.Combine(DataFolder, "server.json"))) File.Delete(Path.Combine(DataFolder, "server.json"));
        }
    }
}
