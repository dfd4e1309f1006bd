/*
 * Holds the configured stickman types and picks the next one to spawn. On first use it stamps each
 * entry with its list index as Id. GetNextStickman keeps only the entries whose availability rules
 * pass and makes a weighted random pick, falling back to the first entry when none qualify.
 * StickmanInfo bundles each type's prefab, display data, availability conditions, health factor,
 * sharing settings and summon cost.
 */
using System;
using System.Collections.Generic;
using TELRANOR;
using UnityEngine;
using UnityEngine.UI;

public class StickmanPrototypesManager : MonoBehaviour {
    [SerializeField]
    private List<StickmanInfo> stickmans = new List<StickmanInfo> ();

    public List<StickmanInfo> Stickmans {
        get { return this.stickmans; }
        private set { this.stickmans = value; }
    }

    [Header ("Test")]
    [SerializeField]
    private bool test_useForcedStickman;
    [SerializeField]
    private int test_forcedStickmanId;

    private bool inited;

    private List<StickmanInfo> availableStickmans = new List<StickmanInfo>();

    public void Awake () {
        this.TryInit ();
    }

    private void TryInit () {
        // Guarded so the getters can call it before Awake without stamping indices twice.
        if (this.inited)
            return;

        this.AssignIndices ();
        this.inited = true;
    }

    private void AssignIndices () {
        for (int i = 0; i < this.Stickmans.Count; i++) {
            // StickmanInfo is a struct, so SetId changes a copy. The returned copy must be stored
            // back into the list for the Id to stick.
            this.Stickmans[i] = this.Stickmans[i].SetId (i);
        }
    }

    public StickmanInfo GetStickmanInfo (int id) {
        this.TryInit ();

        // id is a list index; an id out of range throws.
        return this.Stickmans[id];
    }

    public StickmanInfo GetNextStickman () {
        this.TryInit ();

        // The same list is reused on each call instead of allocating a new one.
        this.availableStickmans.Clear ();

        for (int i = 0; i < this.Stickmans.Count; i++) {
            if (this.Stickmans[i].IsAvailable)
                this.availableStickmans.Add (this.Stickmans[i]);
        }

        if (this.availableStickmans.Count <= 0)
            return this.Stickmans[0];

        return Weighter.PickOne (this.availableStickmans);
    }
}

[Serializable]
public struct StickmanInfo : IWeighted {
    public string name;
    public Stickman prototype;

    [Space]
    public Sprite icon;
    public Color iconColor;

    [Space]
    public Sprite thumbnail;

    [Space, Multiline]
    public string description;

    [Header ("Available Condition")]
    [SerializeField]
    private float weight;
    [SerializeField]
    private int minKills;
    [SerializeField]
    private int minLevels;
    [SerializeField]
    private bool notAvailableWhenInLuckyWheel;

    [Header ("Max health modifier")]
    [SerializeField]
    private float maxHealthFactor;

    [Header ("Sharing")]
    [SerializeField]
    private bool sharable;
    [SerializeField]
    private string sharingImageUrl;

    [Space]
    [SerializeField]
    private int summonCost;

    /// <summary>
    /// Not serialized, so it is assigned at runtime by the manager rather than kept with the asset.
    /// </summary>
    [NonSerialized]
    private int id;
    public int Id {
        get { return this.id; }
        private set { this.id = value; }
    }

    public float Weight => this.weight;

    public bool IsAvailable {
        get {
            var playerData = Entry.Instance.playerDataObject.Data;
            // Needs both enough kills and a high enough level. For example, minKills 10 with
            // minLevels 3 rejects a player with 20 kills at level 2.
            if (playerData.StickmanKilledCount < this.minKills || playerData.PlayerLevel < this.minLevels)
                return false;

            // Optionally excluded while the lucky wheel spinner component is active and enabled.
            if (this.notAvailableWhenInLuckyWheel && Entry.Instance.luckyWheelSpinner.isActiveAndEnabled)
                return false;

            return true;
        }
    }

    public bool Sharable {
        get { return this.sharable; }
        set { this.sharable = value; }
    }

    public string SharingImageUrl {
        get { return this.sharingImageUrl; }
        set { this.sharingImageUrl = value; }
    }

    /// <summary>
    /// A cost of zero or more counts as summonable; a negative cost marks a type that cannot be
    /// summoned.
    /// </summary>
    public bool Summonable => this.summonCost >= 0;

    public int SummonCost => this.summonCost;

    /// <summary>
    /// Modifies this copy and returns it, so the caller must keep the returned value.
    /// </summary>
    public StickmanInfo SetId (int id) {
        this.id = id;
        return this;
    }

    public double GetCustomHealth (double defaultMaxHealth) {
        // For example, a default of 1000 with factor 1.5 gives 1500; a factor left at 0 gives 0.
        return defaultMaxHealth * this.maxHealthFactor;
    }
}
