/*
 * Returns one of twenty fixed emoji at random, each equally likely.
 */
using UnityEngine;

public static class Emoji {
    private static readonly string[] Emojis = {
        "😀", "😂", "😎", "😍", "🤩", "😜", "🤔", "😱", "😡", "🥳",
        "👍", "👏", "💪", "🔥", "💥", "💯", "🎉", "🏆", "💵", "⚡",
    };

    public static string GetRandomEmoji () {
        return Emojis[Random.Range (0, Emojis.Length)];
    }
}
