// HOST SURFACE of the engine stand-in (not part of Unity's API): what the Unity player does for the
// game, exposed so that the start program and the tests can drive the game as Unity would: step
// frames, register scene builders and prefabs, feed input, read the log and what the game asked of the
// platform (opened addresses, quitting).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Host
    {
        public const float FrameTime = 1f / 30f;

        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        internal static readonly List<string> log = new List<string>();
        internal static readonly List<Exception> exceptions = new List<Exception>();
        internal static readonly List<string> openedUrls = new List<string>();
        internal static readonly List<string> layerNames = new List<string>();
        internal static bool echoLog = true;
        internal static bool quit;
        internal static string dataPath = Path.Combine(AppContext.BaseDirectory, "PersistentData");
        internal static string resourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
        internal static string productName = "Game";
        internal static RuntimePlatform platform = RuntimePlatform.Android;

        static Host()
        {
            layerNames.AddRange(new[] { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" });
        }

        /// <summary>What the game logged (Debug.Log, warnings, errors and exceptions), in order.</summary>
        public static IList<string> Log { get { return log; } }

        /// <summary>Exceptions thrown by the game's messages, Invoke calls and coroutines.</summary>
        public static IList<Exception> Exceptions { get { return exceptions; } }

        /// <summary>Addresses the game opened with Application.OpenURL.</summary>
        public static IList<string> OpenedUrls { get { return openedUrls; } }

        /// <summary>The texts the scripts' OnGUI drew in the last frame.</summary>
        public static IList<string> GuiTexts { get { return GUI.drawn; } }

        /// <summary>True once the game called Application.Quit.</summary>
        public static bool QuitRequested { get { return quit; } }

        /// <summary>Whether the log is also written to the console.</summary>
        public static bool EchoLog { get { return echoLog; } set { echoLog = value; } }

        /// <summary>The folder behind Application.persistentDataPath and PlayerPrefs.</summary>
        public static string DataPath { get { return dataPath; } set { dataPath = value; PlayerPrefs.Forget(); } }

        /// <summary>Layer names by index, for LayerMask.NameToLayer.</summary>
        public static IList<string> LayerNames { get { return layerNames; } }

        /// <summary>Starts the player anew as a fresh launch: every object is gone (== null), time is zero,
        /// prefs are read again from the data path (so saved values survive, as after a restart).</summary>
        public static void Restart()
        {
            Runtime.Reset();
            Time.Reset();
            Input.Reset();
            prefabs.Clear();
            assets.Clear();
            log.Clear();
            exceptions.Clear();
            openedUrls.Clear();
            GUI.drawn.Clear();
            quit = false;
            Application.loadedLevelName = null;
            PlayerPrefs.Forget();
        }

        /// <summary>Registers what a scene file would hold: the builder makes the scene's objects when
        /// the scene loads. Their Awake and OnEnable run after the builder returns, as after a load.</summary>
        public static void RegisterScene(string sceneName, Action builder)
        {
            Runtime.sceneBuilders[sceneName] = builder;
        }

        /// <summary>Loads a scene now, as the first scene of the build is loaded at launch.</summary>
        public static void LoadScene(string sceneName)
        {
            Runtime.LoadSceneNow(sceneName);
        }

        /// <summary>Makes objects in the running scene; Awake and OnEnable run once the builder returns,
        /// so the builder can join the components' fields first, as a scene file does.</summary>
        public static void Build(Action builder)
        {
            Runtime.Build(builder);
        }

        /// <summary>Registers a prefab for Resources.Load under a path. The builder's objects are assets:
        /// outside the running scene, sent no messages, copied into the scene by Instantiate.</summary>
        public static GameObject RegisterPrefab(string path, Func<GameObject> builder)
        {
            bool before = Runtime.creatingAsset;
            Runtime.creatingAsset = true;
            try
            {
                GameObject prefab = builder();
                prefab.name = Path.GetFileName(path);
                prefabs[path] = prefab;
                return prefab;
            }
            finally
            {
                Runtime.creatingAsset = before;
            }
        }

        /// <summary>Registers an asset that is no GameObject (a texture, a material) for Resources.Load under
        /// a path, as the project's Resources folders hold them.</summary>
        public static void RegisterAsset(string path, Object asset)
        {
            asset.name = Path.GetFileName(path);
            assets[path] = asset;
        }

        /// <summary>Runs one frame of dt seconds (real time; Time.timeScale scales it for the game).</summary>
        public static void Step(float dt = FrameTime)
        {
            Runtime.Step(dt);
        }

        /// <summary>Runs frames until the given seconds of real time have passed.</summary>
        public static void Run(float seconds, float dt = FrameTime)
        {
            for (float t = 0f; t < seconds - 1e-4f; t += dt)
                Step(dt);
        }

        /// <summary>Runs frames until the condition holds or the real-time limit is reached; returns the condition.</summary>
        public static bool RunUntil(Func<bool> condition, float maxSeconds = 30f, float dt = FrameTime)
        {
            for (float t = 0f; t < maxSeconds && !condition(); t += dt)
                Step(dt);
            return condition();
        }

        /// <summary>A key goes down for the next frame (GetKeyDown).</summary>
        public static void KeyDown(KeyCode key)
        {
            Input.down.Add(key);
        }

        public static void KeyUp(KeyCode key)
        {
            Input.up.Add(key);
        }

        public static void SetAxis(string axisName, float value)
        {
            Input.axes[axisName] = value;
        }

        public static void SetButton(string buttonName, bool pressed)
        {
            if (pressed && Input.buttons.Add(buttonName))
                Input.buttonsDown.Add(buttonName);
            else
                Input.buttons.Remove(buttonName);
        }

        /// <summary>The mouse or touch is at a screen position; a press shows as GetMouseButtonDown next frame.</summary>
        public static void Mouse(Vector3 position, bool press = false)
        {
            Input.mousePosition = position;
            if (press)
                Input.mouseDown.Add(0);
        }

        /// <summary>Sends a message to every script on the object, as the physics engine sends
        /// OnTriggerEnter or OnCollisionEnter.</summary>
        public static void Message(GameObject target, string methodName, object value = null)
        {
            target.SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
        }
    }
}
