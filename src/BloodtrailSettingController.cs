/*
 * Toggles the stored bloodtrail flag and fires the on or off event to match it, resyncing each
 * time the object is enabled.
 */
using UnityEngine;
using UnityEngine.Events;

public class BloodtrailSettingController : MonoBehaviour
{
  [SerializeField]
  private UnityEvent onDelegate;

  [SerializeField]
  private UnityEvent offDelegate;

  public void OnEnable()
  {
    UpdateVisual();
  }

  public void Switch()
  {
    PlayerData data = Entry.Instance.playerDataObject.Data;
    data.EnableBloodtrail = !data.EnableBloodtrail;

    UpdateVisual();
  }

  public void UpdateVisual()
  {
    if (Entry.Instance.playerDataObject.Data.EnableBloodtrail)
    {
      // Null-conditional calls let either event be left unassigned.
      onDelegate?.Invoke();
      return;
    }
    offDelegate?.Invoke();
  }
}
