using System;

namespace BS
{
    /// <summary>
    /// One released version and its notes, read and written with JsonUtility.
    /// </summary>
    [Serializable]
    public class VersionData
    {
        public int versionId;
        public string[] notes;
    }
}
