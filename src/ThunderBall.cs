/*
 * Strikes the stickman thundersCount times, thunderInterval seconds apart. Each strike plays a
 * thunder effect and deals an equal share of EffectiveDamage directly, with no collision needed.
 * The wave finishes early if the ball is turned off.
 */
using FMod;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class ThunderBall : PeriodicBall
{
    [Header("ThunderBall")]
    [SerializeField] private int thundersCount = 3;
    [SerializeField] private float thunderInterval = 1.2f;


    public void TryFinishNow()
    {
        if (!IsBallActive)
        {
            return;
        }

        StopAllCoroutines();
        Finish();
    }

    protected override void OnActivate()
    {
        base.OnActivate();
        StartCoroutine(Spawn());
    }

    private IEnumerator Spawn()
    {
        // For example, 90 damage over 3 thunders gives 30 per strike.
        double damage = EffectiveDamage / thundersCount;
        for (int i = 0; i < thundersCount; i++)
        {
            Entry.Instance.stickmanMan.CurrentStickman.ActivateRandomThunder();
            Entry.Instance.stickmanMan.TakeDamage(damage, true, false, false);
            if (!Entry.Instance.playerDataObject.Data.IsBallEnable(BallId))
            {
                break;
            }
            yield return new WaitForSeconds(thunderInterval);
        }
        Finish();
    }
}
