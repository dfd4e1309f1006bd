using System.Text;

using UnityEngine;

namespace FENRADEX.Core.Architecture.WritableData
{
    public static class JSONSerializationHelper
    {
        /// <summary>
        /// JsonUtility writes only public and [SerializeField] fields. The text is UTF-8-encoded,
        /// which reads ASCII text written before unchanged.
        /// </summary>
        public static byte[] Serialize<T>(T dataObject)
        {
            string serializedJSON = JsonUtility.ToJson(dataObject);

            return Encoding.UTF8.GetBytes(serializedJSON);
        }

        public static T Deserialize<T>(byte[] bytes)
        {
            return JsonUtility.FromJson<T>(Encoding.UTF8.GetString(bytes));
        }
    }
}
