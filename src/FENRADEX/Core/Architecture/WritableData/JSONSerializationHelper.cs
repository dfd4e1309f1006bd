using System.Text;

using UnityEngine;

namespace FENRADEX.Core.Architecture.WritableData
{
    public static class JSONSerializationHelper
    {
        /// <summary>
        /// JsonUtility writes only public and [SerializeField] fields. The text is ASCII-encoded,
        /// so non-ASCII characters become '?'.
        /// </summary>
        public static byte[] Serialize<T>(T dataObject)
        {
            string serializedJSON = JsonUtility.ToJson(dataObject);

            return Encoding.ASCII.GetBytes(serializedJSON);
        }

        public static T Deserialize<T>(byte[] bytes)
        {
            return JsonUtility.FromJson<T>(Encoding.ASCII.GetString(bytes));
        }
    }
}
