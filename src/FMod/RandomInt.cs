using System;
using UnityEngine;

namespace FMod
{
    /// <summary>
    /// A range that gives a new random value, min to max inclusive, each time it is read as an
    /// int.
    /// </summary>
    [Serializable]
    public class RandomInt
    {
        [SerializeField]
        private int min;
        [SerializeField]
        private int max;

        public RandomInt(int min, int max)
        {
            this.min = min;
            this.max = max;
        }

        public static implicit operator int(RandomInt r)
        {
            // Random.Range excludes the int upper bound, so max + 1 makes max reachable.
            return UnityEngine.Random.Range(r.min, r.max + 1);
        }
    }
}
