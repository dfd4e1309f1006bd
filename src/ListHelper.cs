using System.Collections.Generic;

public static class ListHelper {
    /// <summary>
    /// Replaces a null list, as left by old saves, with an empty one.
    /// </summary>
    public static void CorrectNullList<T> (ref List<T> list) {
        if (list == null)
            list = new List<T> ();
    }

    /// <summary>
    /// Fills destination with the items of source, so the two lists stay separate and later
    /// changes to one never reach the other.
    /// </summary>
    public static void CopyList<T> (ref List<T> source, ref List<T> destination) {
        CorrectNullList (ref source);
        CorrectNullList (ref destination);

        destination.Clear ();
        destination.AddRange (source);
    }

    /// <summary>
    /// Removes a random item from the list and returns it.
    /// </summary>
    public static T TakeRandomItem<T> (List<T> list) {
        int index = UnityEngine.Random.Range (0, list.Count);
        T item = list[index];
        list.RemoveAt (index);
        return item;
    }
}
