/*
 * Fills the update popup with notes and with NewVersionDetector's current and latest version ids
 * as integers, then activates it. Its buttons either stop update checks for this session or record
 * acceptance and open the store page.
 */
using FMod;
using TELRANOR;
using UnityEngine;
using UnityEngine.UI;

namespace BS
{
	public class NewVersionPopup : MonoBehaviour
	{
		[SerializeField]
		Text notesText;
		[SerializeField]
		FormatedText currentVersionText;
		[SerializeField]
		FormatedText latestVersionText;

		public void Show(string notes)
		{
			this.notesText.text = notes;

			this.currentVersionText.SetText(NewVersionDetector.CurrentVersion.ToString());
			this.latestVersionText.SetText(NewVersionDetector.LatestVersionAvailable.ToString());

            this.gameObject.SetActiveExtend(true);
		}

		public void UpdateLater()
		{
			NewVersionDetector.UpdateLater();
		}

		public void UpdateNow()
		{
			NewVersionDetector.LogAcceptNewVersion();
			Application.OpenURL(AppInfo.Instance.GetStorePageUrl());
		}
	}
}
