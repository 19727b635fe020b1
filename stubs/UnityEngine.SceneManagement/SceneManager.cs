// Stand-ins for UnityEngine.SceneManagement: SceneManager loads the scenes the host registered in EngineLoop, at the frame's end.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal Scene(string name, int buildIndex)
        {
            this.name = name;
            this.buildIndex = buildIndex;
        }

        public string name { get; }
        public int buildIndex { get; }
    }

    public static class SceneManager
    {
        internal static Scene active;

        public static Scene GetActiveScene()
        {
            return active;
        }

        public static void LoadScene(string sceneName)
        {
            EngineLoop.LoadScene(sceneName);
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            EngineLoop.LoadScene(sceneBuildIndex);
        }
    }
}
