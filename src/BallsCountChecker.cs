using BS;

internal class BallsCountChecker : ConditionChecker
{
    // Read at each check: the checkers live for the process, the player data for its scene.
    private PlayerData playerData => Entry.Instance.playerDataObject.Data;
    private int ballsCount;

    public BallsCountChecker(int ballsCount)
    {
        this.ballsCount = ballsCount;

        // Subscribed to a static event for the checker's whole life; any unlock triggers a
        // recheck.
        PlayerData.OnBallUnlocked += PlayerData_OnBallUnlocked;
    }

    private void PlayerData_OnBallUnlocked(int ballId)
    {
        TriggerOnConditionMightChanged();
    }

    public override bool Check()
    {
        // True once at least this many balls are unlocked.
        return playerData.BallsCount >= ballsCount;
    }
}
