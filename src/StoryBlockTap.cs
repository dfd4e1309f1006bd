/*
 * Enables or disables the shared brick thrower component. Both calls do nothing when no Entry
 * instance exists.
 */
using UnityEngine;

public class StoryBlockTap : MonoBehaviour
{
    public void EnableTap()
    {
        if (Entry.Instance != null)
        {
            Entry.Instance.brickThrower.enabled = true;
        }
    }

    public void DisableTap()
    {
        if (Entry.Instance != null)
        {
            Entry.Instance.brickThrower.enabled = false;
        }
    }
}
