/*
 * Shows and handles the corrupted state of one ball. SetBallId binds the ball, reads its recover
 * progress and theme from player data, and subscribes once to corruption events. A progress of 0
 * or more shows the matching theme, and a negative value means the ball is healthy. Each pointer
 * down adds recoverPerTap and writes the progress back to player data. Events for other ball ids
 * are ignored.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class BallCorruptionController : MonoBehaviour, IPointerDownHandler
{
    [SerializeField] private float recoverPerTap = 0.05f;

    [Header("Event")]
    [SerializeField] private UnityEvent onCorrupted = default;
    [SerializeField] private UnityEvent onTap = default;
    [SerializeField] private UnityEvent onRecovered = default;

    [Space][SerializeField] private List<BallCorruptionTheme> themes = default;


    /// <summary>
    /// Stays -1 until SetBallId; events compare against it, so an unbound controller ignores them.
    /// </summary>
    private int ballId = -1;
    private int themeId;
    private float recoverProgress;
    private PlayerData playerData;
    private BallCorruptionTheme currentTheme;
    bool listenedToEvents;
    bool setId;

    public void SetBallId(int ballId)
    {
        this.ballId = ballId;
        Refresh();
        TryListenToEvents();
        setId = true;
    }

    private void TryListenToEvents()
    {
        if (listenedToEvents)
        {
            return;
        }

        PlayerData.OnBallCorrupted += PlayerData_OnBallCorrupted;
        PlayerData.OnBallRecovered += PlayerData_OnBallRecovered;

        listenedToEvents = true;
    }

    private void UnlistenToEvents()
    {
        if (!listenedToEvents)
        {
            return;
        }
        PlayerData.OnBallCorrupted -= PlayerData_OnBallCorrupted;
        PlayerData.OnBallRecovered -= PlayerData_OnBallRecovered;
        listenedToEvents = false;
    }

    private void OnDestroy()
    {
        UnlistenToEvents();
    }

    private void HandleTap()
    {
        recoverProgress += recoverPerTap;
        // With 0.05 per tap, progress climbs from 0 in steps of 0.05. Once it reaches 1 it becomes
        // -1, the healthy value, and no tap effects play.
        if (recoverProgress >= 1f)
        {
            recoverProgress = -1f;
        }
        else
        {
            UpdateTheme();
            currentTheme.HandleTap();
            onTap?.Invoke();
        }
        // Progress is stored on every tap, including the final -1.
        playerData.SetBallRecoverProgress(ballId, recoverProgress);
    }

    private void PlayerData_OnBallCorrupted(int ballId, int themeId)
    {
        if (ballId != this.ballId)
        {
            return;
        }
        Refresh();
    }

    private void PlayerData_OnBallRecovered(int ballId)
    {
        if (ballId != this.ballId)
        {
            return;
        }
        HideAllThemes();
        // Called on the theme that was showing, before Refresh hides or replaces it.
        currentTheme.HandleRecovered();
        onRecovered?.Invoke();
        Refresh();
    }

    private void Refresh()
    {
        // Player data is fetched here, so SetBallId must run before a tap uses it.
        playerData = Entry.Instance.playerDataObject.Data;
        playerData.GetBallCorruptionInfo(ballId, out recoverProgress, out themeId);

        HideAllThemes();
        if (recoverProgress >= 0)
        {
            onCorrupted?.Invoke();
            // The themeId from player data is used directly as an index into the inspector list.
            currentTheme = themes[themeId];
            currentTheme.gameObject.SetActiveExtend(true);
            InitCurrentTheme();
            UpdateTheme();
        }
    }

    private void HideAllThemes()
    {
        foreach (var theme in themes)
        {
            theme.gameObject.SetActiveExtend(false);
        }
    }

    private void UpdateTheme()
    {
        currentTheme.SetRecoverProgress(recoverProgress);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        HandleTap();
    }

    private void InitCurrentTheme()
    {
        var balls = Entry.Instance.ballsSetting.Balls;
        // The ball's name comes from the balls setting at the same index as ballId.
        var ballInfo = balls[ballId];
        currentTheme.SetBallName(ballInfo.name);
    }
}
