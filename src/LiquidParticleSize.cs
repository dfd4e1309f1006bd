/*
 * Shrinks the particle each frame from full size to zero as its lifetime fraction goes from 0 to
 * 1.
 */
using FMod;
using UnityEngine;


public class LiquidParticleSize : MonoBehaviour
{
    [SerializeField]
    private LiquidParticle liquidParticle;


    public void Update()
    {
        float scale = 1 - liquidParticle.CurrentLifeTimeFraction;
        liquidParticle.transform.localScale = new Vector3(scale, scale, scale);
    }

    public void Reset()
    {
        liquidParticle = GetComponent<LiquidParticle>();
    }
}
