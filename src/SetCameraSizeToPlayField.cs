/*
 * Sets a camera's orthographic size to the play field's half height, so the camera's view matches
 * the field's height.
 */
using UnityEngine;
using UnityEngine.Events;

public class SetCameraSizeToPlayField : MonoBehaviour
{
    [SerializeField]
    private Camera targetCamera = null;

    public void Set()
    {
        targetCamera.orthographicSize = Entry.Instance.playField.HalftHeight;
    }
}
