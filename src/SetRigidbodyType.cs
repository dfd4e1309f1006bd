/*
 * Switches a 2D rigidbody between the kinematic, dynamic and static body types, one public method
 * per type.
 */
using UnityEngine;

public class SetRigidbodyType : MonoBehaviour
{
    [SerializeField]
    private new Rigidbody2D rigidbody2D;

    public void SetAsKinematic()
    {
        rigidbody2D.bodyType = RigidbodyType2D.Kinematic;
    }

    public void SetAsDynamic()
    {
        rigidbody2D.bodyType = RigidbodyType2D.Dynamic;
    }

    public void SetAsStatic()
    {
        rigidbody2D.bodyType = RigidbodyType2D.Static;
    }
}
