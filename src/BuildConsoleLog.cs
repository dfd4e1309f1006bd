/*
 * Logs the serialized build mark to the console once, at start.
 */
using UnityEngine;

public class BuildConsoleLog : MonoBehaviour {
    [SerializeField]
    private string buildMark = "";
    public void Start () {
        Debug.LogFormat ("Build mark: {0}", this.buildMark);
    }
}
