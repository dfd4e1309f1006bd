/*
 * Reparents this object to a random stickman transform, keeping its local position, rotation and
 * scale under the new parent.
 */
using UnityEngine;

public class AttachToStickman : MonoBehaviour
{
    [SerializeField] private StickmanTargetProvider stickmanTarget;

    public void Attach()
    {
        transform.SetParent(stickmanTarget.GetRandomTransform(), false);
    }
}
