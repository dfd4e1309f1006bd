// Stand-in for the engine's Random: a process-wide System.Random.
using System;

namespace UnityEngine
{
    public static class Random
    {
        static readonly System.Random rng = new System.Random();

        // A float from 0 to 1.
        public static float value => (float)rng.NextDouble();

        // A float between min and max (either order).
        public static float Range(float min, float max) => min + (max - min) * value;

        // An int from min up to but not including max; min when they are equal; (max, min] when max < min.
        public static int Range(int min, int max)
        {
            if (min == max) return min;
            return min < max ? rng.Next(min, max) : rng.Next(max + 1, min + 1);
        }

        // A point inside the circle of radius 1, spread evenly.
        public static Vector2 insideUnitCircle
        {
            get {
                double angle = rng.NextDouble() * 2 * Math.PI, radius = Math.Sqrt(rng.NextDouble());
                return new Vector2((float)(Math.Cos(angle) * radius), (float)(Math.Sin(angle) * radius));
            }
        }
    }
}
