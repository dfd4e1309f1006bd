/*
 * Copies one camera's background color onto another when Copy is called.
 */
using UnityEngine;

public class CopyCameraColor : MonoBehaviour
{
    [SerializeField] Camera sourceCamera;
    [SerializeField] Camera targetCamera;

    public void Copy()
    {
        targetCamera.backgroundColor = sourceCamera.backgroundColor;
    }
}
