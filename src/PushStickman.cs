/*
 * Launches the current stickman toward the play field's centre. Its motion is cleared first, and
 * then a force drawn from a random magnitude range is applied.
 */
using FMod;
using UnityEngine;

public class PushStickman : MonoBehaviour
{
    [SerializeField]
    private RandomFloat magnitudeRange = null;

    public void Push()
    {
        Vector3 playFieldPosition = Entry.Instance.playField.transform.position;

        Stickman currentStickman = Entry.Instance.stickmanMan.CurrentStickman;
        Vector2 direction = playFieldPosition - currentStickman.body.transform.position;
        direction = direction.normalized * magnitudeRange;

        // Clearing the linear and angular velocity means the push starts from rest, so any earlier
        // motion does not add to it.
        currentStickman.bodyRigidbody2D.velocity = Vector2.zero;
        currentStickman.bodyRigidbody2D.angularVelocity = 0;
        currentStickman.bodyRigidbody2D.AddForce(direction);
    }
}
