/*
 * Switches between two target frame rates from a persisted player flag, firing a matching event so
 * the UI can show the state. Awake applies the stored flag, and Switch inverts it and applies it
 * again.
 */
using UnityEngine;
using UnityEngine.Events;

public class BatterySaverController : MonoBehaviour
{
  [SerializeField]
  private int normalFps = 60;
  [SerializeField]
  private int savedFps = 30;
  [SerializeField, Space]
  private UnityEvent setOnDelegate = new UnityEvent();
  [SerializeField]
  private UnityEvent setOffDelegate = new UnityEvent();

  private PlayerData playerData;

  public void Awake()
  {
    playerData = Entry.Instance.playerDataObject.Data;

    SetState();
  }

  public void Switch()
  {
    playerData.IsBatterySaverOn = !playerData.IsBatterySaverOn;

    SetState();
  }

  private void SetState()
  {
    // Exactly one of the two events fires per call, after the frame rate is set.
    if (playerData.IsBatterySaverOn)
    {
      Application.targetFrameRate = savedFps;

      setOnDelegate.Invoke();
      return;
    }
    Application.targetFrameRate = normalFps;

    setOffDelegate.Invoke();
  }
}
