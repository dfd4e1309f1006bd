/*
 * Feeds a horizontal EnhancedScroller with a fixed count of equal-width cards: one tap card first,
 * then one card per ball read from the shared ball settings. Start hides both card templates,
 * registers this object as the scroller's data source and reloads the data over several frames. A
 * reset event scrolls the list back to its start, or defers that until the object is next enabled
 * if it is inactive.
 */
using EnhancedUI;
using EnhancedUI.EnhancedScroller;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BallsEnhancedScrollView : MonoBehaviour, IEnhancedScrollerDelegate
{
  [SerializeField]
  private EnhancedScroller enhancedScroller = null;
  [SerializeField]
  private ScrollRect scrollRect = null;
  [SerializeField]
  private EnhancedScrollerCellView tapCard = null;
  [SerializeField]
  private EnhancedScrollerCellView ballCard = null;
  [SerializeField, Space]
  private int initialReloads = 3;
  [SerializeField]
  private float cardWidth;

  /// <summary>
  /// Set when a reset arrives while inactive; OnEnable consumes it once and clears it.
  /// </summary>
  private bool shouldResetPositionOnEnable;

  public void Start()
  {
    tapCard.gameObject.SetActive(false);
    ballCard.gameObject.SetActive(false);

    enhancedScroller.Delegate = this;
    // The coroutine runs on the shared Entry object, so it keeps running even if this view is
    // deactivated during those frames.
    Entry.Instance.StartCoroutine(Reload());


    Resetter.OnAfterReset += Resetter_OnAfterReset;
  }

  public void OnDestroy()
  {
    Resetter.OnAfterReset -= Resetter_OnAfterReset;
  }

  [ContextMenu("OnEnable")]
  public void OnEnable()
  {
    if (shouldResetPositionOnEnable)
    {
      // Safe to start here because OnEnable runs only once the object is active.
      StartCoroutine(ResetPosition());
      shouldResetPositionOnEnable = false;
    }
  }

  private IEnumerator ResetPosition()
  {
    // The position is written only at the end of the frame in which the object was re-enabled.
    yield return new WaitForEndOfFrame();

    scrollRect.horizontalNormalizedPosition = 0;
  }

  private void Resetter_OnAfterReset()
  {
    if (!gameObject.activeInHierarchy)
    {
      shouldResetPositionOnEnable = true;
      return;
    }
    scrollRect.horizontalNormalizedPosition = 0;
  }

  private IEnumerator Reload()
  {
    for (int i = 0; i < initialReloads; i++)
    {
      yield return new WaitForEndOfFrame();
      enhancedScroller.ReloadData();
    }
  }
  
  /// <summary>
  /// Data index 0 is the tap card, and every later index maps to ball id dataIndex - 1; for example
  /// dataIndex 5 shows Balls[4]. With 28 cells the ball ids run 0 to 26, so the settings list needs
  /// at least 27 entries.
  /// </summary>
  public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
  {
    if (dataIndex == 0)
    {
      EnhancedScrollerCellView cellView = scroller.GetCellView(tapCard);
      // Copies of a deactivated template start inactive, so each returned view is switched on.
      cellView.gameObject.SetActive(true);

      (cellView as CardTap).StartNewCycle();

      return cellView;
    }

    var cardBall = scroller.GetCellView(ballCard) as CardBall;
    cardBall.gameObject.SetActive(true);

    int ballId = dataIndex - 1;
    var info = Entry.Instance.ballsSetting.Balls[ballId];
    cardBall.TitleText.text = info.name;
    cardBall.BallSprite = info.sprite;
    cardBall.BallLockedIcon.sprite = info.sprite;
    cardBall.BallId = ballId;

    // The card's fields are filled first, then it is initialised and refreshed in this order.
    cardBall.TryInit();
    cardBall.Refresh(true);
    cardBall.StartNewCycle();
    return cardBall;
  }

  public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
  {
    return cardWidth;
  }

  /// <summary>
  /// Fixed count: one tap card plus 27 ball cards.
  /// </summary>
  public int GetNumberOfCells(EnhancedScroller scroller)
  {
    return 28;
  }
}
