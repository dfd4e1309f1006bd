/*
 * Asset whose Export context-menu command writes the Android and iOS version-note lists to two
 * JSON files. Each list is copied and reversed before export, so the files hold the entries in the
 * opposite order to the inspector.
 */
using System.Collections.Generic;
using System.IO;

using UnityEngine;

namespace BS
{
    [CreateAssetMenu(fileName = "VersionNotesEditor", menuName = "Idle Balls/Dev/VersionNotesEditor")]
    public class VersionNotesEditor : ScriptableObject
    {
        [Space]
        [SerializeField] private List<VersionData> versionsDataAndroid;
        [SerializeField] private List<VersionData> versionsDataIOS;
        [SerializeField] private string androidOutputFile = "";
        [SerializeField] private string iosOutputFile = "";

        [ContextMenu("Export")]
        private void Export()
        {
            // The copies are reversed instead of the serialized lists, so the asset keeps its own
            // order; a list ordered v1, v2, v3 is written as v3, v2, v1.
            List<VersionData> versionsDataAndroidReverse = new List<VersionData>(versionsDataAndroid);
            List<VersionData> versionsDataIOSReverse = new List<VersionData>(versionsDataIOS);
            versionsDataAndroidReverse.Reverse();
            versionsDataIOSReverse.Reverse();

            Export(versionsDataAndroidReverse, androidOutputFile);
            Export(versionsDataIOSReverse, iosOutputFile);
        }

        /// <summary>
        /// Wraps the list in AllVersionsData because JsonUtility cannot serialize a bare list as
        /// the top-level value. File.WriteAllText creates or overwrites the file at filePath.
        /// </summary>
        private void Export(List<VersionData> versionsData, string filePath)
        {
            AllVersionsData allVersionsData = new AllVersionsData()
            {
                versions = versionsData
            };
            string json = JsonUtility.ToJson(allVersionsData);

            File.WriteAllText(filePath, json);
            Debug.LogFormat("Exported {0}", filePath);
        }
    }
}
