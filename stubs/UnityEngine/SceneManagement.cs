// Stand-in for Unity's scene manager (UnityEngine.SceneManagement): the host registers each scene's
// builder in Host.Scene; a load takes place at the end of the frame.
using System;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (!Host.scenes.ContainsKey(sceneName)) throw new ArgumentException("no scene named " + sceneName);
            Host.loads.Add((sceneName, mode));
        }

        public static Scene GetActiveScene() => new Scene { name = Host.activeScene };
        internal static void Loaded(string name, LoadSceneMode mode) => sceneLoaded?.Invoke(new Scene { name = name }, mode);
        internal static void Clear() => sceneLoaded = null;
    }
}
