using UnityEngine;

public class AddStungTime : MonoBehaviour
{
    /// <summary>
    /// Assumes that a current stickman exists.
    /// </summary>
    public void AddTime(float duration)
    {
        Entry.Instance.stickmanMan.CurrentStickman.AddStungTime(duration);
    }
}
