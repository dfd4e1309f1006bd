/*
 * Component that only stores a serialized list of WeightedMString entries named admobs.
 */
using System.Collections.Generic;
using UnityEngine;

namespace FMod
{
    public class RandomInterstitialAds : MonoBehaviour
    {
        [SerializeField]
        private List<WeightedMString> admobs = new List<WeightedMString>();
    }
}
