/*
 * Reports one analytics event, whose name and value are set in the Inspector, each time LogEvent
 * is called.
 */
using UnityEngine;

namespace FMod
{
    public class AnalyticsLogger : MonoBehaviour
    {
        [SerializeField]
        private float valueToSum = 1f;
        [SerializeField]
        private string eventName;


        public void LogEvent()
        {
            Analytics.LogEvent(eventName, valueToSum);
        }
    }
}
