using System;

namespace FMod
{
    /// <summary>
    /// Close event of AdMob rewarded ads. No AdMob source is in this build, so nothing raises it.
    /// </summary>
    public static class AdmobReward
    {
        public static event Action OnAdmobRewardedAdsClosed;
    }
}
