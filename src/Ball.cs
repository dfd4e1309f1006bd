/*
 * Base component for a ball that damages the current stickman. It holds the ball's id and maximum
 * damage. EffectiveDamage scales the maximum by the value taken from efficiencyRange and, while
 * the player's boost is on, multiplies it by the balance setting's boost power. Subclasses
 * override the unlock and enable-state hooks, and the enable hook raises inspector events.
 */
using UnityEngine;
using FMod;
using UnityEngine.Events;

public class Ball : MonoBehaviour
{
    [Header("Ball")]
    [SerializeField]
    private RandomFloat efficiencyRange = new RandomFloat(0.8f, 1.0f);

    [SerializeField]
    private UnityEvent onSwitchToEnable = new UnityEvent();
    [SerializeField]
    private UnityEvent onSwitchToDisable = new UnityEvent();

    [SerializeField]
    private double test_Damage = 100.0;
    public int BallId { get; set;  }
    public double MaxDamageValue { get; set; }
    /// <summary>
    /// The value is recomputed on every read, so two reads can differ if efficiencyRange yields a
    /// different float each time.
    /// </summary>
    public double EffectiveDamage
    {
        get
        {
            double damage = MaxDamageValue * (float) efficiencyRange;
            PlayerData playerData = Entry.Instance.playerDataObject.Data;
            if (playerData.IsBallBoosted)
            {
                damage *= Entry.Instance.gameBalance.ballBoostPower;
            }
            return damage;
        }
    }

    /// <summary>
    /// This is set in Awake, so CauseDamage depends on Awake having run first.
    /// </summary>
    protected StickmanManager StickmanManager { get; private set; }

    public void Awake()
    {
        StickmanManager = Entry.Instance.stickmanMan;
    }

    public void CauseDamage()
    {
        StickmanManager.TakeDamage(EffectiveDamage, true, false, false);
    }

    public virtual void OnUnlocked()
    {
        // override it
    }

    public virtual void OnSwitchedEnableState(bool newState)
    {
        // Override it;
        if (newState)
        {
            onSwitchToEnable.Invoke();
        }
        else
        {
            onSwitchToDisable.Invoke();
        }
    }

    /// <summary>
    /// Inspector context menu action that copies test_Damage into MaxDamageValue for testing.
    /// </summary>
    [ContextMenu("SetTestDamage")]
    private void SetTestDamage()
    {
        MaxDamageValue = test_Damage;
    }
}
