// Stand-in for Unity's UnityEngine.SceneManagement: scenes are the ones host/ registers; a switch destroys every root not given to DontDestroyOnLoad.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        public static void LoadScene(string name) { Player.LoadScene(name); }
        public static void LoadScene(string name, LoadSceneMode mode) { Player.LoadScene(name); }
        public static AsyncOperation LoadSceneAsync(string name, LoadSceneMode mode = LoadSceneMode.Single)
        {
            AsyncOperation op = new AsyncOperation { progress = 0.9f };
            Player.LoadSceneAsync(name, op);
            return op;
        }
    }
}
