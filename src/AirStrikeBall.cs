/*
 * Flies an aircraft across a local x range over a set time, dropping bombs at intervals while it
 * moves. OnActivate works out the damage per bomb, shows the aircraft and starts two coroutines.
 * MoveAirCraft moves the aircraft and owns the ending. When it reaches the end, or when the ball
 * is turned off, it hides the aircraft and stops every coroutine, which also ends the endless
 * DropBombs loop, and then calls Finish. TryFinishNow does the same at once, but only while the
 * ball is active.
 */
using UnityEngine;
using System.Collections;
using FMod;

public class AirStrikeBall : PeriodicBall
{
    [Header("AirStrikeBall")]
    [SerializeField]
    private GameObject airCraft;
    [SerializeField]
    private float startLocalX;
    [SerializeField]
    private float endLocalX;
    [SerializeField]
    private float duration;

    [Header("Bomb")]
    [SerializeField]
    private Brick bombPrototype;
    [SerializeField]
    private Transform dropBombTransform;
    [SerializeField]
    private RandomFloat dropBombInterval;

    private GeneralPool generalPool;
    private double bombDamage;

    public void TryFinishNow()
    {
        if (!IsBallActive)
        {
            return;
        }
        airCraft.SetActive(false);
        StopAllCoroutines();
        Finish();
    }

    protected override void Init()
    {
        base.Init();

        this.generalPool = Entry.Instance.GeneralPool;

        generalPool.TryPushPrototype(bombPrototype);
    }

    protected override void OnActivate()
    {
        base.OnActivate();

        // damage / totalChanceToDropBomb = damage / (totalTime / dropBombInterval) = (damage * dropBombInterval) / totalTime
        bombDamage = EffectiveDamage / (duration / (float) dropBombInterval);

        airCraft.SetActive(true);
        StartCoroutine(MoveAirCraft());
        StartCoroutine(DropBombs());
    }

    private IEnumerator MoveAirCraft()
    {
        float t = 0.0f;

        PlayerData playerData = Entry.Instance.playerDataObject.Data;
        while (t < duration)
        {
            // MoveTowards clamps t at duration, so the last frame puts the aircraft exactly on
            // endLocalX and the loop then ends.
            t = Mathf.MoveTowards(t, duration, Time.deltaTime);
            Vector3 pos = airCraft.transform.localPosition;
            pos.x = Mathf.Lerp(startLocalX, endLocalX, t / duration);
            airCraft.transform.localPosition = pos;

            if (playerData.IsBallEnable(BallId) == false)
            {
                break;
            }

            yield return null;
        }

        airCraft.SetActive(false);
        // This also stops DropBombs, which loops forever and has no exit of its own.
        StopAllCoroutines();
        Finish();
    }

    private IEnumerator DropBombs()
    {
        while (true)
        {
            // The wait comes before the drop, so no bomb falls right at activation.
            yield return new WaitForSeconds(dropBombInterval);
            DropBomb();
        }
    }

    private void DropBomb()
    {
        Brick bomb = generalPool.TakeInstance(bombPrototype.PrototypeId, true) as Brick;
        bomb.StartWith(dropBombTransform.position, bombDamage, true);
    }
}
