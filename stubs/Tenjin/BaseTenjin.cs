// Stand-in for the Tenjin SDK: events are logged, not sent.
using UnityEngine;

public abstract class BaseTenjin : MonoBehaviour
{
    public abstract void SendEvent(string eventName);
}

public class LoggingTenjin : BaseTenjin
{
    public override void SendEvent(string eventName)
    {
        Debug.Log("Tenjin event: " + eventName);
    }
}
