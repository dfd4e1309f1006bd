/*
 * Keeps two static bonus values for no-ads packs in sync with Unity Remote Settings and shows them
 * in two formatted text fields. Awake fetches and displays them once, then subscribes so that each
 * RemoteSettings.Updated fetches and displays again. OnDestroy removes the handler. Other code
 * reads the current values through the static properties.
 */
using FMod;
using SL;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

public class NoAdsStore : MonoBehaviour {

    // RemoteSetting의 Key 값
    private const string NoAdsBonusValueRemoteKeyPack_2 = "NoAdsBonusPack_2";
    private const string NoAdsBonusValueRemoteKeyPack_3 = "NoAdsBonusPack_3";

    


    [Space]
    [SerializeField]
    private int defaultNoAdsBonusValuePack_2 = 0;
    [SerializeField]
    private int defaultNoAdsBonusValuePack_3 = 0;

    [Header("UI")]
    [SerializeField]
    private TELRANOR.FormatedText noAdsBonusValueTextPack_2;
    [SerializeField]
    private TELRANOR.FormatedText noAdsBonusValueTextPack_3;

    /// <summary>
    /// Static, so other code can read them without a reference; every fetch overwrites both.
    /// </summary>
    public static int NoAdsBonusValuePack_2 { get; private set; }
    public static int NoAdsBonusValuePack_3 { get; private set; }



    public void Awake() {
        FetchValues();
        DisplayValues();

        // 원격 설정 값이 변경될 때 이벤트 핸들
        RemoteSettings.Updated += RemoteSettings_Updated;

    }

    public void OnDestroy() {
        RemoteSettings.Updated -= RemoteSettings_Updated;
    }

    // RemoteSettings에 설정된 데이터를 가져오는 핸들러 
    private void RemoteSettings_Updated() {
        FetchValues();
        DisplayValues();
    }

    // RemoteSettings에 설정된 데이터를 가져온다.
    private void FetchValues() {
        // RemoteSetting - Key에 해당되는 데이터 가져옴
        // RemoteSetting에 데이터가 없을때는 현재 값으로 설정한다.
        NoAdsBonusValuePack_2 = RemoteSettings.GetInt(NoAdsBonusValueRemoteKeyPack_2, NoAdsBonusValuePack_2);
        // With the current value as the fallback, a key missing from a later update keeps the last
        // fetched value; on the first fetch that fallback is the static's starting value of 0.
        NoAdsBonusValuePack_3 = RemoteSettings.GetInt(NoAdsBonusValueRemoteKeyPack_3, NoAdsBonusValuePack_3);
    }

    // 데이터를 UI에 적용
    private void DisplayValues() {
        // Both texts are refreshed together after each fetch.
        noAdsBonusValueTextPack_2.SetText(NoAdsBonusValuePack_2.ToString());
        noAdsBonusValueTextPack_3.SetText(NoAdsBonusValuePack_3.ToString());
    
     }
}
