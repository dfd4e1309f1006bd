namespace FENRADEX.Core.Architecture.WritableData
{
    /// <summary>
    /// Keeps data objects under string keys between launches.
    /// </summary>
    public interface IWritableDataManager
    {
        bool ContainsKey(string key);

        T LoadData<T>(string key);

        void SaveData<T>(string key, T data);

        void DeleteData(string key);
    }
}
