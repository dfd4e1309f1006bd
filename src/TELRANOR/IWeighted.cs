namespace TELRANOR
{
    /// <summary>
    /// An item that Weighter picks with a chance proportional to its weight.
    /// </summary>
    public interface IWeighted
    {
        float Weight { get; }
    }
}
