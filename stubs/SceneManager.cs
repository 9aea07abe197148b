// Stand-in for the engine's scene loading (not the engine itself): the example registers scene builders by
// name; progress stops at 0.9 until allowSceneActivation, then the next frame builds the scene. A Single
// load first destroys the scene's roots, except those marked by DontDestroyOnLoad.
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool allowSceneActivation = true;
        public float progress;
        public bool isDone;
        internal string m_Scene;
        internal bool m_Single;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            if (!Engine.HasScene(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' is not registered");
                return null;
            }
            var operation = new AsyncOperation { m_Scene = sceneName, m_Single = mode == LoadSceneMode.Single };
            Engine.s_Loads.Add(operation);
            return operation;
        }
    }
}
