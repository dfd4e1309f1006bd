/*
 * Reads the ad-coin amount of three store packs from RemoteSettings, falling back to inspector
 * defaults. It publishes the amounts in static properties and writes them into UI texts. Values
 * are read in Awake and again on every RemoteSettings.Updated event, and the subscription is
 * removed in OnDestroy.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using FMod;
using TELRANOR;

public class AdCoinsStore : MonoBehaviour
{
    private const string AdCoinsValueRemoteKeyPack_1 = "AdCoinsValuePack_1";
    private const string AdCoinsValueRemoteKeyPack_2 = "AdCoinsValuePack_2";
    private const string AdCoinsValueRemoteKeyPack_3 = "AdCoinsValuePack_3";

    [Header("")]
    [SerializeField] private int defaultAdCoinsValuePack_1;
    [SerializeField] private int defaultAdCoinsValuePack_2;
    [SerializeField] private int defaultAdCoinsValuePack_3;

    [Header("UI")]
    [SerializeField] private FormatedText adCoinsValueTextPack_1 = null;
    [SerializeField] private FormatedText adCoinsValueTextPack_2 = null;
    [SerializeField] private FormatedText adCoinsValueTextPack_3 = null;


    /// <summary>
    /// These are static, so every instance writes the same three values; they stay zero until some
    /// instance's Awake has run.
    /// </summary>
    public static int AdCoinsValuePack_1 { get; private set; }
    public static int AdCoinsValuePack_2 { get; private set; }
    public static int AdCoinsValuePack_3 { get; private set; }

    public void Awake()
    {
        FetchValues();
        DisplayValues();

        RemoteSettings.Updated += RemoteSettings_Updated;
    }

    public void OnDestroy()
    {
        RemoteSettings.Updated -= RemoteSettings_Updated;
    }

    private void RemoteSettings_Updated()
    {
        FetchValues();
        DisplayValues();
    }

    private void FetchValues()
    {
        // GetInt returns the given default when the key is missing, so each pack gets a value on
        // every fetch.
        AdCoinsValuePack_1 = RemoteSettings.GetInt(AdCoinsValueRemoteKeyPack_1, defaultAdCoinsValuePack_1);
        AdCoinsValuePack_2 = RemoteSettings.GetInt(AdCoinsValueRemoteKeyPack_2, defaultAdCoinsValuePack_2);
        AdCoinsValuePack_3 = RemoteSettings.GetInt(AdCoinsValueRemoteKeyPack_3, defaultAdCoinsValuePack_3);
    }

    private void DisplayValues()
    {
        adCoinsValueTextPack_1.SetText(AdCoinsValuePack_1.ToString());
        adCoinsValueTextPack_2.SetText(AdCoinsValuePack_2.ToString());
        adCoinsValueTextPack_3.SetText(AdCoinsValuePack_3.ToString());
    }
}
