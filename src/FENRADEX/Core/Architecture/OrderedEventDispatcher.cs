/*
 * Serializable list of UnityEvents that Dispatch invokes one after another in list order, skipping
 * null entries. An exception from any event is rethrown, so the events after it do not run in that
 * dispatch.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace FENRADEX.Core.Architecture
{
    [Serializable]
    public class OrderedEventDispatcher
    {
        [SerializeField]
        private List<UnityEvent> listeners = new List<UnityEvent>();

        private List<UnityEvent> Listeners
        {
            get { return this.listeners; }
            set { this.listeners = value; }
        }


        /// <summary>
        /// Counts list entries, including any null ones.
        /// </summary>
        public int UnityEventsCount { get { return this.listeners.Count; } }

        /// <summary>
        /// Sums only persistent listeners assigned in the inspector; listeners added at runtime
        /// with AddListener are not counted. Unlike Dispatch, this does not skip null entries.
        /// </summary>
        public int FinalListenersCount
        {
            get
            {
                int finalListenersCount = 0;

                for (int stepIndex = 0; stepIndex < this.listeners.Count; stepIndex++)
                {
                    finalListenersCount += this.listeners[stepIndex].GetPersistentEventCount();
                }

                return finalListenersCount;
            }
        }

        public void Dispatch()
        {
            for (int listenerIndex = 0; listenerIndex < this.Listeners.Count; listenerIndex++)
            {
                UnityEvent unityEventAtIndex = this.Listeners[listenerIndex];
                if (unityEventAtIndex == null) continue;
                try
                {
                    unityEventAtIndex.Invoke();
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }
    }
}
