/*
 * Hands out the indexes 0 to numberOfElements-1 in random order with no repeats. When all of them
 * have been given, it refills the pool and starts a new random round.
 */
using System.Collections.Generic;

using UnityEngine;
namespace FENRADEX.Core.Architecture
{
    public class PermutationList
    {
        #region Attributes
        private int numberOfElements;

        private List<int> indexes;

        #endregion

        #region Methods

        public PermutationList (int numberOfElements)
        {
            this.numberOfElements = numberOfElements;
            Reset();
        }

        public void Reset()
        {
            indexes = new List<int>();

            for (int index = 0; index < numberOfElements; index++)
            {
                indexes.Add(index);
            }
        }

        /// <summary>
        /// With 3 elements, three calls might return 2, 0, 1; the fourth finds the pool empty,
        /// refills it and draws again. With 0 elements the refilled pool stays empty,
        /// Random.Range(0, 0) returns 0 and indexes[0] throws.
        /// </summary>
        public int GetNextIndex()
        {
            if (indexes.Count == 0)
            {
				Reset ();
            }

            // The int overload of Random.Range excludes its upper bound, so every position in the
            // pool can be picked.
            int randomPosition = Random.Range(0, indexes.Count);

            int chosenIndex = indexes[randomPosition];

            indexes.RemoveAt(randomPosition);

            return chosenIndex;
        }

        #endregion
    }
}
