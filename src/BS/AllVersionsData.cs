/*
 * Wraps the version list so JsonUtility can parse it as a top-level object.
 */
using System.Collections.Generic;

namespace BS
{
    [System.Serializable]
    public class AllVersionsData
    {
        public List<VersionData> versions;   
    }
}
