// Stand-in for Unity's scene manager (UnityEngine.SceneManagement): the scene loads at the end of
// the frame with the builder that the host registered in Engine.scenes.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
    }
}
