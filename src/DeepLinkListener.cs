/// <summary>
/// Holds the deep link the app was launched with; empty when it was started normally.
/// </summary>
public static class DeepLinkListener {
    public static string LaunchingDeeplink { get; set; } = string.Empty;
}
