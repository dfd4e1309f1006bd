/*
 * Waiting screen that registers with the manager on the Entry singleton when it is enabled and
 * deregisters when it is disabled. The manager then decides which screen's content is visible.
 */
namespace BS
{
    using UnityEngine;

    public class WaitingScreen : MonoBehaviour
    {
        [SerializeField]
        private GameObject content;

        public void OnEnable()
        {
            Entry.Instance.waitingScreenManager.AddScreen(this);
            SetContentVisible(true);
        }

        public void OnDisable()
        {
            Entry.Instance.waitingScreenManager.OnScreenFinished(this);
        }

        public void SetContentVisible(bool isVisible)
        {
            content.SetActiveExtend(isVisible);
        }
    }
}
