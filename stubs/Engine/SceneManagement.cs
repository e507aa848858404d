// Stand-in for Unity's engine (UnityEngine.SceneManagement, UnityEngine.Application): scene loading through the builders the host registers.
using UnityEngine.SceneManagement;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1,
    }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) =>
            EngineHost.RequestLoad(sceneName, mode == LoadSceneMode.Additive);

        public static AsyncOperation LoadSceneAsync(string sceneName) => EngineHost.RequestAsyncLoad(sceneName);

        public static Scene GetActiveScene() => new Scene { name = EngineHost.activeScene };
    }
}

namespace UnityEngine
{
    public static class Application
    {
        public static string loadedLevelName => SceneManager.GetActiveScene().name;

        public static void LoadLevelAdditive(string name) => SceneManager.LoadScene(name, LoadSceneMode.Additive);

        public static void Quit()
        {
            EngineHost.QuitRequested = true;
            EngineHost.Print("[app] quit");
            EngineHost.SendToAll("OnApplicationQuit");
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Only records and prints the URL here, where Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url)
        {
            EngineHost.OpenedUrls.Add(url);
            EngineHost.Print("[app] open url " + url);
        }
    }
}
