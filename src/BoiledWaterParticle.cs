/*
 * A liquid particle that carries a damage value and, on colliding with an object tagged
 * "stickman", deals that damage and tries to return itself to the pool.
 */
using UnityEngine;


public class BoiledWaterParticle : LiquidParticle
{
    private double damage;

    public void StartWith(float maxLifeTime, double damage)
    {
        StartWith(maxLifeTime);
        this.damage = damage;
    }

    public void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("stickman"))
        {
            Entry.Instance.stickmanMan.TakeDamage(damage, true, false, false);
            TryReturnToPool();
        }
    }
}
