/*
 * Pushes a 2D rigidbody toward the centre of the play field with a fixed force, either right away
 * or after a configured delay.
 */
using UnityEngine;

public class PlayfieldInwardForce : MonoBehaviour
{
    [SerializeField]
    private float forceMagnitude = 200f;

    [SerializeField]
    private new Rigidbody2D rigidbody2D = null;

    [SerializeField]
    private float delay = 0.1f;

    public void ApplyDelay()
    {
        // Invoke finds the method by its name as a string, so renaming Apply would make this call
        // do nothing.
        Invoke("Apply", delay);
    }

    [ContextMenu("Apply")]
    public void Apply()
    {
        if (rigidbody2D != null)
        {
            Vector3 dir = Entry.Instance.playField.GetInwardVector(transform.position) * forceMagnitude;
            rigidbody2D.AddForce(dir);
        }
    }
}
