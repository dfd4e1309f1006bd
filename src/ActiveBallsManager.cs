/*
 * Shows or hides the ball objects under this component and limits how many periodic balls can be
 * active at once. Awake collects the child Ball components in hierarchy order, gives each its
 * index as its id, and syncs visibility and damage from player data. Player-data and reset events
 * keep that sync up to date. Periodic balls join a queue through AddBallToQueue, and LateUpdate
 * activates a run from the front of the queue that fits a weight budget. FinishBall returns a
 * ball's weight to the budget.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActiveBallsManager : MonoBehaviour
{
    /// <summary>
    /// Weight budget shared by all active periodic balls; TryActivateBalls checks queued balls
    /// against the part of it that is still free.
    /// </summary>
    [SerializeField] private int maxActiveWeight = default;

    private List<PeriodicBall> ballsQueue = new List<PeriodicBall>();
    private List<Ball> balls;
    /// <summary>
    /// Sum of the ActiveWeight of balls that were activated and not yet finished; TryActivateBalls
    /// raises it, FinishBall lowers it, and it is zeroed after a reset.
    /// </summary>
    private int currentActiveWeight;
    private PlayerData playerData;


    public void Awake()
    {
        playerData = Entry.Instance.playerDataObject.Data;
        // The list must exist before ids are assigned and visibility is synced, so these three
        // calls keep this order.
        FillTheList();
        InitBalls();
        UpdateBalls();
        PlayerData.OnBallsChanged += PlayerData_OnBallsChanged;
        Resetter.OnAfterReset += Resetter_OnAfterReset;
        Resetter.OnBeforeReset += Resetter_OnBeforeReset;
        PlayerData.OnBallCorrupted += PlayerData_OnBallCorrupted;
        PlayerData.OnBallRecovered += PlayerData_OnBallRecovered;
    }

    public void OnDestroy()
    {
        PlayerData.OnBallsChanged -= PlayerData_OnBallsChanged;
        Resetter.OnAfterReset -= Resetter_OnAfterReset;
        Resetter.OnBeforeReset -= Resetter_OnBeforeReset;
        PlayerData.OnBallCorrupted -= PlayerData_OnBallCorrupted;
        PlayerData.OnBallRecovered -= PlayerData_OnBallRecovered;
    }

    private void PlayerData_OnBallRecovered(int ballId)
    {
        SetBallEnableState(ballId, true);
    }

    private void PlayerData_OnBallCorrupted(int ballId, int themeId)
    {
        SetBallEnableState(ballId, false);
    }

    private void Resetter_OnBeforeReset()
    {
        DisableAllBalls();
    }

    private void Resetter_OnAfterReset()
    {
        UpdateBalls();
        // Queued balls are dropped without being activated, and the budget starts empty again.
        ballsQueue.Clear();
        currentActiveWeight = 0;
    }

    public void LateUpdate()
    {
        TryActivateBalls();
    }

    public void AddBallToQueue(PeriodicBall periodicBall, bool isFirstQueue)
    {
        if (isFirstQueue)
        {
            // Inserting at the front puts this ball first in line for the next LateUpdate.
            ballsQueue.Insert(0, periodicBall);
            return;
        }

        ballsQueue.Add(periodicBall);
    }

    public void TryRemoveBallFromQueue(PeriodicBall periodicBall)
    {
        // Remove drops one occurrence per call, so looping until it returns false removes every
        // copy of the ball.
        do
        {

        } while (ballsQueue.Remove(periodicBall));
    }

    public void FinishBall(PeriodicBall periodicBall)
    {
        currentActiveWeight -= periodicBall.ActiveWeight;
    }

    private void PlayerData_OnBallsChanged()
    {
        UpdateBalls();
    }

    private void UpdateBalls()
    {
        PlayerData playerData = Entry.Instance.playerDataObject.Data;
        int count = playerData.BallsCount;
        GameBalance gameBalance = Entry.Instance.gameBalance;
        for (int i = 0; i < balls.Count; i++)
        {
            Ball ball = balls[i];
            // An owned ball gets its damage even while hidden, so it hurts once switched on or cleaned.
            if (i < count)
            {
                ball.MaxDamageValue = gameBalance.GetBallCoinsValue(i, playerData.GetBallLevel(i));
            }
            // A ball is shown only if it is owned, enabled and not corrupted; any index at or past
            // BallsCount is always hidden.
            if (i < count && playerData.IsBallEnable(i) && !playerData.IsBallCorrupted(i))
            {
                ball.gameObject.SetActive(true);
            }
            else
            {
                ball.gameObject.SetActive(false);
            }
        }
    }

    private void FillTheList()
    {
        // Passing true includes inactive children, so hidden balls still get ids; the list order
        // sets each ball's id.
        balls = new List<Ball>(GetComponentsInChildren<Ball>(true));
    }

    private void InitBalls()
    {
        for (int i = 0; i < balls.Count; i++)
        {
            balls[i].BallId = i;
        }
    }

    private void TryActivateBalls()
    {
        // Balls are taken strictly from the front, and the loop stops at the first ball that
        // doesn't fit, so a later small ball never skips ahead. The fit test uses RequiredWeight,
        // but ActiveWeight is what gets reserved. Example: budget 10 with 4 in use leaves 6; A
        // (required 3, active 2) fits and sum becomes 2; B (required 5) gives 2+5=7 > 6 and the
        // loop stops, so only A activates and 6 is now in use.
        int deltaWeight = maxActiveWeight - currentActiveWeight;
        int sumWeight = 0;
        int count = 0;
        for (int i = 0; i < ballsQueue.Count; i++)
        {
            int requiredWeight = ballsQueue[i].RequiredWeight;
            if (sumWeight + requiredWeight > deltaWeight)
            {
                break;
            }

            sumWeight += ballsQueue[i].ActiveWeight;
            count++;
        }

        if (count == 0)
        {
            return;
        }

        currentActiveWeight += sumWeight;
        for (int i = 0; i < count; i++)
        {
            ballsQueue[i].Activate();
        }

        // Activated balls leave the queue only after activation, in a single range removal.
        ballsQueue.RemoveRange(0, count);
    }

    public void SwitchBallEnableState(int ballId)
    {
        // The new state is the inverse of the stored player flag, not of the object's active
        // state.
        bool newState = !playerData.IsBallEnable(ballId);
        SetBallEnableState(ballId, newState);
    }

    public void SetBallEnableState(int ballId, bool newEnableState)
    {
        if (ballId == 26)
        {
            return;
        }

        playerData.SetBallEnable(ballId, newEnableState);

        Ball ball = balls[ballId];
        // An inactive object is only switched on, without calling OnSwitchedEnableState; every
        // other case, including disabling, goes through the ball's OnSwitchedEnableState.
        if (newEnableState && !ball.gameObject.activeSelf)
        {
            ball.gameObject.SetActive(true);
        }
        else
        {
            balls[ballId].OnSwitchedEnableState(newEnableState);
        }
    }

    private void DisableAllBalls()
    {
        // Each owned id goes through SetBallEnableState, so the disabled flag is stored in player
        // data for each of them.
        for (int i = 0; i < playerData.BallsCount; i++)
        {
            SetBallEnableState(i, false);
        }
    }
}
