/*
 * Sorts brick throws into tapping states and raises a static event on each change. The state is
 * Normal until a throw, Dim while taps come in, and Engaged once taps have been fast enough for
 * long enough. It returns to Normal when taps slow down or stop. The tap score gains scorePerTap
 * minus the time since the previous tap, so it grows only while the gap between taps stays under
 * about 1 / engagedTapFrequency + 0.05 seconds.
 */
using System;
using UnityEngine;

public class TapEngagementTracker : MonoBehaviour
{
    public static event Action OnStartTapping, OnEngagedTapping, OnFinishedTapping;

    [SerializeField]
    private float engagedTapFrequency = 2;
    [SerializeField]
    private float engagedTapDuration = 2;
    [SerializeField]
    private float normalDuration = 3;

    private State state;
    private float tapScore;
    private float scorePerTap;
    private float engagedTapScore;
    private float lastTapTime;

    private enum State { Normal, Dim, Engaged }
    private const float ScoreDeltaPerTap = 0.05f;

    public void Awake()
    {
        // At 2 taps per second, scorePerTap is 0.5 + 0.05 = 0.55. Taps 0.25 seconds apart
        // therefore add 0.3 each.
        scorePerTap = 1f / engagedTapFrequency + ScoreDeltaPerTap;
        // The target score: 2 taps per second for 2 seconds times 0.05 gives 0.2.
        engagedTapScore = engagedTapFrequency * engagedTapDuration * ScoreDeltaPerTap;

        BrickThrower.OnThrowThisFrame += BrickThrower_OnThrowThisFrame;
    }

    public void OnDestroy()
    {
        BrickThrower.OnThrowThisFrame -= BrickThrower_OnThrowThisFrame;
    }

    public void Update()
    {
        switch (state)
        {
            case State.Normal:
                break;

            case State.Dim:
                // In Dim, the state holds while the score plus one more tap's allowance still
                // exceeds the time since the last tap. With a score of 0.1, it falls to Normal
                // after 0.65 seconds without a tap.
                if (tapScore >= engagedTapScore)
                {
                    SwitchToState(State.Engaged);
                }
                else if (tapScore + scorePerTap - (Time.unscaledTime - lastTapTime) > 0)
                {

                }
                else
                {
                    SwitchToState(State.Normal);
                }
                break;

            case State.Engaged:
                // Engaged lasts until normalDuration seconds pass with no throw, whatever the
                // score.
                if (Time.unscaledTime - lastTapTime < normalDuration)
                {

                }
                else
                {
                    SwitchToState(State.Normal);
                }
                break;
        }
    }

    private void BrickThrower_OnThrowThisFrame()
    {
        // Throws during Engaged change no score and only refresh lastTapTime, which keeps Engaged
        // alive.
        if (state == State.Normal || state == State.Dim)
        {
            if (state == State.Normal)
            {
                SwitchToState(State.Dim);
                // The first throw starts the score at 0.05, and lastTapTime is then set from this
                // throw.
                tapScore = ScoreDeltaPerTap;
            }
            else
            {
                tapScore += scorePerTap - (Time.unscaledTime - lastTapTime);
            }
        }

        lastTapTime = Time.unscaledTime;
    }

    private void SwitchToState(State newState)
    {
        state = newState;

        switch (newState)
        {
            case State.Normal:
                OnFinishedTapping?.Invoke();
                break;

            case State.Dim:
                OnStartTapping?.Invoke();
                break;

            case State.Engaged:
                OnEngagedTapping?.Invoke();
                break;
        }
    }
}
