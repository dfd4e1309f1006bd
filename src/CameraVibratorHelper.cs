/*
 * Forwards calls to the camera vibrator held by the Entry instance.
 */
using UnityEngine;

public class CameraVibratorHelper : MonoBehaviour
{
    public void VibrateTheCamera()
    {
        Entry.Instance.cameraVibrator.TryVibrate();
    }
}
