// Stand-in for the engine's Screen: a fixed portrait phone screen of 1080 x 1920 pixels.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width => 1080;
        public static int height => 1920;

        // SleepTimeout.NeverSleep or a number of seconds; only kept.
        public static int sleepTimeout { get; set; } = -2; // the system's setting
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }
}
