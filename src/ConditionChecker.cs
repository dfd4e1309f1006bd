/*
 * Base for conditions that callers poll through Check, with an event that tells listeners to check
 * again.
 */
using System;

public abstract class ConditionChecker
{
    public event Action OnConditionMightChanged;

    public abstract bool Check();

    protected void TriggerOnConditionMightChanged()
    {
        OnConditionMightChanged?.Invoke();
    }
}
