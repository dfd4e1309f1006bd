/*
 * A dice whose chance is zero until the player has killed at least minKillsCount stickmen. After
 * that it is the base chance scaled by mobileFactor.
 */
using UnityEngine;
using UnityEngine.Events;

public class DebrisDice : Dice {
    [Header ("Option")]
    [SerializeField]
    private int minKillsCount = 10;
    [SerializeField]
    private float standaloneFactor = 1f;
    [SerializeField]
    private float mobileFactor = 1f;

    private PlayerData playerData;

    public override float HappeningChance {
        get {
            // Also loaded here, lazily, so the chance can be read before Awake has run.
            if (this.playerData == null)
                this.playerData = Entry.Instance.playerDataObject.Data;

            if (this.playerData.StickmanKilledCount < this.minKillsCount)
                return 0f;

            return base.HappeningChance * this.GetFactor ();
        }
    }

    private float GetFactor () {
        return mobileFactor;
    }

    public void Awake () {
        this.playerData = Entry.Instance.playerDataObject.Data;
    }
}
