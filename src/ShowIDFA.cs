/*
 * Requests the advertising identifier asynchronously and logs the identifier when the callback
 * arrives.
 */
using UnityEngine;

public class ShowIDFA : MonoBehaviour {
    public void Log () {
        Application.RequestAdvertisingIdentifierAsync (
            (advertisingId, trackingEnabled, errorMsg) => {
                Debug.LogFormat ("Android Advertising ID: {0}", advertisingId);
            });
    }
}
