/*
 * A red laser that also freezes the current stickman while it is hit.
 */
using UnityEngine;
using FMod;

public class BlueLaserBall : RedLaserBall
{
    [Header("BlueLaserBall")]
    [SerializeField]
    private float freezeTimeFactor = 3.0f;

    protected override void OnHitPlayerThisFrame(bool hitLastFrame)
    {
        base.OnHitPlayerThisFrame(hitLastFrame);
        // The freeze time grows with hit time, so at factor 3 a hit lasting one second adds 3
        // seconds of freeze.
        Entry.Instance.stickmanMan.CurrentStickman.AddFreezeTime(Time.deltaTime * freezeTimeFactor);
    }
}
