/*
 * Lays mines out on a grid that splits the PlayField into mineColumns × mineRows equal cells.
 * Awake runs Init at once if PlayField is ready, or else waits for its static OnInited event. Init
 * builds the grid and a list of every free cell, then spawns the first mines. SpawnNewMine takes a
 * random free cell and places the mine at a random offset inside it. RemoveMine, called by a Mine
 * as it disappears, returns the cell, and Update calls SpawnMinesAccordingToCurrentPlayerLevel
 * whenever the live count is zero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


[Obsolete]
public partial class MineField : MonoBehaviour {

    //CONSTANTS---------------------

    //SERIALIZABLE FIELDS-----------
    [Header("Mine matrix")]
    [SerializeField]
    private int mineRows;
    [SerializeField]
    private int mineColumns;
    [Header("Mine cell size")]
    [SerializeField]
    private float mineWidth;
    [SerializeField]
    private float mineHeight;
    [Space]
    [SerializeField]
    private Mine minePrototype;

    [Header("TEST")]
    [SerializeField]
    private int test_spawnAmount = 1;
    [SerializeField]
    private float test_coinsValue = 10;

    //NON_SERIALIZABLE FIELDS
    private Vector3 playFieldPosition;
    private float mineCellWidth;
    private float mineCellHeight;
    private Vector3 mineFieldTopLeft;
    // left->right , top->bottom
    private List<List<Mine>> mines;
    // left->right , top->bottom
    private List<Vector2> availableSlots;
    /// <summary>
    /// Live mine count, raised in SpawnNewMine and lowered in RemoveMine; Update respawns when it
    /// reaches zero.
    /// </summary>
    private int minesCount;


    //PROPERTES---------------------

    //UNITY_METHODS-----------------
    public void Awake() {
        // Init runs exactly once, either here or from the OnInited handler.
        if (Entry.Instance.playField.Inited) {
            Init();
        } else {
            PlayField.OnInited += PlayField_OnInited;
        }
    }

    //HANDLERS----------------------
    private void PlayField_OnInited() {
        // Unsubscribing before Init keeps a repeat of the static event from initializing the field
        // again.
        PlayField.OnInited -= PlayField_OnInited;
        Init();
    }

    //MEMBERS-----------------------
    private void Init() {
        PlayField playField = Entry.Instance.playField;
        playFieldPosition = playField.transform.position;
        // Cells split the field evenly: a field 10 wide with 5 columns gives cells 2 wide.
        mineCellWidth = playField.Width / mineColumns;
        mineCellHeight = playField.Height / mineRows;

        // mine 행렬 ~ List<List>
        mines = new List<List<Mine>>();
        // The outer list is indexed by column (x) and the inner by row (y), matching how
        // RemoveMine reads the slot Vector2.
        for (int i = 0; i < mineColumns; i++) {
            var column = new List<Mine>();
            for (int j = 0; j < mineRows; j++) {
                column.Add(null);
            }
            mines.Add(column);
        }

        // Every cell starts free; a 3-column, 2-row grid yields (0,0), (0,1), (1,0), (1,1), (2,0),
        // (2,1).
        availableSlots = new List<Vector2>();
        for (int i = 0; i < mineColumns; i++) {
            for (int j = 0; j < mineRows; j++) {
                availableSlots.Add(new Vector2(i, j));
            }
        }

        // The field's world top-left corner is its center moved left by half the width and up by
        // half the height; cell offsets grow right in x and down in y from here.
        mineFieldTopLeft = playField.transform.position + new Vector3(-playField.HalftWidth, playField.HalftHeight, 0);

        SpawnMinesAccordingToCurrentPlayerLevel();
    }

    public void Update() {

        // Checked every frame, so the field refills as soon as the last mine is removed.
        if (minesCount <= 0) {
            SpawnMinesAccordingToCurrentPlayerLevel();
        }
    }

    public bool SpawnNewMine(float coinsAmount) {
        // Returns false without spawning when every cell is taken.
        if (availableSlots.Count == 0) {
            return false;
        }

        int slotIndex = UnityEngine.Random.Range(0, availableSlots.Count);
        Vector2 slot = availableSlots[slotIndex];
        Mine newMine = Instantiate(minePrototype);
        var topLeft = GetRandomMineTopLeft(slot);

        newMine.StartWith(coinsAmount, slot, topLeft, this);

        // Taking the slot out of the free list keeps it from being picked again until RemoveMine
        // adds it back.
        availableSlots.RemoveAt(slotIndex);

        ++minesCount;

        return true;
    }

    public void RemoveMine(Mine mine) {
        var slot = mine.MineCellPos;
        // Clears the grid entry and returns the cell to the free list so a later spawn can reuse
        // it.
        mines[(int)slot.x][(int)slot.y] = null;
        availableSlots.Add(slot);

        --minesCount;
    }

    private Vector3 GetRandomMineTopLeft(Vector2 mineCellPos) {
        Vector3 mineCellTopLeft = GetMineCellTopLeft(mineCellPos);

        // The mine's own size is taken off the cell so it stays inside: a cell 2 wide with a mine
        // 1.5 wide allows x from the cell's left edge to left + 0.5, and y runs downward by the
        // same kind of slack.
        float xPos = UnityEngine.Random.Range(mineCellTopLeft.x, mineCellTopLeft.x + (mineCellWidth - mineWidth));
        float yPos = UnityEngine.Random.Range(mineCellTopLeft.y, mineCellTopLeft.y - (mineCellHeight - mineHeight));

        return new Vector3(xPos, yPos, mineCellTopLeft.z);
    }

    private Vector3 GetMineCellTopLeft(Vector2 mineCellPos) {
        // The column index moves right and the row index moves down (negative y) from the field's
        // top-left.
        return mineFieldTopLeft + new Vector3(mineCellPos.x * mineCellWidth, -mineCellPos.y * mineCellHeight, 0);
    }

    [ContextMenu("Test_SpanwMines")]
    private void Test_SpanwMines() {
        // Inspector helper; once the slots run out, the remaining calls return false and spawn
        // nothing.
        for (int i = 0; i < test_spawnAmount; i++) {
            SpawnNewMine(test_coinsValue);
        }
    }

}
