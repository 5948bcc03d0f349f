using System;
using System.IO;
using UnityEngine;
using UnityEngine.StandIn;

namespace Game.Tests
{
    /// <summary>Each test starts on a fresh engine with empty data folders. The folders are the same for the whole
    /// run, since the game's FileManager reads them once.</summary>
    public abstract class EngineTest : IDisposable
    {
        protected static readonly string DataFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);

        static EngineTest()
        {
            Application.persistentDataPath = Path.Combine(DataFolder, "persistent");
            Application.temporaryCachePath = Path.Combine(DataFolder, "cache");
            Application.dataPath = Path.Combine(DataFolder, "data");
        }

        protected EngineTest()
        {
            Engine.Reset();
            foreach (string folder in new[] { Application.persistentDataPath, Application.temporaryCachePath, Application.dataPath })
            {
                if (Directory.Exists(folder)) Directory.Delete(folder, true);
                Directory.CreateDirectory(folder);
            }
            PlayerPrefs.DeleteAll();
        }

        public virtual void Dispose() { Engine.Reset(); }
    }
}
