/*
 * Every public method hands an optional key-value dictionary to the private Log, the only place
 * that writes. The valueToSum overloads all chain down to the three-argument one. That overload
 * seeds the dictionary with valueToSum and then lays the caller's parameters over it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;

namespace FMod
{
    /// <summary>
    /// Game events. No analytics service is connected, so each event is written to the log as
    /// "[Analytics] name {key: value, ...}".
    /// </summary>
    public static class Analytics
    {
        public static void LogEvent(string eventName)
        {
            Log(eventName, null);
        }

        public static void LogEvent(string eventName, float valueToSum)
        {
            LogEvent(eventName, valueToSum, null);
        }

        public static void LogEvent(string eventName, float valueToSum, Dictionary<string, object> parameters)
        {
            var all = new Dictionary<string, object> { { "valueToSum", valueToSum } };
            if (parameters != null)
            {
                foreach (var pair in parameters)
                {
                    // A caller key named valueToSum replaces the seeded value, because the indexer
                    // overwrites an existing key where Add would throw.
                    all[pair.Key] = pair.Value;
                }
            }
            Log(eventName, all);
        }

        public static void LogEvent(string eventName, string parameterName, int parameterValue, float valueToSum)
        {
            LogEvent(eventName, valueToSum, new Dictionary<string, object> { { parameterName, parameterValue } });
        }

        // Standard events, logged under fixed names.

        public static void LogSE_AchievedLevel(int level)
        {
            Log("AchievedLevel", new Dictionary<string, object> { { "level", level } });
        }

        public static void LogSE_Purchase(float amount, string currency, string itemId, Product product)
        {
            Log("Purchase", new Dictionary<string, object> {
                { "amount", amount },
                { "currency", currency },
                { "itemId", itemId }
            });
        }

        public static void LogSE_CompleteAchievement(string achievementId)
        {
            Log("CompleteAchievement", new Dictionary<string, object> { { "achievementId", achievementId } });
        }

        public static void LogSE_CompleteTutorial(bool success)
        {
            Log("CompleteTutorial", new Dictionary<string, object> { { "success", success } });
        }


        private static void Log(string eventName, Dictionary<string, object> parameters)
        {
            // A null dictionary adds nothing after the name, while an empty one still adds " {}".
            // Each value becomes text through string concatenation, so LogEvent("Win", 2f) logs
            // "[Analytics] Win {valueToSum: 2}".
            string text = parameters == null
                ? ""
                : " {" + string.Join(", ", parameters.Select(p => p.Key + ": " + p.Value)) + "}";
            Debug.Log("[Analytics] " + eventName + text);
        }
    }
}
