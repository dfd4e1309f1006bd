using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Remembers which action sources were already used, persisted in PlayerPrefs so this holds across
/// sessions.
/// </summary>
public class ConsumableActionsManager
{
    [System.Serializable]
    private class ConsumedSourcesList
    {
        public List<string> consumedSources;
    }

    private const string ConsumedSourcesKey = "ConsumedSources";
    private const int MaxSourcesCount = 50;

    /// <summary>
    /// The list keeps insertion order for eviction and the hash set mirrors it for fast lookups, so
    /// both must always change together.
    /// </summary>
    private static List<string> consumedSources;
    private static HashSet<string> consumedSourcesHashSet;

    static ConsumableActionsManager()
    {
        LoadList();
    }

    /// <summary>
    /// Check if an action source is consumed
    /// </summary>
    public static bool IsSourceConsumed(string sourceId)
    {
        return consumedSourcesHashSet.Contains(sourceId);
    }

    /// <summary>
    /// Check & consume an action source. The action can be performed if the source is not consume. This method should be use to check if an action should be performed.
    /// </summary>
    /// <param name="sourceId">The action source to consume.</param>
    public static bool TryConsumeSourse(string sourceId)
    {
        // A null or empty source cannot be tracked, so its action is always allowed and nothing is
        // stored.
        if (string.IsNullOrEmpty(sourceId))
            return true;

        if (!IsSourceConsumed(sourceId))
        {
            // At most 50 sources are kept, oldest dropped first, so a source evicted this way can
            // be consumed again.
            while (consumedSources.Count >= MaxSourcesCount)
            {
                //Remove oldest source
                consumedSourcesHashSet.Remove(consumedSources[0]);
                consumedSources.RemoveAt(0);
            }

            consumedSources.Add(sourceId);
            consumedSourcesHashSet.Add(sourceId);

            // Saved on every new source so a consumed reward stays consumed after a restart.
            SaveList();

            return true;
        }
        return false;
    }

    private static void SaveList()
    {
        ConsumedSourcesList sourcesList = new ConsumedSourcesList
        {
            consumedSources = consumedSources
        };
        string sourcesListJson = JsonUtility.ToJson(sourcesList);
        PlayerPrefs.SetString(ConsumedSourcesKey, sourcesListJson);
        PlayerPrefs.Save();
    }

    private static void LoadList()
    {
        string sourcesListJson = PlayerPrefs.GetString(ConsumedSourcesKey, null);
        if (sourcesListJson != null)
        {
            ConsumedSourcesList sourcesList = JsonUtility.FromJson<ConsumedSourcesList>(sourcesListJson);
            if (sourcesList != null)
                consumedSources = sourcesList.consumedSources;
        }
        // Covers a missing key or a saved value that did not yield a list.
        if (consumedSources == null)
            consumedSources = new List<string>();

        consumedSourcesHashSet = new HashSet<string>(consumedSources);
    }
}
