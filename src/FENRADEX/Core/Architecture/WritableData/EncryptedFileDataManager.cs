using System.IO;
using UnityEngine;

namespace FENRADEX.Core.Architecture.WritableData
{
    /// <summary>
    /// Stores each key as its own file in Application.persistentDataPath: the data as JSON,
    /// encrypted with a fixed password.
    /// </summary>
    public class EncryptedFileDataManager : IWritableDataManager
    {
        private const string FileExtension = ".dat";

        private const string Password = "FENRADEX.WritableData";

        public bool ContainsKey(string key)
        {
            return File.Exists(this.GetPath(key));
        }

        public T LoadData<T>(string key)
        {
            byte[] encryptedBytes = BinaryFileHelper.LoadFile(this.GetPath(key));

            return JSONSerializationHelper.Deserialize<T>(SimpleEncryption.Decrypt(encryptedBytes, Password));
        }

        public void SaveData<T>(string key, T data)
        {
            byte[] clearBytes = JSONSerializationHelper.Serialize(data);

            BinaryFileHelper.SaveFile(SimpleEncryption.Encrypt(clearBytes, Password), this.GetPath(key));
        }

        public void DeleteData(string key)
        {
            File.Delete(this.GetPath(key));
        }

        /// <summary>
        /// Read on every call, so a changed persistentDataPath takes effect at once.
        /// </summary>
        private string GetPath(string key)
        {
            return Path.Combine(Application.persistentDataPath, key + FileExtension);
        }
    }
}
