/*
 * At start, shows the notch object only when the play field reports a notch.
 */
using UnityEngine;

public class NotchMockupController : MonoBehaviour {
    [SerializeField]
    private GameObject notch;

    public void Start () {
        this.notch.SetActiveExtend (Entry.Instance.playField.HasNotch);
    }
}
