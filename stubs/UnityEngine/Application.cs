// Stand-in for the Unity engine: Application (levels, quit, settings), Time, Screen, QualitySettings.
namespace UnityEngine {
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application {
        public static int loadedLevel { get; internal set; } = -1;
        public static int targetFrameRate;
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        /// <summary>Set by the host; PlayerPrefs saves here.</summary>
        public static string persistentDataPath = "./save";

        /// <summary>
        /// Destroys every scene root not kept by DontDestroyOnLoad, builds the level the host
        /// registered, wakes its objects (Start on the next frame), then sends
        /// OnLevelWasLoaded(level) to every live active scene object.
        /// </summary>
        public static void LoadLevel(int index) => World.LoadLevel(l => l.index == index, index);

        public static void LoadLevel(string name) => World.LoadLevel(l => l.name == name, name);

        /// <summary>OnApplicationQuit to every live active scene object, then Host.hasQuit.</summary>
        public static void Quit() {
            World.Broadcast("OnApplicationQuit", null);
            Host.hasQuit = true;
        }
    }

    /// <summary>Kept by the host's frame loop: each frame is 0.02 s.</summary>
    public static class Time {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Screen {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        public static bool fullScreen;

        public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate) {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public static class QualitySettings {
        public static int vSyncCount;
    }
}
