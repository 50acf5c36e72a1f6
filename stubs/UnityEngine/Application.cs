// Stand-in for Unity's device and clock facts (Application, Time, Debug, Screen): the language
// follows the machine's UI culture and the reachability whether a network is up (a test or the host
// may set either), the platform is the machine's (the same), and the screen has a fixed size.
using System;
using System.Globalization;
using System.Net.NetworkInformation;

namespace UnityEngine
{
    public enum SystemLanguage { English, Korean, Japanese, Chinese, ChineseSimplified, ChineseTraditional }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public enum RuntimePlatform { OSXPlayer, WindowsPlayer, LinuxPlayer, Android }

    public static class Application
    {
        static RuntimePlatform? device;

        /// <summary>The machine this runs on, unless a test or the host sets another (an Android phone).</summary>
        public static RuntimePlatform platform
        {
            get { return device ?? (OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer); }
            set { device = value; }
        }

        /// <summary>Ends the player at the end of the frame: every live script gets OnApplicationQuit, PlayerPrefs are written and every object goes.</summary>
        public static void Quit() { Host.quitting = true; }

        static SystemLanguage? language;
        static NetworkReachability? reachability;

        public static SystemLanguage systemLanguage
        {
            get
            {
                if (language.HasValue) return language.Value;
                switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
                {
                    case "ko": return SystemLanguage.Korean;
                    case "ja": return SystemLanguage.Japanese;
                    case "zh": return SystemLanguage.Chinese;
                    default: return SystemLanguage.English;
                }
            }
            set { language = value; }
        }

        public static NetworkReachability internetReachability
        {
            get
            {
                if (reachability.HasValue) return reachability.Value;
                return NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
            }
            set { reachability = value; }
        }
    }

    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float timeScale = 1f;

        internal static void Advance(float realDelta)
        {
            deltaTime = realDelta * timeScale;
            time += deltaTime;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine(message); }
    }

    /// <summary>A fixed landscape screen of 1280 x 720 pixels.</summary>
    public static class Screen
    {
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }
}
