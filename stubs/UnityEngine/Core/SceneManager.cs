// Stand-in for UnityEngine.SceneManagement.SceneManager (Unity engine): scenes are not part of this build, so loading only logs.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Logs the request; the operation holds at 0.9 while allowSceneActivation is false, as Unity's does.
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            Debug.Log("SceneManager.LoadSceneAsync: " + sceneName + " (scenes are not part of this build)");
            return new AsyncOperation { sceneLoad = true };
        }
    }
}
