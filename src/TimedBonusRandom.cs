/*
 * Acts as a single timed bonus whose reward comes from one of several nested bonuses.
 * CanActivateNow checks its own base rules, then keeps the previously picked child if that child
 * can still run, or otherwise draws a new random one. The pick is held until OnFinish clears it.
 * OnPlayOffer fires this bonus's own event, then the picked child's reward.
 */
using UnityEngine;
using System.Collections.Generic;
using TELRANOR;

public class TimedBonusRandom : TimedBonus
{
    [Header("TimedBonusRandom")]
    [SerializeField]
    private List<TimedBonus> bonuses = new List<TimedBonus>();

    private TimedBonus lastPicked;
    private List<TimedBonus> tmpBonuses = new List<TimedBonus>();

    public override bool CanActivateNow()
    {
        if (base.CanActivateNow() == false)
        {
            return false;
        }

        if (lastPicked == null || lastPicked.CanActivateNow() == false)
        {
            lastPicked = PickRandomBonus();
        }

        return lastPicked != null;
    }

    public override void OnFinish()
    {
        base.OnFinish();

        lastPicked = null;
    }

    public override void OnPlayOffer()
    {
        base.OnPlayOffer();

        lastPicked?.OnPlayOffer();
    }

    private TimedBonus PickRandomBonus()
    {
        TimedBonus targetBonus = null;

        tmpBonuses.Clear();
        foreach (TimedBonus timedBonus in bonuses)
        {
            tmpBonuses.Add(timedBonus);
        }
        // Uses the same draw as the manager: random picks until one can activate, or null if none
        // can.
        while (tmpBonuses.Count > 0)
        {
            targetBonus = ListHelper.TakeRandomItem(tmpBonuses);

            if (targetBonus.CanActivateNow() == false)
            {
                targetBonus = null;
                continue;
            }
            else
            {
                break;
            }
        }

        return targetBonus;
    }
}
