/*
 * Keeps one active popup and a list of waiting popups, where the last element is shown next.
 * TryShowPopup either activates a popup at once, pushing the current one back into the list, or
 * files it by its PopupQueueOption. Popup.Close calls OnPopupClosed, which either takes the next
 * entry or drops a queued one. AlwaysOnTop entries sit at the end of the list so they are taken
 * first, ShowLast entries go to the front, and TryShowPopup never displaces an AlwaysOnTop active
 * popup.
 */
namespace BS
{
    using System.Collections.Generic;
    using UnityEngine;

    public class PopupManager : MonoBehaviour
    {
        [SerializeField]
        private Transform popupRoot;

        [SerializeField]
        private BlackBackground blackBackground;

        /// <summary>
        /// Index Count-1 holds the next popup to activate. AddToQueue removes any existing entry
        /// before inserting, so requeuing moves a popup instead of adding it twice.
        /// </summary>
        private List<Popup> popupQueue = new List<Popup>();

        private Popup activePopup;
        /// <summary>
        /// The setter raises OnActivePopupChanged only when the reference actually changes.
        /// </summary>
        public Popup ActivePopup { get => activePopup;
            private set
            {
                if (activePopup != value)
                {
                    activePopup = value;
                    OnActivePopupChanged?.Invoke();
                }
            }
        }

        public BlackBackground BlackBackground { get => blackBackground; }
        public Transform PopupRoot { get => popupRoot; }

        public event System.Action OnActivePopupChanged;

        public bool TryShowPopup(Popup popup)
        {
            if (popup == null)
            {
                throw new System.ArgumentNullException();
            }

            // The popup is already active, so this reports it as shown without touching the queue
            // or calling any popup hooks.
            if (popup == ActivePopup)
            {
                return true;
            }

            if (ShouldShowNewPopupNow(popup))
            {
                SetActivePopup(popup);
                return true;
            }
            else
            {
                // Queued popups stay untouched until NextPopup reaches them. Returning false tells
                // the caller the popup was not shown now.
                AddToQueue(popup);
                return false;
            }
        }

        public void OnPopupClosed(Popup popup)
        {
            // Only closing the active popup advances the queue. Closing a queued popup just
            // removes it, and Remove does nothing if the popup is not in the list.
            if (popup == ActivePopup)
            {
                NextPopup();
            }
            else
            {
                popupQueue.Remove(popup);
            }
        }

        private void AddToQueue(Popup popup)
        {
            AddToQueue(popup, popup.QueueOption);
        }

        private void AddToQueue(Popup popup, PopupQueueOption popupQueueOption)
        {
            // Remove if it already exists.
            popupQueue.Remove(popup);

            switch (popupQueueOption)
            {
                // These three options go to the end of the list, but below every AlwaysOnTop
                // entry. Example: [A ShowLast, B AlwaysOnTop, C AlwaysOnTop] plus D ShowFirst
                // gives [A, D, B, C], which is taken in the order C, B, D, A. A new AlwaysOnTop
                // popup also lands below the older AlwaysOnTop ones.
                case PopupQueueOption.ActiveImmediately:
                case PopupQueueOption.ShowFirst:
                case PopupQueueOption.AlwaysOnTop:
                    // Add it to the bottom of queue
                    // If there are anything in always on top, add it before that
                    bool added = false;
                    for (int i = 0; i < popupQueue.Count; i++)
                    {
                        if (popupQueue[i].QueueOption == PopupQueueOption.AlwaysOnTop)
                        {
                            popupQueue.Insert(i, popup);
                            added = true;
                            break;
                        }
                    }

                    if (!added)
                    {
                        popupQueue.Add(popup);
                    }
                    break;
                    
                case PopupQueueOption.ShowLast:
                    // Index 0 is taken last, so this popup waits behind everything in the list. A
                    // later ShowLast popup goes behind it.
                    popupQueue.Insert(0, popup);
                    break;
                default:
                    // Any other option throws, after the popup has already been removed from the
                    // list.
                    throw new System.NotImplementedException();
            }

        }

        private bool NextPopup()
        {
            if (popupQueue.Count == 0)
            {
                ActivePopup = null;
                return false;
            }
            else
            {
                // Takes the end of the list and removes it before activating, so the popup is not
                // in the list while it is active.
                var nextPopup = popupQueue[popupQueue.Count - 1];
                popupQueue.RemoveAt(popupQueue.Count - 1);
                SetActivePopup(nextPopup);
                return true;
            }
        }

        private void SetActivePopup(Popup popup)
        {
            // This must run before ActivePopup is reassigned, because it reads the outgoing popup.
            TryPutActivePopupBackToQueue();

            ActivePopup = popup;
            // A popup that was displaced earlier is still IsShowing, so it gets
            // OnBecomeActiveAgain instead of a fresh ShowPopup.
            if (!popup.IsShowing)
            {
                ShowPopupFirstTime(popup);
            }
            else
            {
                ShowPopupAgain(popup);
            }
        }

        private void ShowPopupFirstTime(Popup popup)
        {
            popup.OnBecomeActivePopup();
        }

        private void ShowPopupAgain(Popup popup)
        {
            popup.OnBecomeActiveAgain();
        }

        private bool TryPutActivePopupBackToQueue()
        {
            if (ActivePopup == null)
            {
                return false;
            }

            // A popup that has already called Close is no longer showing, so it is dropped instead
            // of requeued.
            if (!activePopup.IsShowing)
            {
                return false;
            }

            // Requeued as ShowFirst, so it comes back right after the new popup closes, unless an
            // AlwaysOnTop entry is waiting.
            AddToQueue(ActivePopup, PopupQueueOption.ShowFirst);
            ActivePopup.OnBecomeInactive();

            return true;
        }

        private bool ShouldShowNewPopupNow(Popup popup)
        {
            if (ActivePopup == null)
            {
                return true;
            }

            // An AlwaysOnTop active popup makes every new popup wait in the queue, including other
            // AlwaysOnTop popups.
            if (activePopup.QueueOption == PopupQueueOption.AlwaysOnTop)
            {
                return false;
            }

            // Otherwise only ActiveImmediately and AlwaysOnTop take over at once; ShowFirst and
            // ShowLast wait in the list.
            return popup.QueueOption == PopupQueueOption.ActiveImmediately
                || popup.QueueOption == PopupQueueOption.AlwaysOnTop;
        }
    }
}
