using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows a weapon's level as stars and a rank: one star per GameBalance.LevelsPerStar levels,
/// GameConst.MaxWeaponStars stars fill a rank, and the rank stops at GameConst.MaxWeaponRank with
/// every star lit.
/// </summary>
public class WeaponRankView : MonoBehaviour {
    [SerializeField]
    private List<GameObject> stars = new List<GameObject> ();

    /// <summary>
    /// One object per rank, from rank 0 to MaxWeaponRank; only the current one is active.
    /// </summary>
    [SerializeField]
    private List<GameObject> ranks = new List<GameObject> ();

    /// <summary>
    /// The cards say whether a level is shown silently; the view shows it the same either way.
    /// </summary>
    public void SetLevel (long level, bool silent) {
        long starsCount = level / GameBalance.LevelsPerStar;
        int rank = (int)Math.Min (starsCount / GameConst.MaxWeaponStars, GameConst.MaxWeaponRank);
        int litStars = rank == GameConst.MaxWeaponRank ? GameConst.MaxWeaponStars : (int)(starsCount % GameConst.MaxWeaponStars);

        for (int i = 0; i < this.stars.Count; i++)
            this.stars[i].SetActiveExtend (i < litStars);

        for (int i = 0; i < this.ranks.Count; i++)
            this.ranks[i].SetActiveExtend (i == rank);
    }
}
