using System;
using UnityEngine;

namespace FMod
{
    /// <summary>
    /// A range that gives a new random value, min to max inclusive, each time it is read as a
    /// float.
    /// </summary>
    [Serializable]
    public class RandomFloat
    {
        [SerializeField]
        private float min;
        [SerializeField]
        private float max;

        public RandomFloat(float min, float max)
        {
            this.min = min;
            this.max = max;
        }

        public static implicit operator float(RandomFloat r)
        {
            return UnityEngine.Random.Range(r.min, r.max);
        }
    }
}
