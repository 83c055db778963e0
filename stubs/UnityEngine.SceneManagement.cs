// Stand-in for Unity's scene loading (UnityEngine.SceneManagement): the build list is Engine.Scenes,
// given by the host; a load takes effect at the start of the next frame.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => LoadScene(Engine.Scenes.FindIndex(s => s.name == sceneName), sceneName);

        public static void LoadScene(int sceneBuildIndex) => LoadScene(sceneBuildIndex, "#" + sceneBuildIndex);

        static void LoadScene(int index, string asked)
        {
            if (index >= 0 && index < Engine.Scenes.Count) Engine.pendingScene = index;
            else Debug.LogError($"Scene '{asked}' couldn't be loaded because it has not been added to the build settings");
        }

        public static Scene GetActiveScene() => new Scene
        {
            name = Engine.activeScene < 0 ? "" : Engine.Scenes[Engine.activeScene].name,
            buildIndex = Engine.activeScene
        };
    }
}
