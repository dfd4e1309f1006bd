/*
 * Shows counts of exceptions, errors, asserts, warnings and plain logs from the Reporter,
 * refreshing on each new log while enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class LogTypesCountDisplayer : MonoBehaviour {

    [SerializeField]
    private Text text;

    public void OnEnable () {
        // Refreshes as soon as it is enabled, so logs added while it was disabled are counted.
        this.UpdateCount ();
        Reporter.OnLogAdded += this.Reporter_OnLogAdded;
    }

    public void OnDisable () {
        // Unsubscribing on disable keeps a hidden display from updating on every log.
        Reporter.OnLogAdded -= this.Reporter_OnLogAdded;
    }

    private void Reporter_OnLogAdded () {
        this.UpdateCount ();
    }

    private void UpdateCount () {
        string format = "{0} - {1} - {2} - {3} - {4}";
        this.text.text = string.Format (
            format,
            Reporter.GetLogTypeCount (LogType.Exception, 99),
            Reporter.GetLogTypeCount (LogType.Error, 99),
            Reporter.GetLogTypeCount (LogType.Assert, 99),
            Reporter.GetLogTypeCount (LogType.Warning, 99),
            Reporter.GetLogTypeCount (LogType.Log, 99)
        );
    }
}
