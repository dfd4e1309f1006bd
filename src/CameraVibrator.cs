/*
 * Shakes the object for a set duration by moving it each frame to a random point within radius of
 * its starting position, then restores that position. While a shake runs, new requests are
 * ignored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraVibrator : MonoBehaviour
{
    [SerializeField] float radius;
    [SerializeField] float duration;

    bool isVibrating = false;

    public void TryVibrate()
    {
        if (isVibrating)
        {
            return;
        }

        StartCoroutine(Vibrate());
    }

    IEnumerator Vibrate()
    {
        isVibrating = true;

        float passedTime = 0;
        // Captured once, so any other movement made during the shake is overwritten when the
        // position is restored.
        Vector3 originalPosition = transform.position;

        while (passedTime < duration)
        {
            passedTime += Time.deltaTime;

            var vibrationOffset = Random.insideUnitCircle;

            var newPosition = originalPosition + ((Vector3)vibrationOffset * radius);

            transform.position = newPosition;

            yield return null;
        }

        transform.position = originalPosition;

        isVibrating = false;
    }
}
