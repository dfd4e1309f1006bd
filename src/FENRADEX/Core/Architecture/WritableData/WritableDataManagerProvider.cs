namespace FENRADEX.Core.Architecture.WritableData
{
    public static class WritableDataManagerProvider
    {
        private static IWritableDataManager manager;

        /// <summary>
        /// Every caller shares one manager, made on the first call.
        /// </summary>
        public static IWritableDataManager GetManager()
        {
            if (manager == null)
            {
                manager = new EncryptedFileDataManager();
            }

            return manager;
        }
    }
}
