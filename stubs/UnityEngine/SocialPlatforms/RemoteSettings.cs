// Stand-in for the engine's RemoteSettings: there is no remote service, so every value is the default its caller passes.
namespace UnityEngine
{
    public static class RemoteSettings
    {
        public delegate void UpdatedEventHandler();
        public static event UpdatedEventHandler Updated;

        public static int GetInt(string key, int defaultValue) => defaultValue;
        public static float GetFloat(string key, float defaultValue) => defaultValue;
        public static bool GetBool(string key, bool defaultValue) => defaultValue;
    }
}
