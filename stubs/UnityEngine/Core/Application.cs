// Stand-in for the engine's Application: the host sets persistentDataPath; OpenURL only logs.
using System;

namespace UnityEngine
{
    public static class Application
    {
        public delegate void AdvertisingIdentifierCallback(string advertisingId, bool trackingEnabled, string errorMsg);

        public static string persistentDataPath { get; internal set; } = System.IO.Path.GetTempPath();
        public static string version => "1.0";
        public static int targetFrameRate { get; set; } = -1;
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static bool isEditor => false;
        public static bool isPlaying => true;
        public static SystemLanguage systemLanguage => SystemLanguage.English;
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);

        // No advertising identifier on this machine: the callback gets an empty id, tracking off and the reason.
        public static bool RequestAdvertisingIdentifierAsync(AdvertisingIdentifierCallback callback)
        {
            callback("", false, "no advertising identifier on this machine");
            return true;
        }

        public static void Quit() => Host.Quit();
    }
}
