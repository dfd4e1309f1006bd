/*
 * Posts a fixed feed share through the Facebook SDK when ShareFb is called, then logs either
 * success or the returned error text.
 */
using UnityEngine;

using System;
using Facebook.Unity;

namespace BS.Test
{
    public class TestShareFacebook : MonoBehaviour
    {
        public void ShareFb()
        {
            // The callback treats a null, empty or whitespace Error as success; any other Error
            // text is logged as it stands.
            FB.FeedShare(
                toId: "told",
                link: new Uri("https://share.example/gameshare"),
                linkName: "link name",
                linkCaption: "link caption",
                linkDescription: "link des",
                picture: new Uri("https://game.example/media/Icon_5.png"),
                mediaSource: "media source",
                callback: delegate (IShareResult rs) { Debug.Log(string.IsNullOrWhiteSpace(rs.Error) ? "succeeded" : rs.Error); });
        }
    }
}
