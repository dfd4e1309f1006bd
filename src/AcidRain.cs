/*
 * Releases a fixed number of damaging drops at random points above the play field, at a steady
 * rate, until all are out or the ball is turned off. Init registers the drop prototype with the
 * shared pool and caches the field's horizontal extent and the spawn height band, then sizes the
 * shower from the field width. OnActivate starts the Drops coroutine, and each drop is taken from
 * the pool with an equal share of the damage. Finish runs once the loop ends. TryFinishNow is the
 * early exit and does nothing unless the ball is active.
 */
using UnityEngine;
using System.Collections;
using FMod;

public class AcidRain : PeriodicBall
{
    [Header("AcidRain")]
    [SerializeField]
    private Drop dropPrototype;
    [SerializeField]
    private Transform highSpawnTransform;
    [SerializeField]
    private Transform lowSpawnTransform;
    [SerializeField]
    private int dropCountPerWidthUnit = 50;
    [SerializeField]
    private float dropRatePer100DropsCount = 10.0f;

    /// <summary>
    /// Both values are overwritten by ComputeDropParameters during Init, so these initial values
    /// only hold before Init.
    /// </summary>
    private int dropsCount = 100;
    private float dropRate = 10f; // in dps: Drops Per Second
    private GeneralPool generalPool;
    private float playFieldHalfWidth;
    private float playFieldX;
    private float minSpawnY;
    private float maxSpawnY;

    public void TryFinishNow()
    {
        if (!IsBallActive)
        {
            return;
        }
        // Stopping the coroutine first keeps Drops from reaching its own Finish call after this
        // one.
        StopAllCoroutines();
        Finish();
    }

    protected override void Init()
    {
        base.Init();

        this.generalPool = Entry.Instance.GeneralPool;

        // The prototype must be in the pool before Drop asks for an instance by its PrototypeId.
        generalPool.TryPushPrototype(dropPrototype);

        var playField = Entry.Instance.playField;
        playFieldHalfWidth = playField.HalftWidth;
        playFieldX = playField.transform.position.x;

        minSpawnY = lowSpawnTransform.position.y;
        maxSpawnY = highSpawnTransform.position.y;
        
        ComputeDropParameters();
    }


    protected override void OnActivate()
    {
        base.OnActivate();
        StartCoroutine(Drops());
    }

    private IEnumerator Drops()
    {
        float deltaTime = 0.0f;
        // Each drop carries an equal share of the damage, so all of them together add up to
        // EffectiveDamage.
        double damage = EffectiveDamage / dropsCount;

        int drops = 0;
        PlayerData playerData = Entry.Instance.playerDataObject.Data;
        while (drops < dropsCount)
        {
            deltaTime += Time.deltaTime;

            // Drops are released in whole numbers. The remainder is kept until at least one drop
            // is due and carries over after it, so the real rate keeps to dropRate; the cap keeps
            // the total at dropsCount.
            int count = Mathf.Min((int)(dropRate * deltaTime), dropsCount - drops);
            // With dropRate 50 and 0.016 s frames, the first frame gives (int)0.8 = 0 drops; the
            // second has 0.032 s, gives 1 drop, and leaves 0.012 s.
            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    Drop(damage);
                }
                drops += count;
                deltaTime -= count / dropRate;
            }

            // The check runs after the drops for this frame, so turning the ball off stops the
            // shower early and goes straight to Finish.
            if (playerData.IsBallEnable(BallId) == false)
            {
                break;
            }

            yield return null;
        }

        Finish();
    }

    private void Drop(double damage)
    {
        // The drop gets a uniform random x across the whole field width and a uniform random y
        // between the low and high spawn points.
        Vector3 spawnPosition = new Vector3(0.0f, 0.0f, 0.0f);
        spawnPosition.y = UnityEngine.Random.Range(minSpawnY, maxSpawnY);
        spawnPosition.x = UnityEngine.Random.Range(playFieldX - playFieldHalfWidth, playFieldX + playFieldHalfWidth);
        Drop drop = generalPool.TakeInstance(dropPrototype.PrototypeId, true) as Drop;
        // StartWith runs before the position is set, so the drop is moved into place after it has
        // received its damage.
        drop.StartWith(damage);
        drop.transform.position = spawnPosition;
    }
    

    /// <summary>
    /// For example, a field 10 units wide with 50 drops per unit gives 500 drops, and a rate of 500
    /// / 100 × 10 = 50 per second, so the shower lasts about 10 seconds.
    /// </summary>
    private void ComputeDropParameters()
    {
        dropsCount = (int) (Entry.Instance.playField.Width * dropCountPerWidthUnit);
        dropRate = (dropsCount / 100.0f) * dropRatePer100DropsCount;
    }
}
