namespace FENRADEX.Core.Architecture
{
    /// <summary>
    /// A component that FirstAwakeService wakes once, before the usual Awake order matters.
    /// </summary>
    public interface IFirstWakeComponent
    {
        bool Awoke { get; set; }

        void FirstAwake();
    }
}
