using UnityEngine;

namespace FMod
{
    /// <summary>
    /// Base of the AdMob banner components. No AdMob SDK is in this build, so it holds nothing.
    /// </summary>
    public abstract class AdmobBannerBase : MonoBehaviour
    {
    }
}
