/*
 * Animates a number in a text from a start value to an end value over duration unscaled seconds,
 * formatting it through BigNumberStringUnited and, optionally, a format string. A new range
 * restarts the coroutine from its new start value, while a change smaller than minDelta jumps
 * straight to the end value. The start and finish events bracket a whole run of counting, not each
 * restart.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class CountingText : MonoBehaviour
{
    [SerializeField] Text text;
    [SerializeField] double minDelta;
    [SerializeField] bool useFormat = false;
    [SerializeField] float duration = 1f;
    [SerializeField] string format = "{0}";
    [Space]
    [SerializeField] private UnityEvent onStartCounting = new UnityEvent();
    [SerializeField] private UnityEvent onFinishCounting = new UnityEvent();

    bool isCounting;
    double currentStartValue;
    double currentEndValue;
    double currentValue;
    Coroutine countingCoroutine;

    public double CurrentValue { get => currentValue; private set => currentValue = value; }

    public void SetValue(double endValue)
    {
        // Counts from the last requested end value, not from the value shown mid-animation; e.g.
        // calling SetValue(200) while 0 to 100 is at 40 jumps to 100 and then counts to 200.
        SetValueRange(currentEndValue, endValue);
    }

    public void SetValueRange(double startValue, double endValue)
    {
        currentStartValue = startValue;
        currentEndValue = endValue;

        // E.g. with minDelta 1, going from 10 to 10.5 is written at once, while going from 10 to
        // 12 animates.
        if (Math.Abs(endValue - startValue) >= minDelta)
        {
            StartNewCounting();
        }
        else
        {
            CurrentValue = currentEndValue;
            text.text = useFormat ? string.Format(format, BigNumberStringUnited.ToLargeNumberString(CurrentValue)) : BigNumberStringUnited.ToLargeNumberString(CurrentValue);
        }
    }

    void StartNewCounting()
    {
        // Stopping the old run leaves isCounting true, so the new run does not raise
        // onStartCounting again.
        if(countingCoroutine != null)
        {
            StopCoroutine(countingCoroutine);
        }

        countingCoroutine = StartCoroutine(Counter());
    }

    IEnumerator Counter()
    {
        float t = 0f;
        if (!isCounting)
        {
            isCounting = true;
            onStartCounting.Invoke();
        }

        while (t < duration)
        {
            // MoveTowards caps t at duration, so the last frame writes exactly the end value.
            t = Mathf.MoveTowards(t, duration, Time.unscaledDeltaTime);
            CurrentValue = DoubleHelper.Lerp(currentStartValue, currentEndValue, t / duration);

            if(text != null)
            {
                if (!useFormat)
                {
                    text.text = BigNumberStringUnited.ToLargeNumberString(CurrentValue);
                }
                else
                {
                    text.text = string.Format(format, BigNumberStringUnited.ToLargeNumberString(CurrentValue));
                }
            }

            yield return null;
        }

        isCounting = false;
        onFinishCounting.Invoke();
    }
}
