/*
 * Keeps a static, in-memory list of content waiting to be shared, with the newest item first.
 * Additions are dropped until GetSocial is unlocked. OnChanged fires on each insert, and on each
 * removal that actually finds the item.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SharableCenter : MonoBehaviour
{
    private static List<SharableContent> sharableContents = new List<SharableContent>();
    public static event Action OnChanged;

    public static int Count => sharableContents.Count;

    public static SharableContent GetSharableContent(int index)
    {
        // An index outside 0 to Count-1 throws, so callers index from 0 up to Count.
        return sharableContents[index];
    }

    public static void TryAddSharableContent(SharableContent sharableContent)
    {
        if (!UnlockGetSocial.Unlocked)
        {
            return;
        }
        
        // Inserting at the front makes index 0, the first list row, the newest item.
        sharableContents.Insert(0, sharableContent);
        OnChanged?.Invoke();
    }
    
    public static void RemoveSharableContent(SharableContent sharableContent)
    {
        if (sharableContents.Remove(sharableContent))
        {
            OnChanged?.Invoke();   
        }
    }
}
