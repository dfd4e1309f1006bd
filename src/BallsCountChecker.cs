/*
 * Condition that holds once the player owns at least a given number of balls. It tells listeners
 * to check again whenever a ball is unlocked.
 */
using BS;

internal class BallsCountChecker : ConditionChecker
{
    private PlayerData playerData;
    private int ballsCount;

    public BallsCountChecker(int ballsCount)
    {
        this.ballsCount = ballsCount;

        // Player data is read from the Entry singleton at construction, so it must exist before
        // the checker is created.
        playerData = Entry.Instance.playerDataObject.Data;

        PlayerData.OnBallUnlocked += PlayerData_OnBallUnlocked;
    }

    private void PlayerData_OnBallUnlocked(int ballId)
    {
        TriggerOnConditionMightChanged();
    }

    public override bool Check()
    {
        return playerData.BallsCount >= ballsCount;
    }
}
