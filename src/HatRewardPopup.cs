/*
 * Shows the hat that was just collected and pays its reward. Show fills in the title, image,
 * description and reward text, and keeps the reward values and hat id in fields. It reveals the
 * close button only after minTimeShow seconds. GetReward reads those fields, so it must follow a
 * Show call; it adds coins, records the hat, reports the hat score, queues the hat for sharing and
 * adds the raw prestige-coin reward.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HatRewardPopup : MonoBehaviour
{
    [SerializeField] Text titleText;
    [SerializeField] TELRANOR.FormatedText rewardValueText;
    [SerializeField] Image hatImage;
    [SerializeField] Text hatDescriptionText;
    [SerializeField] GameObject closeButton;

    [SpaceAttribute]
    [SerializeField] float minTimeShow = 1;

    double currentRewardValue;
    int currentHatScore;
    int currentHatId;
    long currentRawPresCoinsReward; 

    public void Show (int hatId)
    {
        gameObject.SetActive(true);
        // Hidden until the ShowCloseButton coroutine has waited minTimeShow seconds of scaled
        // time.
        closeButton.SetActive(false);

        var hatInfo = Entry.Instance.hatsSetting.hats[hatId];

        this.currentHatId = hatId;
        currentHatScore = Entry.Instance.hatsSetting.GetScore(hatId);

        // Name and score together, as "Cap (20)" for a hat named Cap with score 20.
        titleText.text = string.Format("{0} ({1})", hatInfo.name, currentHatScore);
        hatImage.sprite = hatInfo.sprite;
        hatDescriptionText.text = hatInfo.description;
        currentRewardValue = hatInfo.GetRewardValue();
        rewardValueText.SetText(BigNumberStringUnited.ToLargeNumberString(currentRewardValue));
        currentRawPresCoinsReward = hatInfo.RawPresCoinsReward;

        StartCoroutine(ShowCloseButton());
    }

    public void GetReward()
    {
        PlayerData playerData = Entry.Instance.playerDataObject.Data;
        playerData.AddCoins(currentRewardValue);
        Entry.Instance.collectedCoinsEffect.CollectCoins(currentRewardValue); //Play effect after add coins to get exact coins on screen amount.
        playerData.AddHat(currentHatId, 1);
        MultiLeaderboard.ReportHatScoreToLeaderboards();

        //share hat
        SharableCenter.TryAddSharableContent(Entry.Instance.sharableContentBuilder.CollectedHat(currentHatId)); 

        Entry.Instance.addRawPresCoinsEffect.AddRawPresCoins(currentRawPresCoinsReward);
    }

    IEnumerator ShowCloseButton()
    {
        yield return new WaitForSeconds(minTimeShow);
        closeButton.SetActive(true);
    }
}
