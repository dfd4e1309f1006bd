namespace SL
{
    /// <summary>
    /// Group of sound effects whose volume can be scaled together through SoundFxChannelsManager.
    /// </summary>
    public enum SoundFxChannel
    {
        Default,
    }
}
