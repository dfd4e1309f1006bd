/*
 * Drives next and previous buttons that scroll a ball list to the nearest corrupted ball outside
 * the visible range. It keeps a sorted list of corrupted ball ids, built from player data in Awake
 * and updated by the corruption and recovery events. Scroller cell indices are one ahead of ball
 * ids, so visible indices are reduced by one before comparing, and the target id is increased by
 * one before jumping. Update shows each button only when a corrupted ball lies beyond that edge.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;
using UnityEngine.SceneManagement;

public class BallsCorruptionNavigator : MonoBehaviour
{
    [SerializeField]
    private GameObject nextButton;
    [SerializeField]
    private GameObject previousButton;

    [SerializeField]
    private EnhancedScroller scroller;
    /// <summary>
    /// This list stays sorted in ascending order, which GoNext, GoPrevious and UpdateButtons depend
    /// on when they read the first and last entries.
    /// </summary>
    private List<int> corruptedBalls = new List<int>();

    public void Awake()
    {
        nextButton.SetActiveExtend(false);
        previousButton.SetActiveExtend(false);

        InitCorruptedBalls();
        Resetter.OnReset += Resetter_OnReset;
        PlayerData.OnBallCorrupted += PlayerData_OnBallCorrupted;
        PlayerData.OnBallRecovered += PlayerData_OnBallRecovered;
    }

    public void OnDestroy()
    {
        Resetter.OnReset -= Resetter_OnReset;
        PlayerData.OnBallCorrupted -= PlayerData_OnBallCorrupted;
        PlayerData.OnBallRecovered -= PlayerData_OnBallRecovered;
    }

    public void Update()
    {
        UpdateButtons();
    }

    public void GoNext()
    {
        int currentEndIndex = scroller.EndCellViewIndex - 1;
        int nextIndex = -1;

        // The forward scan finds the smallest corrupted id past the last visible one. If there is
        // none, nextIndex stays -1 and no jump happens.
        for (int i = 0; i < corruptedBalls.Count; i++)
        {
            if (corruptedBalls[i] > currentEndIndex)
            {
                nextIndex = corruptedBalls[i];
                break;
            }
        }

        if (nextIndex >= 0)
        {
            scroller.JumpToDataIndex(nextIndex + 1, 0.5f, 0.5f);
        }
    }

    public void GoPrevious ()
    {
        int currentStartIndex = scroller.StartCellViewIndex - 1;
        int previousIndex = -1;

        // The backward scan finds the largest corrupted id before the first visible one.
        for (int i = corruptedBalls.Count - 1; i >= 0; i--)
        {
            if (corruptedBalls[i] < currentStartIndex)
            {
                previousIndex = corruptedBalls[i];
                break;
            }
        }

        if (previousIndex >= 0)
        {
            scroller.JumpToDataIndex(previousIndex + 1, 0.5f, 0.5f);
        }
    }

    private void UpdateButtons ()
    {
        if (corruptedBalls.Count == 0)
        {
            nextButton.SetActiveExtend(false);
            previousButton.SetActiveExtend(false);
            return;
        }

        int currentStartIndex = scroller.StartCellViewIndex - 1;
        int currentEndIndex = scroller.EndCellViewIndex - 1;

        // The next button shows only if the last corrupted id lies past the visible end, and the
        // previous button only if the first lies before the visible start.
        nextButton.SetActiveExtend(currentEndIndex < corruptedBalls[corruptedBalls.Count - 1]);
        previousButton.SetActive(currentStartIndex > corruptedBalls[0]);
    }

    private void PlayerData_OnBallRecovered(int ballId)
    {
        corruptedBalls.Remove(ballId);
    }

    /// <summary>
    /// This is a sorted insert: the id goes before the first larger id, or at the end when it is
    /// larger than all of them. An id that is already present is added again next to its copy.
    /// </summary>
    private void PlayerData_OnBallCorrupted(int ballId, int themeId)
    {
        if (corruptedBalls.Count == 0)
        {
            corruptedBalls.Add(ballId);
        }
        else
        {
            for (int i = 0; i < corruptedBalls.Count; i++)
            {
                if (corruptedBalls[i] > ballId)
                {
                    corruptedBalls.Insert(i, ballId);
                    break;
                }
                else if (i == corruptedBalls.Count - 1)
                {
                    corruptedBalls.Add(ballId);
                    break;
                }
            }
        }
    }

    private void Resetter_OnReset()
    {
        nextButton.SetActiveExtend(false);
        previousButton.SetActiveExtend(false);
        corruptedBalls.Clear();
    }

    private void InitCorruptedBalls()
    {
        PlayerData playerData = Entry.Instance.playerDataObject.Data;
        for (int i = 0; i < playerData.BallsCount; i++)
        {
            if (playerData.IsBallCorrupted(i))
            {
                corruptedBalls.Add(i);
            }
        }
    }
}
