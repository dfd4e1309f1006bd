/*
 * An abstract periodic ball that exposes its raycast, scan origin and scanning and hit state to
 * other components.
 */
using UnityEngine;


public abstract class LaserBall : PeriodicBall
{
    public abstract RaycastHit2D RaycastHit2D { get; }
    public abstract Transform ScanTransform { get; }
    public abstract bool IsScanning { get; }
    public abstract bool IsHittingPlayer { get; }
}
