// Stand-in for the Unity engine (UnityEngine.SceneManagement): scene loads, done by the frame loop at the end of the frame.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { EngineLoop.pendingScene = sceneName; }
        public static void LoadScene(int sceneBuildIndex) { LoadScene(EngineLoop.SceneNames[sceneBuildIndex]); }
        public static Scene GetActiveScene() { return new Scene { name = EngineLoop.LoadedScene }; }
    }
}
