using System;
using System.IO;
using UnityEngine;
using UnityEngine.StandIn;

namespace Game.Tests
{
    /// <summary>Each test starts on a fresh engine with its own data folders.</summary>
    public abstract class EngineTest : IDisposable
    {
        protected readonly string dataFolder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

        protected EngineTest()
        {
            Engine.Reset();
            Application.persistentDataPath = Path.Combine(dataFolder, "persistent");
            Application.temporaryCachePath = Path.Combine(dataFolder, "cache");
            Directory.CreateDirectory(Application.persistentDataPath);
            Directory.CreateDirectory(Application.temporaryCachePath);
        }

        public void Dispose()
        {
            Engine.Reset();
            try { Directory.Delete(dataFolder, true); } catch (IOException) { }
        }
    }
}
