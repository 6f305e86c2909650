using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    // Each test starts from an empty engine and its own persistent data folder, as a fresh start
    // of the player would.
    public abstract class EngineTest : IDisposable
    {
        protected readonly string DataPath;

        protected EngineTest()
        {
            DataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(DataPath);
            Environment.SetEnvironmentVariable("GAME_DATA_PATH", DataPath);
            EngineLoop.Reset();
            EngineLoop.SceneBuilder = Program.BuildScene;
        }

        // Starts a scene the way the host does.
        protected static void StartScene(string scene, int frames = 2)
        {
            EngineLoop.LoadScene(scene);
            EngineLoop.RunFrames(frames);
        }

        public void Dispose()
        {
            EngineLoop.Reset();
            try { Directory.Delete(DataPath, true); } catch (IOException) { }
        }
    }
}
