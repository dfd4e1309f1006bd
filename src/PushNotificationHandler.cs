/*
 * Routes push-notification data to a handler registered under a string key, reporting whether any
 * handler took it.
 */
using System.Collections.Generic;

public static class PushNotificationHandler
{
    public delegate void PushHandler(object value);

    private static Dictionary<string, PushHandler> pushHandlers = new Dictionary<string, PushHandler>();

    public static bool HandleAdditionalData(string key, object value)
    {
        PushHandler handler = null;

        // The result is true only when a handler exists for the key. A null key makes TryGetValue
        // throw.
        if (pushHandlers.TryGetValue(key, out handler))
        {
            handler.Invoke(value);
            return true;
        }

        return false;
    }

    public static void PushAddGems(object value)
    {
    }
}
