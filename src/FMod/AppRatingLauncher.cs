/*
 * Opens the rating URL that AppInfo returns and logs a LaunchAppRating event; when the URL is
 * null, neither happens.
 */
using UnityEngine;

namespace FMod
{
    public class AppRatingLauncher : MonoBehaviour
    {
        public void Launch()
        {
            string url = AppInfo.Instance.GetRatingUrl();
            if (url != null)
            {
                Application.OpenURL(url);
                Analytics.LogEvent("LaunchAppRating", 1f);
            }
        }
    }
}
