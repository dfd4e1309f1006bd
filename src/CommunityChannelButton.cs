/*
 * Opens the shared social popup for the channel id and title set in the Inspector when ShowChanel
 * is called.
 */
using UnityEngine;

public class CommunityChannelButton : MonoBehaviour
{
    [SerializeField]
    private string channelId;
    [SerializeField]
    private string channelTitle;
    [SerializeField]
    private TELRANOR.FormatedText newPostsText;

    public void ShowChanel()
    {
        Entry.Instance.socialPopups.ShowChanelPopup(channelId, channelTitle);
    }
}
