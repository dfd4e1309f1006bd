/*
 * Each frame, once loading has finished and no UI object is selected, collects world-space throw
 * points and launches one pooled brick per point. Points come from touches, mouse clicks or a hold
 * tracker. Damage per brick is the player's tap value, multiplied by the balance tap boost while
 * boosted. The prototype depends on the master weapon and boost states. After a frame with throws,
 * OnThrowThisFrame fires once, and throw counts are sent to analytics at most once per
 * tapsLogInterval seconds.
 */
using FENRADEX.Core.Architecture.Pool;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class BrickThrower : MonoBehaviour
{
    /// <summary>
    /// Static, so subscribers hear from every thrower; each thrower raises it at most once per
    /// Update, however many bricks it threw.
    /// </summary>
    public static event System.Action OnThrowThisFrame;

    [SerializeField] Brick brickPrototype;
    [SerializeField] Brick boostedBrickPrototype;

    #region Experiment
    [Space, SerializeField] List<Brick> superBrickPrototypes;
    #endregion

    #region TESTING
    [Header("Test Brick"), SerializeField] bool useTestBrickPrototype;
    [SerializeField] Brick test_brickPrototype;

    [Header("Test throw positions"), SerializeField] bool useTestThrowPosition;
    [SerializeField] Transform test_throwRootTransform;
    [SerializeField] List<Transform> test_throwTransforms;
    #endregion

    [Space, SerializeField] float tapsLogInterval = 60;

    /// <summary>
    /// Reused buffer that GetThrowPoints clears at the start of every frame.
    /// </summary>
    List<Vector3> throwPoints = new List<Vector3>();

    StickmanManager stickmanManager;
    GeneralPool generalPool;
    PlayerData playerData;
    PlayField playField;

    float lastTimeLogTapsCount;
    int tapsCount;


    void Awake()
    {
        var entry = Entry.Instance;

        stickmanManager = entry.stickmanMan;
        generalPool = entry.GeneralPool;
        playerData = entry.playerDataObject.Data;
        playField = entry.playField;

        // Every prototype that GetBrickPrototype might return is registered up front so that
        // TakeInstance can find it by PrototypeId.
        generalPool.TryPushPrototype(test_brickPrototype);
        generalPool.TryPushPrototype(boostedBrickPrototype);
        generalPool.TryPushPrototype(brickPrototype);

        foreach (var superBrickPrototype in superBrickPrototypes)
        {
            generalPool.TryPushPrototype(superBrickPrototype);
        }
    }

    void Update()
    {
        if (!MiniFunLoadNextScene.FinishedLoading)
        {
            return;
        }

        // While any UI object is selected, no bricks are thrown for that frame.
        if (EventSystem.current.currentSelectedGameObject != null)
        {
            return;
        }

        GetThrowPoints();

        if (throwPoints.Count > 0)
        {
            // Example: tap value 5 with a boost power of 3 gives 15 damage for every brick thrown
            // this frame.
            double tapValue = playerData.TapValue;

            if (playerData.IsTapBoosted)
            {
                tapValue *= Entry.Instance.gameBalance.tapBoostPower;
            }

            foreach (var throwPoint in throwPoints)
            {
                ThrowBrickAt(throwPoint, tapValue);
            }

            if (OnThrowThisFrame != null)
            {
                OnThrowThisFrame();
            }
        }
    }

    void GetThrowPoints()
    {
        throwPoints.Clear();

        // A negative HoldLevel selects tap mode; zero or above uses the hold tracker.
        if (playerData.HoldLevel < 0)
        {
            GetThrowPointsByTap();
        }
        else
        {
            GetThrowPointsByHold();
        }
    }

    void GetThrowPointsByTap()
    {
        // Touch input takes priority, and the mouse is read only when there are no touches. Only
        // touches in the Began phase count, so each finger throws once per press.
        if (Input.touchCount > 0)
        {
            foreach (var touch in Input.touches)
            {
                if (touch.phase == TouchPhase.Began)
                {
                    Vector3 touchWorldPos = Camera.main.ScreenToWorldPoint(touch.position);
                    // Z is zeroed so the point lies on the 2D plane before the play field test.
                    touchWorldPos.z = 0;

                    if (playField.IsInPlayField(touchWorldPos))
                    {
                        throwPoints.Add(touchWorldPos);
                    }
                }
            }
        }
        else
        {
            if (Input.GetMouseButtonDown(0))
            {
                Vector3 mouseWorldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                mouseWorldPos.z = 0;

                if (playField.IsInPlayField(mouseWorldPos))
                {
                    throwPoints.Add(mouseWorldPos);
                }
            }
        }
    }

    HoldThrowPointsTracker holdThrowPointsTracker;
    /// <summary>
    /// The tracker is created on the first hold-mode frame and kept afterwards; its points are
    /// screen positions that are converted to world space here.
    /// </summary>
    void GetThrowPointsByHold()
    {
        if (holdThrowPointsTracker == null)
        {
            holdThrowPointsTracker = new HoldThrowPointsTracker();
        }

        holdThrowPointsTracker.UpdateThrowPoints();

        foreach (var throwPoint in holdThrowPointsTracker.ThrowPoints)
        {
            Vector3 throwWorldPos = Camera.main.ScreenToWorldPoint(throwPoint);
            throwWorldPos.z = 0;

            if (playField.IsInPlayField(throwWorldPos))
            {
                throwPoints.Add(throwWorldPos);
            }
        }
    }

    void ThrowBrickAt(Vector3 position, double damage)
    {
        var brick = generalPool.TakeInstance<Brick>(GetBrickPrototype().PrototypeId, true);

        brick.StartWith(position, damage, false);

        UpdateTapsCount();
    }

    /// <summary>
    /// The master weapon outranks the boost, so a boosted player with the master weapon still gets
    /// a random super brick.
    /// </summary>
    Brick GetBrickPrototype()
    {
        if (playerData.IsUnlockedMasterWeapon)
        {
            // The integer Random.Range excludes its upper bound, so every index can be picked;
            // this needs at least one super brick prototype.
            var randomPrototypeIndex = Random.Range(0, superBrickPrototypes.Count);

            return superBrickPrototypes[randomPrototypeIndex];
        }
        else if (playerData.IsTapBoosted)
        {
            return boostedBrickPrototype;
        }
        else
        {
            return brickPrototype;
        }
    }

    void UpdateTapsCount()
    {
        tapsCount++;

        // Example: with a 60 s interval and the last log at 0, throws before 60 s only accumulate,
        // and the first throw at or after 60 s logs the whole count and resets it.
        if (Time.time - lastTimeLogTapsCount >= tapsLogInterval && tapsCount > 0)
        {
            FMod.Analytics.LogEvent("Tap", tapsCount, null);

            tapsCount = 0;
            lastTimeLogTapsCount = Time.time;
        }
    }
}
