/*
 * Builds the update popup's notes from each new-version event, one line per note across all
 * reported versions in list order, and shows the popup with them.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BS
{
	public class NewVersionPopupTriggerer : MonoBehaviour
	{
		const string BackupNotes = "* Performance improvement\r\n* Minor bug fixes";

		[SerializeField]
		NewVersionPopup newVersionPopup;

		public void Awake()
		{
			// Subscribed in Awake and removed in OnDestroy.
			NewVersionDetector.OnNewVersionAvailable += NewVersionDetector_OnNewVersionAvailable;
		}

		public void OnDestroy()
		{
			NewVersionDetector.OnNewVersionAvailable -= NewVersionDetector_OnNewVersionAvailable;
		}

		void NewVersionDetector_OnNewVersionAvailable(List<VersionData> newVersionsData)
		{
			string allNotes = "";
			int notesCount = 0;

			// Versions with notes ["A"] and ["B", "C"] give three lines, "* A", "* B" and "* C",
			// each ending in CRLF; an empty event list gives none.
			for (int k = 0; k < newVersionsData.Count; k++)
			{
				string[] notes = newVersionsData[k].notes;
				foreach (string note in notes)
				{
					allNotes += "* " + note + "\r\n";
					notesCount++;
				}
			}

			// Use the backup notes when no notes were found.
			if (notesCount == 0)
			{
				allNotes = BackupNotes;
			}

			newVersionPopup.Show(allNotes);
		}
	}
}
