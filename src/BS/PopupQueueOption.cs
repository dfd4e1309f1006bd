namespace BS
{
    /// <summary>
    /// How PopupManager queues a popup. Serialized in scenes as its integer value, so members keep
    /// their order.
    /// </summary>
    public enum PopupQueueOption
    {
        ActiveImmediately,
        ShowFirst,
        AlwaysOnTop,
        ShowLast,
    }
}
