/*
 * Static map from each ball-unlock tutorial topic to a checker that passes once the player owns at
 * least that many balls, from one to six. The checkers are built when the class is first used, so
 * the Entry player data must exist by then.
 */
using System.Collections.Generic;

public static class TutorialConditionCheckers
{
    public static Dictionary<TutorialTopic, ConditionChecker> checkers =
        new Dictionary<TutorialTopic, ConditionChecker>()
        {
            { TutorialTopic.Unlock_1_Ball, new BallsCountChecker(1) },
            { TutorialTopic.Unlock_2_Ball, new BallsCountChecker(2) },
            { TutorialTopic.Unlock_3_Ball, new BallsCountChecker(3) },
            { TutorialTopic.Unlock_4_Ball, new BallsCountChecker(4) },
            { TutorialTopic.Unlock_5_Ball, new BallsCountChecker(5) },
            { TutorialTopic.Unlock_6_Ball, new BallsCountChecker(6) },
        };
}
