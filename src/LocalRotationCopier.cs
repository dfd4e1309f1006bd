/*
 * Copy sets the target's local rotation to the source's at the moment it is called; it does not
 * keep them in sync.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalRotationCopier : MonoBehaviour
{
    [SerializeField] private Transform sourceTransform;
    [SerializeField] private Transform targetTransform;

    public void Copy()
    {
        targetTransform.localRotation = sourceTransform.localRotation;
    }
}
