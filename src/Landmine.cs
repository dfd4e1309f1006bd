/*
 * A pooled mine placed at a given top-left position that remembers its grid cell and its owning
 * LandmineBall.
 */
using UnityEngine;
using FENRADEX.Core.Architecture.Pool;


public class Landmine : GeneralPoolMember
{
    private double damage;
    private LandmineBall landmineBall;

    public Vector2 CellPos { get; private set; }

    public void StartWith(double damage, Vector3 topLeftPosition, Vector2 cellPos, LandmineBall landmineBall)
    {
        this.damage = damage;
        this.landmineBall = landmineBall;
        CellPos = cellPos;

        transform.position = topLeftPosition;

        gameObject.SetActive(true);
    }

    public void CauseDamage()
    {
        Entry.Instance.stickmanMan.TakeDamage(damage, true, false, false);
    }

    public override void TryReturnToPool()
    {
        base.TryReturnToPool();
        // Runs after the base return, so the owner clears this mine's cell and offers it as a free
        // slot again; StartWith must have set landmineBall first.
        landmineBall.RemoveMine(this);
    }
}
