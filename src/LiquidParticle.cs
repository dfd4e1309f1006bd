/*
 * A pooled particle with a limited life. Update advances its age toward maxLifeTime and exposes
 * the fraction used, from 0 to 1. When the age reaches the limit, the particle returns to the pool
 * and deactivates.
 */
using UnityEngine;
using FENRADEX.Core.Architecture.Pool;


public class LiquidParticle : GeneralPoolMember
{
    public float CurrentLifeTimeFraction { get; private set; }
    public Rigidbody2D rigidbody2D;

    private float maxLifeTime;
    private float currentLifeTime;

    public void StartWith(float maxLifeTime)
    {
        this.maxLifeTime = maxLifeTime;
        CurrentLifeTimeFraction = 0;
        currentLifeTime = 0;
        gameObject.SetActive(true);
    }

    public void Update()
    {
        // MoveTowards stops exactly at maxLifeTime, so the equality check below is reached
        // reliably.
        currentLifeTime = Mathf.MoveTowards(currentLifeTime, maxLifeTime, Time.deltaTime);
        CurrentLifeTimeFraction = currentLifeTime / maxLifeTime;

        if (currentLifeTime == maxLifeTime)
        {
            TryReturnToPool();
            gameObject.SetActive(false);
        }
    }
}
