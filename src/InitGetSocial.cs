/*
 * Initializes the GetSocial SDK on request and tells subscribers when it is ready. Awake stores
 * the scene instance and waiting screen in statics and, if an earlier session asked for it, starts
 * initialization silently. TryInitGetSocial registers OnInited, calls Init, may show the waiting
 * screen and starts a timeout. Success, a global SDK error during initialization, or the timeout
 * each end the attempt by clearing isInProcess and hiding the screen.
 */
using System.Collections;
using GetSocialSdk.Core;
using UnityEngine;

public class InitGetSocial : MonoBehaviour
{
    private const float TimeOut = 15f;
    private const string AutoInitKey = "AutoInitGetSocial";

    /// <summary>
    /// The first read loads the stored flag; the setter writes PlayerPrefs only when the value
    /// changes.
    /// </summary>
    public static bool AutoInitNextTime
    {
        get
        {
            TryInitSelf();
            return autoInitNextTime;
        }
        set
        {
            if (autoInitNextTime != value)
            {
                autoInitNextTime = value;

                PlayerPrefs.SetInt(AutoInitKey, value ? 1 : 0);
                PlayerPrefs.Save();

            }
        }
    }
    private static bool autoInitNextTime;
    private static bool inited;
    private static bool isInProcess;
    private static bool initedSelf;
    public static bool IsInited
    {
        get
        {
            return inited;
        }
    }

    public static event System.Action OnInitedGetSocial;
    public static event System.Action OnInitedGetSocialOnce;

    [SerializeField]
    private GameObject waitingScreen;
    private static GameObject _waitingScreen;

    private static InitGetSocial instance;

    public void Awake()
    {
        instance = this;
        _waitingScreen = waitingScreen;

        TryInitSelf();

        if (AutoInitNextTime)
        {
            TryInitGetSocial(true);
        }
    }

    private void StartInitTimeOut()
    {
        // Stopping earlier coroutines keeps only one timeout running, for the newest attempt.
        StopAllCoroutines();
        StartCoroutine(StartInitTimeOutCoroutine());
    }
    private IEnumerator StartInitTimeOutCoroutine()
    {
        // This is a realtime wait, so the 15 seconds pass even when the time scale is 0.
        yield return new WaitForSecondsRealtime(TimeOut);

        if (isInProcess && !inited)
        {
            AbortIniting();
        }
    }

    public static void TryInitGetSocial(bool silent = false)
    {
        TryInitSelf();

        if (inited || isInProcess)
        {
            return;
        }

        isInProcess = true;
        GetSocial.WhenInitialized(OnInited);
        GetSocial.Init();
        if (!silent)
        {
            _waitingScreen?.gameObject.SetActiveExtend(true);
        }

        // An InitGetSocial must have run Awake first, since the timeout coroutine runs on that
        // instance.
        instance.StartInitTimeOut();
    }
    private static void OnInited()
    {
        isInProcess = false;
        inited = true;
        _waitingScreen?.gameObject.SetActiveExtend(false);

        OnInitedGetSocial?.Invoke();
        OnInitedGetSocialOnce?.Invoke();
        // Once-subscribers are dropped after firing, so each runs for a single successful
        // initialization.
        OnInitedGetSocialOnce = null;

        GetSocial.RegisterForPushNotifications();

        MyAnalytics.LogInitedGetSocial();

        Debug.Log("InitedGetSocial");
    }
    private static void TryInitSelf()
    {
        if (initedSelf)
        {
            return;
        }

        autoInitNextTime = PlayerPrefs.GetInt(AutoInitKey, 0) == 1;
        GetSocial.SetGlobalErrorListener(OnGetSocialError);

        initedSelf = true;
    }
    private static void OnGetSocialError(GetSocialError error)
    {
        if (isInProcess && !inited)
        {
            AbortIniting();
        }
    }
    private static void AbortIniting()
    {
        isInProcess = false;
        _waitingScreen?.gameObject.SetActiveExtend(false);
        // Dropping once-subscribers here stops queued actions from firing on a later successful
        // attempt, and clearing isInProcess lets TryInitGetSocial retry.
        OnInitedGetSocialOnce = null;
    }
}
