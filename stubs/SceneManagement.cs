// Engine stand-in (not the engine itself): loading the scenes that the host registered.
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
        // The load happens at the end of the frame; a scene not in the build logs an error.
        public static void LoadScene(string sceneName) => Engine.RequestLoad(Engine.SceneIndex(sceneName), sceneName);

        public static void LoadScene(int sceneBuildIndex) => Engine.RequestLoad(sceneBuildIndex, "#" + sceneBuildIndex);

        public static Scene GetActiveScene() => Engine.ActiveScene;
    }
}
