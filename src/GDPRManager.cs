using UnityEngine;

/// <summary>
/// Keeps the player's data-use consent in PlayerPrefs. Asked turns true once a choice is stored.
/// </summary>
public static class GDPRManager {
    private const string ConsentKey = "GDPRConsent";

    public static bool Asked => PlayerPrefs.HasKey (ConsentKey);

    public static bool IsConsent {
        get => PlayerPrefs.GetInt (ConsentKey, 0) == 1;
        set {
            PlayerPrefs.SetInt (ConsentKey, value ? 1 : 0);
            PlayerPrefs.Save ();
        }
    }
}
