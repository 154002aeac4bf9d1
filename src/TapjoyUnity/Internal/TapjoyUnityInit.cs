/*
 * Connects Unity's scene system to UnityDependency, doing the setup only once while the static
 * flag stays set. The first Awake installs the Android API binding and forwards active scene
 * changes, scene loads and scene unloads to UnityDependency, with each Scene wrapped as a
 * SceneCompat. It also gives UnityDependency delegates for the scene count, the active scene, a
 * scene by index and JsonUtility serialization.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Events;
using TapjoyUnity;
using TapjoyUnity.Internal.UnityCompat;
using UnitySceneManager = UnityEngine.SceneManagement.SceneManager;

namespace TapjoyUnity.Internal
{
    public sealed class TapjoyUnityInit : MonoBehaviour
    {
        private static bool initialized = false;

        void Awake()
        {
            // The flag is static, so later instances skip setup and the scene events are never
            // subscribed twice.
            if (initialized)
            {
                return;
            }

            initialized = true;

            ApiBindingAndroid.Install();
            UnitySceneManager.activeSceneChanged += delegate(UnityEngine.SceneManagement.Scene oldScene, UnityEngine.SceneManagement.Scene newScene)
            {
                UnityDependency.OnActiveSceneChanged(Wrap(oldScene), Wrap(newScene));
            };
            UnitySceneManager.sceneLoaded += delegate(UnityEngine.SceneManagement.Scene scene, UnityEngine.SceneManagement.LoadSceneMode mode)
            {
                UnityDependency.OnSceneLoaded(Wrap(scene), (int)mode);
            };
            UnitySceneManager.sceneUnloaded += delegate(UnityEngine.SceneManagement.Scene scene)
            {
                UnityDependency.OnSceneUnloaded(Wrap(scene));
            };

            UnityDependency.sceneCount = () =>
            {
                return UnityEngine.SceneManagement.SceneManager.sceneCount;
            };
            UnityDependency.GetActiveScene = () =>
            {
                return Wrap(UnityEngine.SceneManagement.SceneManager.GetActiveScene());
            };
            UnityDependency.GetSceneAt = (int index) =>
            {
                return Wrap(UnityEngine.SceneManagement.SceneManager.GetSceneAt(index));
            };
            UnityDependency.ToJson = UnityEngine.JsonUtility.ToJson;
        }

        /// <summary>
        /// Copies the scene's validity, build index, name and path into a SceneCompat alongside the
        /// scene itself.
        /// </summary>
        static SceneCompat Wrap(UnityEngine.SceneManagement.Scene scene)
        {
            return new SceneCompat(scene, scene.IsValid(), scene.buildIndex, scene.name, scene.path);
        }
    }
}
