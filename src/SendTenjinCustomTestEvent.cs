/*
 * Sends an event named "Test" through the shared Tenjin instance when invoked.
 */
using UnityEngine;

public class SendTenjinCustomTestEvent : MonoBehaviour {
    public void SendTestEvent () {
        InitTenjin.TenjinInstance.SendEvent ("Test");
    }
}
