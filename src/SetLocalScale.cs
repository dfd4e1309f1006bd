/*
 * Applies a stored local scale to this transform when Set is called.
 */
using UnityEngine;

public class SetLocalScale : MonoBehaviour
{
    [SerializeField]
    private Vector3 localScale;

    public void Set()
    {
        transform.localScale = localScale;
    }
}
