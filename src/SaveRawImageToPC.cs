/*
 * Component that holds only a serialized RawImage reference and has no behavior of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class SaveRawImageToPC : MonoBehaviour
{
    [SerializeField]
    private RawImage rawImage;

}
