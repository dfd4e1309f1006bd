using UnityEngine;

public partial class MineField {
    [Header("Spawning by player level")]
    [SerializeField]
    private int minMinesCount = 1;
    [SerializeField]
    private int playerLevelsPerExtraMine = 10;
    /// <summary>
    /// A mine holds this many taps' worth of coins.
    /// </summary>
    [SerializeField]
    private float tapsPerMine = 10;

    /// <summary>
    /// One more mine every playerLevelsPerExtraMine levels, e.g. level 25 with 10 gives 3 mines,
    /// each worth tapsPerMine taps at the current tap value. Stops when every cell is taken.
    /// </summary>
    private void SpawnMinesAccordingToCurrentPlayerLevel() {
        PlayerData playerData = Entry.Instance.playerDataObject.Data;
        int minesToSpawn = minMinesCount + (int)(playerData.PlayerLevel / playerLevelsPerExtraMine);
        float coinsValue = (float)(playerData.TapValue * tapsPerMine);

        for (int i = 0; i < minesToSpawn; i++) {
            if (!SpawnNewMine(coinsValue)) {
                break;
            }
        }
    }
}
