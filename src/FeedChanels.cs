/*
 * Holds the fixed channel id strings that the feed code uses to name its channels.
 */
using UnityEngine;

public class FeedChanels
{
    public const string ChanelGeneral = "Chanel-General";
    public const string ChanelScreenShot = "Chanel-Screenshots";
    public const string ChanelChitChat = "Chanel-ChitChat";
    public const string ChanelGlobal = "g-global";
}
