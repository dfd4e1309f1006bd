/*
 * Fetches the current date and time from a web service on Awake and keeps them in statics for
 * other components. A failed request or an unparseable body schedules a retry after RetryInterval
 * real seconds. A successful fetch stores the time, sets LastUpdated and raises OnUpdated. The
 * isUpdating flag stops requests from overlapping.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class InternetTime : MonoBehaviour
{
    const string DateTimeService = "https://games.example/services/datetime.php";
    const float RetryInterval = 120f;

    public static event Action OnUpdated;

    public static DateTime UpdatedDateTime
    {
        get
        {
            if(LastUpdated < 0f)
            {
                // Reading this before the first successful fetch throws, so callers check
                // LastUpdated first or wait for OnUpdated.
                throw new Exception("InternetTime never updated");
            }

            return updatedDateTime;
        }
    }

    /// <summary>
    /// -1 until the first successful fetch, then the game time plus one.
    /// </summary>
    public static float LastUpdated { get; private set; } = -1f;

    static bool isUpdating = false;
    static DateTime updatedDateTime;

    [Header("Test")]
    [SerializeField] bool test_useTestDate = false;
    [SerializeField] string test_testDate;

    public void Awake()
    {
        TryUpdateNow();
    }

    public bool TryUpdateNow()
    {
        if (isUpdating)
        {
            return false;
        }

        StartCoroutine(UpdateDateTime());

        return true;
    }

    IEnumerator UpdateDateTime()
    {
        // Stays set for the whole request; TryUpdateNow returns false while it is set.
        isUpdating = true;
        using (UnityWebRequest webRequest = UnityWebRequest.Get(DateTimeService))
        {
            yield return webRequest.SendWebRequest();

            if (webRequest.isNetworkError || webRequest.isHttpError)
            {
                // The retry coroutine runs on this component, so it stops if this object is
                // deactivated or destroyed.
                StartCoroutine(RetryUpdate());
                Debug.LogWarningFormat("InternetTime update error: {0}", webRequest.error);
            }
            else
            {
                // A body that can't be parsed signals no update and keeps the earlier time; it is retried.
                if(ProcessDateTimeResult(webRequest.downloadHandler.text))
                {
                    // Adding 1 keeps the value above zero even when Time.time is 0, which
                    // DailyRewardTracker's check of 0 or less relies on.
                    LastUpdated = Time.time + 1f;
                    OnUpdated?.Invoke();
                }
                else
                {
                    StartCoroutine(RetryUpdate());
                }
            }
        }

        isUpdating = false;
    }

    IEnumerator RetryUpdate()
    {
        yield return new WaitForSecondsRealtime(RetryInterval);
        TryUpdateNow();
    }

    bool ProcessDateTimeResult(string dateTimeResult)
    {
        // TryParse reads the body using the current culture's date formats.
        bool success = DateTime.TryParse(dateTimeResult, out DateTime dateTime);
        if (success)
        {
            updatedDateTime = dateTime;
        }

        return success;
    }
}
