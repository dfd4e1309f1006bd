// Stand-in for Easy Mobile: alerts are logged; a shared image is written into persistentDataPath.
using System.IO;
using UnityEngine;

namespace EasyMobile
{
    public class AlertPopup { }

    public static class NativeUI
    {
        public static AlertPopup Alert(string title, string message)
        {
            Debug.Log("Alert: " + title + ": " + message);
            return new AlertPopup();
        }
    }

    public static class Sharing
    {
        public static void ShareTexture2D(Texture2D tt, string filename, string message)
        {
            string path = Path.Combine(Application.persistentDataPath, filename);
            File.WriteAllBytes(path, tt.EncodeToPNG());
            Debug.Log("Sharing: " + path + " " + message);
        }
    }
}
