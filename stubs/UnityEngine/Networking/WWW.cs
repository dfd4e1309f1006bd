// Stand-in for the engine's WWW: a GET made through the UnityWebRequest stand-in; images are not decoded (art is a blank placeholder).
using System;
using UnityEngine.Networking;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        readonly UnityWebRequest request;
        readonly AsyncOperation operation;

        public WWW(string url)
        {
            request = UnityWebRequest.Get(url);
            operation = request.SendWebRequest();
        }

        public override bool keepWaiting => !operation.isDone;
        public string error => operation.isDone ? request.error : null;
        public Texture2D texture => new Texture2D(8, 8);

        // The downloaded bytes are not decoded, so the texture keeps its blank content.
        public void LoadImageIntoTexture(Texture2D texture) { }

        public void Dispose() => request.Dispose();

        public static string EscapeURL(string s) => s == null ? null : Uri.EscapeDataString(s);
    }
}
