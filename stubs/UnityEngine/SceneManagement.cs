// Stand-in for UnityEngine.SceneManagement: LoadScene has the engine rebuild the scene at the end
// of the frame (objects kept with DontDestroyOnLoad stay), and the scene events are raised.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public struct Scene
    {
        public string name;

        public int buildIndex
        {
            // Always 0 in this stub, unlike Unity, which gives the scene's place in the build
            // list, or -1 when it is not listed.
            get { return 0; }
        }

        public string path
        {
            get { return "Assets/" + name + ".unity"; }
        }

        public bool IsValid()
        {
            return !string.IsNullOrEmpty(name);
        }
    }

    public static class SceneManager
    {
        public static event UnityAction<Scene, Scene> activeSceneChanged;
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;

        public static int sceneCount
        {
            get { return 1; }
        }

        public static void LoadScene(string sceneName)
        {
            Engine.RequestLoad(sceneName);
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = Engine.ActiveScene };
        }

        public static Scene GetSceneAt(int index)
        {
            // The index is ignored, unlike Unity, which throws for an index outside the loaded
            // scenes.
            return GetActiveScene();
        }

        internal static void RaiseSceneLoaded(string previous, string name)
        {
            Scene old = new Scene { name = previous };
            Scene loaded = new Scene { name = name };
            if (!string.IsNullOrEmpty(previous))
            {
                sceneUnloaded?.Invoke(old);
            }
            sceneLoaded?.Invoke(loaded, LoadSceneMode.Single);
            activeSceneChanged?.Invoke(old, loaded);
        }
    }
}
