/*
 * Feeds the current stickman's health into the generic value displayer and formats it through
 * BigNumberStringUnited as a large-number string.
 */
using FMod;

public class StickmanHealthNumberDisplayer : ValueDisplayer<double>
{
    private StickmanManager stickmanMan;

    private void Awake()
    {
        stickmanMan = Entry.Instance.stickmanMan;
    }

    protected override string GetString(double value)
    {
        return BigNumberStringUnited.ToLargeNumberString(value);
    }

    protected override double GetCurrentValue()
    {
        return stickmanMan.CurrentHealth;
    }
}
