/*
 * Loads a named scene in the serialized mode, either at once or in the background. The background
 * path can hold back activation until a minimum time has passed.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

namespace FENRADEX.Core.HelperComponent
{
    public class SceneLoader : MonoBehaviour
    {
        [SerializeField]
        private LoadSceneMode loadSceneMode = default;

        [Header("Async loading")]
        [SerializeField]
        private bool async = false;

        [SerializeField]
        private float mininumSyncLoadingTime = 0f;

        [SerializeField]
        private string sceneName = "";

        public void Load()
        {
            // The synchronous path switches scenes at the next frame; the async path runs as a
            // coroutine on this component.
            if (async)
                StartCoroutine(LoadSceneAsync());
            else 
                SceneManager.LoadScene(sceneName, loadSceneMode);
        }

        private IEnumerator LoadSceneAsync() {
            AsyncOperation asyncOperation = SceneManager.LoadSceneAsync(sceneName, loadSceneMode);

            // With no minimum time, the scene activates as soon as background loading finishes.
            if (mininumSyncLoadingTime == 0f)
                asyncOperation.allowSceneActivation = true;
            else
            {
                // Holding activation keeps the current scene shown while loading continues in the
                // background.
                asyncOperation.allowSceneActivation = false;

                float timeTracking = 0f;
                // Time counts from when loading starts. For example, a minimum of 2 s at 60 fps
                // waits about 120 frames. If loading takes longer, activation is already allowed
                // by the time it finishes.
                while (timeTracking < mininumSyncLoadingTime)
                {
                    timeTracking += Time.deltaTime;
                    yield return new WaitForEndOfFrame();
                }

                asyncOperation.allowSceneActivation = true;
            }

            // The coroutine ends here and does not wait for the load to complete.
            yield return null;
        }
    }
}
