// Stand-in for UnityEngine.SceneManagement: scene loads by name, carried out by the frame loop.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { StandIn.Engine.RequestScene(sceneName); }
    }
}
