// Stand-in for the Tapjoy SDK's internal bridge to Unity (ApiBindingAndroid, UnityDependency,
// UnityCompat.SceneCompat): installing it starts the SDK, which connects; it keeps the scene queries
// the game hands it and hears the scene events.
using System;

namespace TapjoyUnity.Internal
{
    public static class ApiBindingAndroid
    {
        public static bool Installed { get; private set; }

        public static void Install()
        {
            Installed = true;
            Tapjoy.IsConnected = true;
        }
    }

    public static class UnityDependency
    {
        public static Func<int> sceneCount;
        public static Func<UnityCompat.SceneCompat> GetActiveScene;
        public static Func<int, UnityCompat.SceneCompat> GetSceneAt;
        public static Func<object, string> ToJson;

        /// <summary>The scene the SDK last heard was loaded.</summary>
        public static UnityCompat.SceneCompat LoadedScene { get; private set; }

        public static void OnActiveSceneChanged(UnityCompat.SceneCompat oldScene, UnityCompat.SceneCompat newScene)
        {
        }

        public static void OnSceneLoaded(UnityCompat.SceneCompat scene, int mode)
        {
            LoadedScene = scene;
        }

        public static void OnSceneUnloaded(UnityCompat.SceneCompat scene)
        {
        }
    }
}

namespace TapjoyUnity.Internal.UnityCompat
{
    public class SceneCompat
    {
        public readonly object scene;
        public readonly bool isValid;
        public readonly int buildIndex;
        public readonly string name;
        public readonly string path;

        public SceneCompat(object scene, bool isValid, int buildIndex, string name, string path)
        {
            this.scene = scene;
            this.isValid = isValid;
            this.buildIndex = buildIndex;
            this.name = name;
            this.path = path;
        }
    }
}
