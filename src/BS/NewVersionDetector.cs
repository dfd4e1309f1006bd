/*
 * Checks a per-platform JSON list of versions for builds newer than the running one and raises a
 * static event with them. Versions are integers made by removing the dots from a version string.
 * Awake parses the current version and logs a completed update the player had accepted. If parsing
 * succeeded, Start checks at once and then every interval seconds of real time until UpdateLater
 * is called. Each check downloads the list, takes the first entry's id as the latest version and
 * dispatches the entries between current and latest, while IsChecking prevents overlapping checks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using SimpleJSON;

namespace BS
{
	public class NewVersionDetector : MonoBehaviour
	{
		const string AndroidStoreLookupUrl = "";
		const string IOSStoreLookupUrl = "https://itunes.apple.com/lookup?bundleId=com.example.BeatStickman";
		const string AndroidDataUrl = "http://beatstickman.example/sys/androidvers.json";
		const string IOSDataUrl = "http://beatstickman.example/sys/iosvers.json";
		const string LastAcceptedVersionKey = "LastAcceptedVersion";

		[SerializeField]
		float interval = 600;

		public delegate void NewVersionAvailableHandler(List<VersionData> newVersionsData);

		public static event NewVersionAvailableHandler OnNewVersionAvailable;

		/// <summary>
		/// Only the iPhone player gets the iOS list; every other platform, the editor included,
		/// gets the Android one.
		/// </summary>
		public static string DataUrl
        {
            get
			{
                return Application.platform == RuntimePlatform.IPhonePlayer ? IOSDataUrl : AndroidDataUrl;
            }
        }
		
		public static int CurrentVersion
        {
            get;

			private set;
        }

		public static int LatestVersionAvailable
        {
            get;

            private set;
        }
		
		/// <summary>
		/// Set by UpdateLater and never cleared here; the loop exits at its next wake-up once it is
		/// true.
		/// </summary>
		static bool notUpdateThisSessionFlag;

		public static bool IsChecking { get; private set; }

		public static void UpdateLater()
		{
			notUpdateThisSessionFlag = true;
		}

		public static void LogAcceptNewVersion()
		{
			MyAnalytics.LogAcceptNewVersion(CurrentVersion, LatestVersionAvailable);
			// Saved so that a later launch running this version or newer can log the completed
			// update.
			PlayerPrefs.SetInt(LastAcceptedVersionKey, LatestVersionAvailable);
			PlayerPrefs.Save();
		}

		public void Awake()
		{
            CurrentVersion = this.GetCurrentVersionId();
            // Latest starts equal to current, so no event can fire until a check finds a newer id.
            LatestVersionAvailable = CurrentVersion;

			if (CurrentVersion > 0)
			{
				this.CheckUpdatedTheAcceptedVersion();
			}
		}

		public void Start()
		{
			if (CurrentVersion > 0)
			{
				StartCoroutine(this.CheckingLoop());
			}
			else
			{
				Debug.LogWarningFormat("Parsed version wrongly, original version: {0}", Application.version);
			}
		}

		IEnumerator CheckingLoop()
		{
			this.CheckForNewVersion();

			while (true)
			{
				yield return new WaitForSecondsRealtime(this.interval);

				if (notUpdateThisSessionFlag)
				{
					yield break;
				}

				while (IsChecking)
				{
					yield return null;
				}

				this.CheckForNewVersion();
			}
		}

        void CheckForNewVersion()
		{
			if (IsChecking)
			{
				return;
			}

			IsChecking = true;

			StartCoroutine(this.LoadAllData());
		}

		IEnumerator LoadAllData()
		{
			using (UnityWebRequest webRequest = UnityWebRequest.Get(DataUrl))
			{
				yield return webRequest.SendWebRequest();

				// A failed download only resets the guard; no event fires, and the loop retries
				// after the next interval.
				if (webRequest.isHttpError || webRequest.isNetworkError)
				{
					IsChecking = false;
					yield break;
				}

				this.CheckForNewVersion(webRequest.downloadHandler.text, true);
			}
		}

		IEnumerator LoadVersionAvailableIOS()
		{
			using (UnityWebRequest webRequest = UnityWebRequest.Get(NewVersionDetector.IOSStoreLookupUrl))
			{
				yield return webRequest.SendWebRequest();

				if (webRequest.isHttpError || webRequest.isNetworkError)
				{
					IsChecking = false;
					yield break;
				}

				try
				{
					var json = JSON.Parse(webRequest.downloadHandler.text);
					string versionStr = json["results"].AsArray[0]["version"].Value;
					NewVersionDetector.LatestVersionAvailable = this.GetVersion(versionStr);
				} 
                catch (Exception)
				{
					Debug.LogError("Failed to parse iOS version from json");
				}
			}
		}

        /// <summary>
        /// Bad JSON, or a missing or empty list, ends the check; the dispatch then fires with an
        /// empty list only if an earlier check already found a newer version.
        /// </summary>
        void CheckForNewVersion(string data, bool forceRecheck)
		{
            try
            {
                AllVersionsData allData = JsonUtility.FromJson<AllVersionsData>(data);
                if (allData != null && allData.versions != null && allData.versions.Count > 0)
                {
                    this.CheckForNewVersionNotes(allData.versions, forceRecheck);
                }
                else
                {
                    IsChecking = false;
                    this.TryDispatchNewVersionEvent();
                }
            }
            catch (Exception)
            {
                IsChecking = false;
                this.TryDispatchNewVersionEvent();
            }
        }

        void CheckForNewVersionNotes(List<VersionData> allVersions, bool forceRecheck)
        {
            List<VersionData> newVersionsData = new List<VersionData>();

			if (forceRecheck) {
				// The first entry is taken as the newest, and a list whose first id is not above
				// the running build ends the check silently.
				LatestVersionAvailable = allVersions[0].versionId;
				if (LatestVersionAvailable <= CurrentVersion) {
					IsChecking = false;
					return;
				}
			}

            for (int i = 0; i < allVersions.Count; i++)
            {
                int versionId = allVersions[i].versionId;

                // For current 120 and latest 123, ids 121, 122 and 123 are kept; 120 and below,
                // and anything above 123, are skipped.
                if (versionId > CurrentVersion && versionId <= LatestVersionAvailable)
                {
                    newVersionsData.Add(allVersions[i]);
                }
            }

            this.TryDispatchNewVersionEvent(newVersionsData);
			MyAnalytics.LogFoundNewVersion(CurrentVersion, LatestVersionAvailable);
			IsChecking = false;
        }

		void TryDispatchNewVersionEvent(List<VersionData> versionsData = null)
		{
			if (LatestVersionAvailable <= CurrentVersion) {
				return;
			}
			
			if (versionsData == null)
			{
				OnNewVersionAvailable?.Invoke(new List<VersionData>());
			}
			else
			{
				OnNewVersionAvailable?.Invoke(versionsData);
			}
		}

        int GetCurrentVersionId()
        {
            return GetVersion(Application.version);
        }

		int GetVersion(string versionStr)
		{
			// Dots are removed, not used as separators: "1.2.3" becomes 123 and "1.10" becomes
			// 110, while a suffix such as "1.0b" makes the parse fail and gives -1.
			versionStr = versionStr.Replace(".", "");
            int versionId = -1;

            if (int.TryParse(versionStr, out versionId) == false)
            {
                //Cannot parse the version
				versionId = -1;
            }

            return versionId;
		}

		void CheckUpdatedTheAcceptedVersion()
		{
			int lastAcceptedVersion = PlayerPrefs.GetInt(LastAcceptedVersionKey, -1);

			if (lastAcceptedVersion < 0)
			{
				return;
			}

			// Deleting the key logs the update once; a build still below the accepted version
			// keeps the key for a later launch.
			if (CurrentVersion >= lastAcceptedVersion) {
				MyAnalytics.LogUpdatedNewVersion(CurrentVersion);
				PlayerPrefs.DeleteKey(LastAcceptedVersionKey);
			}
		}
	}
}
