/*
 * Watches the current stickman's body and respawns it through RecenterCurrentStickman when it
 * stays outside the play field. It waits up to waitFramesCount frames for the body to return
 * before recentering, and it logs each recenter to analytics. The coroutine runs for the
 * component's lifetime and checks once per frame.
 */
using System.Collections;
using UnityEngine;

public class StickmanRecenterer : MonoBehaviour
{
    [SerializeField]
    private int waitFramesCount = 3;

    private PlayField playField;
    private StickmanManager stickmanMan;

    public void Start()
    {
        stickmanMan = Entry.Instance.stickmanMan;
        playField = Entry.Instance.playField;

        StartCoroutine(MainLoop());
    }

    private IEnumerator MainLoop()
    {
        while (true)
        {
            if (IsOutOfPlayfield())
            {
                // Gives the stickman a few frames to come back on its own. With 3 frames, a body
                // that is back inside after 2 frames cancels the recenter.
                for (int i = 0; i < waitFramesCount; i++)
                {
                    yield return null;

                    if (!IsOutOfPlayfield())
                    {
                        break;
                    }
                }

                // Checked again because the wait ends either early by break or after all the
                // frames.
                if (IsOutOfPlayfield())
                {
                    Recenter();
                }
            }

            yield return null;
        }
    }

    private bool IsOutOfPlayfield()
    {
        Vector2 stickmanPos = stickmanMan.CurrentStickman.body.transform.position;

        return !playField.IsInPlayField(stickmanPos);
    }

    private void Recenter()
    {
        stickmanMan.RecenterCurrentStickman();
        MyAnalytics.LogRecenterStickman();
    }
}
