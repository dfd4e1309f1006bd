using UnityEngine;

/// <summary>
/// Starts Tenjin tracking once per app run; later copies of this component keep the first
/// instance.
/// </summary>
public class InitTenjin : MonoBehaviour {
    public static BaseTenjin TenjinInstance { get; private set; }

    public void Awake () {
        if (TenjinInstance == null) {
            TenjinInstance = this.gameObject.AddComponent<LoggingTenjin> ();
            DontDestroyOnLoad (this.gameObject);
        }
    }
}
