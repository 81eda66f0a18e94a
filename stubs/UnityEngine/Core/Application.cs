// Stand-in for the Unity engine: Application and SceneManager (scenes by name, built by the host).
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static string loadedLevelName { get; internal set; }

        /// <summary>
        /// Always true here, even in the editor outside play mode, unlike Unity.
        /// </summary>
        public static bool isPlaying
        {
            get { return true; }
        }

        public static RuntimePlatform platform
        {
            get { return Host.platform; }
        }

        public static string productName
        {
            get { return Host.productName; }
        }

        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(Host.dataPath);
                return Host.dataPath;
            }
        }

        public static string streamingAssetsPath
        {
            get { return Path.Combine(System.AppContext.BaseDirectory, "StreamingAssets"); }
        }

        public static void LoadLevel(string name)
        {
            Runtime.RequestScene(name);
        }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            AsyncOperation op = new AsyncOperation { sceneName = name };
            Runtime.loads.Add(op);
            return op;
        }

        public static void OpenURL(string url)
        {
            Host.openedUrls.Add(url);
        }

        /// <summary>
        /// Sends OnApplicationQuit at once and saves PlayerPrefs even in the editor, where Unity
        /// ignores Quit.
        /// </summary>
        public static void Quit()
        {
            foreach (Object o in Object.FindObjectsOfType(typeof(MonoBehaviour)))
                Runtime.CallMessage((Component)o, "OnApplicationQuit", null);
            PlayerPrefs.Save();
            Host.quit = true;
        }
    }

    public enum RuntimePlatform
    {
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Application.LoadLevel(sceneName);
        }
    }
}
