// Stand-in for the Unity engine: scene loads, run at the end of the frame, and Application.
using System;
using UnityEngine.SceneManagement;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public enum LoadSceneMode { Single }

    public static class SceneManager
    {
        static string active = "";

        /// <summary>The host builds the named scene's objects here.</summary>
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => new Scene { name = active };

        /// <summary>At the end of the frame every object not kept is destroyed and the scene is built.</summary>
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;

        internal static void Loaded(string name)
        {
            active = name;
            sceneLoaded?.Invoke(GetActiveScene(), LoadSceneMode.Single);
        }

        internal static void Reset()
        {
            active = "";
            sceneLoaded = null;
        }
    }
}

namespace UnityEngine
{
    public static class Application
    {
        public static Action quitting;
        public static void Quit() => quitting?.Invoke();
        public static void LoadLevel(string name) => SceneManager.LoadScene(name);
    }
}
