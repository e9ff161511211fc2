// Stand-in of the Unity engine's SceneManager: scenes are the builders registered with the engine loop;
// a load destroys the old scene's objects and builds the new one at the start of the next frame.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name { get; internal set; }
        public bool isLoaded { get { return buildIndex >= 0; } }
        public bool IsValid() { return buildIndex >= 0; }
    }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        public static int sceneCount { get { return 1; } }
        public static int sceneCountInBuildSettings { get { return EngineLoop.SceneCount; } }
        public static Scene GetActiveScene() { return new Scene { buildIndex = EngineLoop.ActiveSceneIndex, name = EngineLoop.ActiveSceneName }; }
        public static Scene GetSceneAt(int index) { return GetActiveScene(); }

        public static void LoadScene(int sceneBuildIndex) { EngineLoop.pendingScene = sceneBuildIndex; }
        public static void LoadScene(string sceneName) { LoadScene(EngineLoop.SceneIndex(sceneName)); }
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) { LoadScene(sceneBuildIndex); }
        public static void LoadScene(string sceneName, LoadSceneMode mode) { LoadScene(sceneName); }

        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(EngineLoop.SceneIndex(sceneName)); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            var op = new AsyncOperation();
            var runner = new GameObject("SceneLoader").AddComponent<SceneLoadRunner>();
            Object.DontDestroyOnLoad(runner.gameObject);
            runner.StartCoroutine(runner.Load(op, sceneBuildIndex));
            return op;
        }

        // Loads over a few frames, reporting progress up to 0.9 before activation, as the engine does.
        sealed class SceneLoadRunner : MonoBehaviour
        {
            internal System.Collections.IEnumerator Load(AsyncOperation op, int index)
            {
                while (op.progress < 0.9f - 1e-4f || !op.allowSceneActivation)
                {
                    op.progress = Mathf.Min(0.9f, op.progress + 0.15f);
                    yield return null;
                }
                LoadScene(index);
                yield return null;
                op.Complete();
                Destroy(gameObject);
            }
        }
    }
}
