/*
 * Throws bricks at the play field in one wave. Init registers the brick prototype and computes a
 * throw circle inside the field, waiting for the field if needed. On activation, a coroutine
 * throws a brick count taken from bricksCountRange, one by one, with random gaps between them.
 * Each brick gets an equal share of EffectiveDamage and lands on the circle's edge. The wave then
 * finishes.
 */
using FMod;
using UnityEngine;


public class ThrowingBall : PeriodicBall
{
    [SerializeField]
    private float radiusMargin = 0.5f;
    [SerializeField]
    private RandomFloat brickIntervalRange = new RandomFloat(0.2f, 0.9f);
    [SerializeField]
    private RandomInt bricksCountRange = new RandomInt(3, 7);
    [Header("ThrowingBall")]
    [SerializeField]
    private Brick brickPrototype;

    private GeneralPool generalPool;
    private Vector3 playFieldCenter;
    private float throwRadius;


    protected override void Init()
    {
        generalPool = Entry.Instance.GeneralPool;
        generalPool.TryPushPrototype(brickPrototype);

        if (Entry.Instance.playField.Inited)
        {
            GetThrowPositionParameters();
        }
        else
        {
            PlayField.OnInited += PlayField_OnInited;
        }
    }

    private void PlayField_OnInited()
    {
        PlayField.OnInited -= PlayField_OnInited;
        GetThrowPositionParameters();
    }

    protected override void OnActivate()
    {
        StartCoroutine(ThrowBricks());
    }

    public void TryFinishNow()
    {
        StopAllCoroutines();
        Finish();
    }

    private System.Collections.IEnumerator ThrowBricks()
    {
        int bricksCount = bricksCountRange;

        // For example, 60 damage over 4 bricks gives 15 each.
        double damageEach = EffectiveDamage / bricksCount;
        PlayerData playerData = Entry.Instance.playerDataObject.Data;
        for (int i = 0; i < bricksCount; i++)
        {
            Brick brick = generalPool.TakeInstance(brickPrototype.PrototypeId, true) as Brick;
            brick.StartWith(GetThrowPos(), damageEach, true);
            // Checked after the throw, so at least one brick is thrown even when the ball has been
            // turned off.
            if (!playerData.IsBallEnable(BallId))
            {
                break;
            }
            yield return new WaitForSeconds(brickIntervalRange);
        }

        Finish();
    }

    /// <summary>
    /// normalized puts every throw on the circle's edge, exactly throwRadius from the center, not
    /// inside it.
    /// </summary>
    private Vector3 GetThrowPos() => (Vector3)UnityEngine.Random.insideUnitCircle.normalized * throwRadius + playFieldCenter;

    private void GetThrowPositionParameters()
    {
        PlayField playField = Entry.Instance.playField;
        playFieldCenter = playField.transform.position;
        // With half sizes 4 and 6 and margin 0.5, the radius is 3.5.
        throwRadius = Mathf.Min(playField.HalftHeight, playField.HalftWidth) - radiusMargin;
    }
}
