/*
 * Gift popup after a boss fight, opened by the OnFinishFight event. With fewer than 100 boss coins
 * it shows only the no-gift stage; otherwise it shows the choose stage with box images shuffled.
 * Picking a box spends 100 coins and shows the opening stage, which after a delay gives way to the
 * receiving stage where BossfightRewarder rolls a gift. Collecting the gift pays it out, then
 * reopens the choose stage while 100 or more coins remain, or hides the popup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BossfightRewardPopup : MonoBehaviour
{
  [SerializeField]
  private GameObject popupObject;

  [Header("Stages")]
  [SerializeField]
  private GameObject chooseGiftStage;
  [SerializeField]
  private GameObject openingGiftStage;
  [SerializeField]
  private GameObject receivingGiftStage;
  [SerializeField]
  private GameObject noGiftStage;

  [Space]
  [SerializeField]
  private List<Sprite> giftBoxSprites = new List<Sprite>();

  [SerializeField]
  private List<Image> giftBoxImages = new List<Image>();

  [Header("Opening gift")]
  [SerializeField]
  private Image openingGiftImage;
  /// <summary>
  /// Seconds of scaled time the opening stage stays up before the gift is revealed.
  /// </summary>
  [SerializeField]
  private float openingGiftDuration = 5f;

  [Space]
  [SerializeField]
  private BossfightRewarder bossfightRewarder;

  private PlayerData playerData;

  public void Awake()
  {
    playerData = Entry.Instance.playerDataObject.Data;
    Bossfight.OnFinishFight += Bossfight_OnFinishFight;
  }

  public void OnDestroy()
  {
    Bossfight.OnFinishFight -= Bossfight_OnFinishFight;
  }

  private void Bossfight_OnFinishFight(Bossfight.BossfightResult bossfightResult)
  {
    Show();
  }

  /// <summary>
  /// Called from a box in the choose stage, which SetupStage shows only at 100 or more coins, so
  /// the balance stays non-negative on that path.
  /// </summary>
  public void PickGift(Image image)
  {
    Entry.Instance.playerDataObject.Data.BossCoins -= 100;

    chooseGiftStage.SetActive(false);
    openingGiftStage.SetActive(true);
    // The opening stage reuses the picked box's sprite.
    openingGiftImage.sprite = image.sprite;

    StartCoroutine(CloseOpeningStage());
  }

  public void GetTheGift()
  {
    // Pays out the gift rolled in ShowGift; the balance check below is made after it is paid.
    bossfightRewarder.GetGift();

    if (playerData.BossCoins >= 100)
    {
      Show();
      return;
    }

    popupObject.SetActive(false);
  }

  private IEnumerator CloseOpeningStage()
  {
    yield return new WaitForSeconds(openingGiftDuration);
    ShowReceiveGiftStage();
  }

  private void ShowReceiveGiftStage()
  {
    openingGiftStage.SetActive(false);
    receivingGiftStage.SetActive(true);

    // Rolls and displays the gift only once the opening delay has passed.
    bossfightRewarder.ShowGift();
  }

  [ContextMenu("Show")]
  private void Show()
  {
    popupObject.SetActive(true);

    SetupStage();
  }

  /// <summary>
  /// Exactly one stage object ends up active: no-gift below 100 coins, otherwise choose.
  /// </summary>
  private void SetupStage()
  {
    if (Entry.Instance.playerDataObject.Data.BossCoins < 100)
    {
      noGiftStage.SetActiveExtend(true);

      chooseGiftStage.SetActiveExtend(false);
      openingGiftStage.SetActiveExtend(false);
      receivingGiftStage.SetActiveExtend(false);
      return;
    }

    noGiftStage.SetActiveExtend(false);

    chooseGiftStage.SetActiveExtend(true);
    openingGiftStage.SetActiveExtend(false);
    receivingGiftStage.SetActiveExtend(false);

    SetupBoxImages();
  }

  /// <summary>
  /// Each image draws a different sprite, removing it from a working copy so none repeats; for
  /// example 4 sprites and 3 images leave one unused. There must be at least as many sprites as
  /// images.
  /// </summary>
  private void SetupBoxImages()
  {
    var possibles = new List<Sprite>(giftBoxSprites);

    for (int i = 0; i < giftBoxImages.Count; i++)
    {
      int id = Random.Range(0, possibles.Count);
      giftBoxImages[i].sprite = possibles[id];
      possibles.RemoveAt(id);
    }
  }
}
