// Stands in for the Unity engine: UnityEngine.SceneManagement (LoadScene, the active scene, sceneLoaded).
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        internal Scene(string name) { this.name = name; }

        public string name { get; }
    }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => new Scene(EngineHost.activeScene);

        // Like the engine, the scene is loaded at the end of the frame, before the next one starts.
        public static void LoadScene(string sceneName) => EngineHost.RequestScene(sceneName);

        // A listener that throws is logged, as the engine does, and the others still run.
        internal static void RaiseLoaded(Scene scene)
        {
            if (sceneLoaded == null) return;
            foreach (UnityAction<Scene, LoadSceneMode> listener in sceneLoaded.GetInvocationList())
            {
                try { listener(scene, LoadSceneMode.Single); }
                catch (System.Exception e) { Debug.LogException(e); }
            }
        }

        internal static void ClearListeners() => sceneLoaded = null;
    }
}
