/*
 * Fires the inspector-set onNotch event once at Start if the PlayField reports a screen notch.
 */
using SL;
using UnityEngine;
using UnityEngine.Events;

public class OnNotchEvent : MonoBehaviour {

    [SerializeField]
    private UnityEvent onNotch = new UnityEvent();

    public void Start() {
        if(Entry.Instance.playField.HasNotch) {

            onNotch.Invoke();
        } 
    }


}
