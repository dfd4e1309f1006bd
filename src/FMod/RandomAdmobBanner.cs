/*
 * Admob banner subclass that only adds a serialized list of WeightedMString ad unit ids.
 */
using System.Collections.Generic;

namespace FMod
{
    public class RandomAdmobBanner : AdmobBannerBase
    {
        [UnityEngine.SerializeField]
        private List<WeightedMString> adUnitIds = new List<WeightedMString>();
    }
}
