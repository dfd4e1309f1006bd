/*
 * Appends a line to a share text that holds a random number from 0 to 999999 and a random emoji,
 * framed by ">>" and "<<".
 */
using UnityEngine;

public class RollContent : MonoBehaviour
{
    public static string AddRollContent(string originalContent)
    {
        return $"{originalContent}\n{GetRollContent()}";
    }

    public static string GetRollContent()
    {
        int randomNumber = UnityEngine.Random.Range(0, 1000000);
        return $">> {randomNumber} | {Emoji.GetRandomEmoji()} <<";
    }
}
