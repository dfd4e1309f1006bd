/*
 * Shows, as a percentage, the extra profit the player's current RawPresCoins would give.
 */
using TELRANOR;

public class ResetBenefitDisplayer : FormattedDisplayer<double>
{
    private PlayerData playerData;
    public void Awake()
    {
        this.playerData = Entry.Instance.playerDataObject.Data;
    }
    protected override double GetCurrentValue()
    {
        return this.playerData.RawPresCoins;
    }
    protected override string GetString(double value)
    {
        // For example, 40 raw coins × 0.01 × 100 gives "40%".
        return BigNumberStringUnited.ToLargeNumberString(value * Entry.Instance.gameBalance.extraProfitPerPresCoin * 100) + "%";
    }
}
