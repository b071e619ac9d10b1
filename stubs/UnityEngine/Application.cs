// Stand-in for Unity's Application: a desktop player (not the editor); Quit sets Engine.QuitRequested; LoadLevel* build the scenes registered with Engine.RegisterScene.
using System;

namespace UnityEngine
{
    public enum SystemLanguage { Chinese, English, French, German, Italian, Japanese, Korean, Portuguese, Russian, Spanish, Unknown }

    public static class Application
    {
        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static RuntimePlatform platform { get { return OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : RuntimePlatform.LinuxPlayer; } }
        /// <summary>
        /// Always English in this stub, whereas Unity reports the device's language.
        /// </summary>
        public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
        public static int targetFrameRate { get; set; } = -1;
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        public static string loadedLevelName { get; internal set; }

        public static void Quit() { Engine.QuitRequested = true; }
        /// <summary>
        /// Only logs the URL here; Unity opens it in the system's browser.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
        public static void DontDestroyOnLoad(Object target) { Object.DontDestroyOnLoad(target); }

        public static void LoadLevel(string name) { Engine.LoadLevel(name, false, null); }
        public static void LoadLevel(int index) { LoadLevel(Engine.SceneName(index)); }
        public static void LoadLevelAdditive(string name) { Engine.LoadLevel(name, true, null); }
        public static AsyncOperation LoadLevelAsync(string name) { return Async(name, false); }
        public static AsyncOperation LoadLevelAdditiveAsync(string name) { return Async(name, true); }
        static AsyncOperation Async(string name, bool additive)
        {
            AsyncOperation op = new AsyncOperation();
            Engine.LoadLevel(name, additive, op);
            return op;
        }
    }
}
