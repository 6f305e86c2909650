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

        // The game's server stand-in on loopback, shared by every test; the game reads its address
        // from GAME_SERVER_URL, so no test reaches the fixed addresses in Config.
        protected static readonly GameServer.GameServerStandIn Server = new GameServer.GameServerStandIn();
        static readonly string ServerUrl = Server.Start();

        protected EngineTest()
        {
            DataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(DataPath);
            Environment.SetEnvironmentVariable("GAME_DATA_PATH", DataPath);
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", ServerUrl);
            EngineLoop.Reset();
            // A fixed seed, so the random draws of a test are the same on every run.
            UnityEngine.Random.seed = 1;
            EngineLoop.SceneBuilder = Program.BuildScene;
            // The objects' progress bar prefab holds its ten boxes under "Bar", as ProgressBarController counts on.
            Transform bar = Resources.Load<GameObject>("Stuff/ProgressBarSquare").transform.Find("Bar");
            for (int i = 0; i < 10; i++) bar.Find("Box" + i);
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
