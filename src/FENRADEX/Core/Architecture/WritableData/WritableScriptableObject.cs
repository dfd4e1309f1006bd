using UnityEngine;

namespace FENRADEX.Core.Architecture.WritableData
{
    /// <summary>
    /// Asset holding data of type T that is kept between launches under Key. The data is loaded on
    /// the first read of Data; with nothing saved yet it starts as a copy of DefaultData.
    /// </summary>
    public class WritableScriptableObject<T> : ScriptableObject where T : new()
    {
        [SerializeField]
        private string key;

        [SerializeField]
        private T defaultData = new T();

        private T data;

        private bool loaded;

        public string Key
        {
            get { return this.key; }
        }

        public T DefaultData
        {
            get { return this.defaultData; }
        }

        public T Data
        {
            get
            {
                if (!this.loaded)
                {
                    this.LoadData();
                }

                return this.data;
            }
        }

        public virtual void SaveData()
        {
            WritableDataManagerProvider.GetManager().SaveData(this.Key, this.Data);
        }

        /// <summary>
        /// Called once, right after the data is loaded or copied from the defaults, before Data
        /// returns it.
        /// </summary>
        protected virtual void OnDataLoaded(T data)
        {
        }

        private void LoadData()
        {
            IWritableDataManager manager = WritableDataManagerProvider.GetManager();

            if (manager.ContainsKey(this.Key))
            {
                this.data = manager.LoadData<T>(this.Key);
            }
            else
            {
                // A copy, so changes to the data never reach the defaults.
                this.data = JSONSerializationHelper.Deserialize<T>(JSONSerializationHelper.Serialize(this.defaultData));
            }

            this.loaded = true;
            this.OnDataLoaded(this.data);
        }
    }
}
