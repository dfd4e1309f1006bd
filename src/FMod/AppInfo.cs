using UnityEngine;

namespace FMod
{
    /// <summary>
    /// The app's store identity, set in the Inspector. The store links are built from the
    /// package name, and are null while it is empty.
    /// </summary>
    public class AppInfo : MonoBehaviour
    {
        private const string StorePageUrlFormat = "https://play.google.com/store/apps/details?id={0}";
        private const string RatingUrlFormat = "market://details?id={0}";

        public static AppInfo Instance { get; private set; }

        public string appHashTag;

        [SerializeField]
        private string packageName;


        public void Awake()
        {
            Instance = this;
        }

        public string GetRatingUrl()
        {
            return string.IsNullOrEmpty(packageName) ? null : string.Format(RatingUrlFormat, packageName);
        }

        public string GetStorePageUrl()
        {
            return string.IsNullOrEmpty(packageName) ? null : string.Format(StorePageUrlFormat, packageName);
        }
    }
}
