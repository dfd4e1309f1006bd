using System;
using UnityEngine;

namespace FMod
{
    /// <summary>
    /// A string set in the Inspector, such as a leaderboard or ad unit id.
    /// </summary>
    [Serializable]
    public class MString
    {
        [SerializeField]
        private string value;

        public static implicit operator string(MString s)
        {
            // An unset field reads as null.
            return s == null ? null : s.value;
        }
    }
}
