/*
 * Base component for a popup that the PopupManager on the Entry singleton shows, hides and queues.
 * The manager calls OnBecomeActivePopup for a first showing, OnBecomeActiveAgain when a popup that
 * is still showing regains focus, and OnBecomeInactive when another popup takes over. Subclasses
 * supply ShowPopup and ClosePopup.
 */
namespace BS
{
    using UnityEngine;
    using UnityEngine.Events;

    [DisallowMultipleComponent]
    public abstract class Popup : MonoBehaviour
    {
        [Header("Popup")]
        [SerializeField]
        private GameObject content;

        [Space]
        [SerializeField]
        private PopupQueueOption popupQueueOption;

        [Space]
        [SerializeField]
        private UnityEvent onBecomeActivePopup;
        [SerializeField]
        private UnityEvent onClose;


        private CommonPopupUISetting commonPopupUISetting;

        private bool inited;

        /// <summary>
        /// Set true by OnBecomeActivePopup and false by Close. The manager uses it to choose
        /// between a first showing and a re-showing, and to decide whether to requeue a popup it is
        /// replacing.
        /// </summary>
        public bool IsShowing { get; private set; }
        public PopupQueueOption QueueOption { get => popupQueueOption; }
        public GameObject Content { get => content; }
        /// <summary>
        /// Goes through TryInit so it works even if it is read before Awake has run.
        /// </summary>
        public CommonPopupUISetting CommonPopupUISetting {
            get
            {
                TryInit();
                return commonPopupUISetting;
            }
        }

        public void Awake()
        {
            TryInit();
        }

        public void Close()
        {
            IsShowing = false;

            ClosePopup();

            // IsShowing must already be false here. The manager then activates the next popup,
            // sees that this one is not showing, and does not push it back into the queue.
            Entry.Instance.popupManager.OnPopupClosed(this);

            onClose?.Invoke();
        }

        public void OnBecomeActivePopup()
        {
            IsShowing = true;

            ShowPopup();

            onBecomeActivePopup?.Invoke();
        }

        protected abstract void ClosePopup();

        protected abstract void ShowPopup();

        public virtual void OnBecomeActiveAgain()
        {

        }

        public virtual void OnBecomeInactive()
        {

        }

        private void TryInit()
        {
            if (inited)
            {
                return;
            }

            // Looked up once. The value is null if no CommonPopupUISetting is on the same
            // GameObject, and the lookup is not retried because inited is set either way.
            commonPopupUISetting = GetComponent<CommonPopupUISetting>();

            inited = true;
        }
    }
}
