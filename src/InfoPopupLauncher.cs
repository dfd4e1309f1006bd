/*
 * Shows the shared info popup with this component's Inspector title and text, also from the
 * context menu.
 */
using UnityEngine;

public class InfoPopupLauncher : MonoBehaviour
{
    [SerializeField]
    private string title;
    [SerializeField, Multiline]
    private string content;

    [ContextMenu("Launch")]
    public void Launch()
    {
        Entry.Instance.infoPopup.Show(title, content);
    }
}
