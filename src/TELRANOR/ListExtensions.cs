using System.Collections.Generic;

namespace TELRANOR
{
    public static class ListExtensions
    {
        /// <summary>
        /// Every item has the same chance and the list is left unchanged; weighted picks go
        /// through Weighter.PickOne.
        /// </summary>
        public static T GetRandomItem<T>(this List<T> list)
        {
            return list[UnityEngine.Random.Range(0, list.Count)];
        }
    }
}
