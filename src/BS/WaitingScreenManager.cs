/*
 * Stacks enabled waiting screens so that only the newest one shows its content. One shared black
 * background stays active while any screen is registered.
 */
namespace BS
{
    using System.Collections.Generic;
    using UnityEngine;

    public class WaitingScreenManager : MonoBehaviour
    {
        [SerializeField]
        private Transform root;

        [SerializeField]
        private GameObject blackBackground;

        /// <summary>
        /// The last element is the visible screen; earlier screens have their content hidden.
        /// </summary>
        private List<WaitingScreen> queue = new List<WaitingScreen>();

        public void AddScreen(WaitingScreen waitingScreen)
        {
            if (queue.Count == 0)
            {
                blackBackground.SetActiveExtend(true);
            }
            else
            {
                // Hides the previous top screen before adding the new one. The new screen turns
                // its own content on in OnEnable.
                queue[queue.Count - 1].SetContentVisible(false);
            }
            
            queue.Add(waitingScreen);

            waitingScreen.transform.SetParent(root);
            // Moved under root and made the last sibling so it draws above older screens.
            waitingScreen.transform.SetAsLastSibling();            
        }

        public void OnScreenFinished(WaitingScreen waitingScreen)
        {
            queue.Remove(waitingScreen);
            if (queue.Count == 0)
            {
                blackBackground.SetActiveExtend(false);
            }
            else
            {
                // Removing any screen, not only the top one, re-shows whichever screen is now
                // last.
                queue[queue.Count - 1].SetContentVisible(true);
            }
        }
    }
}
