using UnityEngine;

public class AttachStickmanToRigidbody : MonoBehaviour
{
    [SerializeField] private Rigidbody2D rigidbody2D = default;

    private Stickman attachedStickman;

    public void TryAttach()
    {
        var stickman = Entry.Instance.stickmanMan.CurrentStickman;
        // Only one rigidbody can hold the stickman; if it is already attached elsewhere, this
        // component keeps no reference.
        if (!stickman.IsAttached)
        {
            attachedStickman = stickman;
            attachedStickman.AttachTo(rigidbody2D);
        }
    }

    public void TryDetach()
    {
        // Detaching clears the reference, so a second call does not detach the stickman from a
        // rigidbody that another component attached it to.
        if (attachedStickman != null)
        {
            attachedStickman.Detach();
            attachedStickman = null;
        }
    }
}
