// Stand-in for the engine's UnityEngine.SceneManagement: loading a scene hands its name to the host.
using UnityEngine;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
        public static bool operator ==(Scene a, Scene b) => a.name == b.name;
        public static bool operator !=(Scene a, Scene b) => a.name != b.name;
        public override bool Equals(object o) => o is Scene s && s == this;
        public override int GetHashCode() => name?.GetHashCode() ?? 0;
    }

    public static class SceneManager
    {
        static Scene active = new Scene { name = "" };

        public static Scene GetActiveScene() => active;
        internal static void SetActive(string name) => active = new Scene { name = name };

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
        /// <summary>
        /// The mode is ignored, so an Additive load also destroys the current scene's objects at
        /// the next Step, while Unity keeps them.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode) => Host.RequestScene(sceneName, null);

        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            var operation = new AsyncOperation();
            Host.RequestScene(sceneName, operation);
            return operation;
        }
    }
}
