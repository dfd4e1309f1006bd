/*
 * A ball that attacks in waves, taking turns through activeBallsManager's queue. On its first
 * enable it runs Init once, and on every enable it joins the queue. Activate marks the ball
 * active, fires onActivate and calls the subclass's OnActivate. The subclass must call Finish when
 * its wave ends. Finish reports back, then hides the object if the ball was turned off, or waits a
 * random interval and joins the queue again. Unlocking either forces an immediate run or queues
 * the ball at the front.
 */
using FMod;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;


public class PeriodicBall : Ball
{
    [Header("PeriodicBall")]
    [SerializeField, FormerlySerializedAs("weight")]
    private int requiredWeight = 1;
    [SerializeField]
    private int activeWeight = 1;
    [SerializeField]
    private UnlockMethod unlockMethod;
    [SerializeField]
    private RandomFloat waveIntervalRange = new RandomFloat(5, 7);
    [Space]
    [SerializeField]
    private UnityEvent onActivate = new UnityEvent();
    [SerializeField]
    private UnityEvent onDeactivate = new UnityEvent();

    private bool isBallActive;
    /// <summary>
    /// Set by ForceActivate so that Finish does not report that run to activeBallsManager.
    /// </summary>
    private bool forcedToActivateFlag;
    private bool isInited;
    private bool test_willBeDisableFlag;

    public int RequiredWeight => requiredWeight;
    public int ActiveWeight => activeWeight;
    public bool IsBallActive { get => isBallActive; private set => isBallActive = value; }



    private enum UnlockMethod
    {
        ForceActivate,
        PutInFirstQueue,
    }

    public void OnEnable()
    {
        // Init runs only on the first enable; later enables just join the queue again.
        if (!isInited)
        {
            Init();
            isInited = true;
        }
        AddToQueue(false);
    }

    public void OnDisable()
    {
        // Stops the running wave and any pending WaitToActivate; the active flag is cleared
        // without Finish, so the manager is not told.
        StopAllCoroutines();
        IsBallActive = false;
    }

    protected virtual void Init()
    {

    }

    public override void OnUnlocked()
    {
        base.OnUnlocked();
        switch (unlockMethod)
        {
            case UnlockMethod.ForceActivate:
                ForceActivate();
                break;
            case UnlockMethod.PutInFirstQueue:
                AddToQueue(true);
                break;
            default:
                // Any other unlock method throws.
                throw new System.NotImplementedException();
        }
    }

    private IEnumerator WaitToActivate()
    {
        // The wait length comes from waveIntervalRange, converted to seconds.
        yield return new WaitForSeconds(waveIntervalRange);
        AddToQueue(false);
    }

    private void ForceActivate()
    {
        forcedToActivateFlag = true;
        Activate();
    }

    public void Activate()
    {
        IsBallActive = true;
        onActivate.Invoke();
        OnActivate();
    }

    protected virtual void OnActivate()
    {

    }

    /// <summary>
    /// Ends a wave: clears the active flag, tells the manager unless the run was forced, and either
    /// disables the object if the ball was turned off, disables this component if Test_Disable
    /// asked during the wave, or starts the wait for the next turn.
    /// </summary>
    protected void Finish()
    {
        IsBallActive = false;
        if (!forcedToActivateFlag)
        {
            Entry.Instance.activeBallsManager.FinishBall(this);
        }
        // Reset here so the next regular run reports to the manager again.
        forcedToActivateFlag = false;
        onDeactivate.Invoke();
        // A ball turned off during its wave is hidden here instead of waiting for another turn.
        if (!Entry.Instance.playerDataObject.Data.IsBallEnable(BallId))
        {
            gameObject.SetActive(false);
            return;
        }
        if (test_willBeDisableFlag)
        {
            test_willBeDisableFlag = false;
            enabled = false;
            return;
        }
        StartCoroutine(WaitToActivate());
    }

    private void AddToQueue(bool isFirstQueue)
    {
        Entry.Instance.activeBallsManager.AddBallToQueue(this, isFirstQueue);
    }

    public override void OnSwitchedEnableState(bool newState)
    {
        base.OnSwitchedEnableState(newState);
        // An active ball is left alone; its own Finish later sees the disabled state and hides the
        // object.
        if (!newState && !IsBallActive)
        {
            Entry.Instance.activeBallsManager.TryRemoveBallFromQueue(this);
            gameObject.SetActive(false);
        }
    }

    [ContextMenu("Test_Disable")]
    public void Test_Disable()
    {
        Debug.LogWarning("Disable ball in editor mode");
        // While a wave runs, disabling is deferred until Finish sees the flag.
        if (IsBallActive)
        {
            test_willBeDisableFlag = true;
            return;
        }

        enabled = false;
        Entry.Instance.activeBallsManager.TryRemoveBallFromQueue(this);
    }
}
