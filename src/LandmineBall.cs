/*
 * Lays a field of mines over a grid that covers the play field. Init must run first: it registers
 * the mine prototype, divides the play field into mineColumns by mineRows cells, and builds an
 * empty mines grid and a full list of free slots. On activation, a mine count is taken from
 * minesCountRange and EffectiveDamage is split evenly among the mines. Each mine goes into a
 * random free cell at a random offset, and the wave finishes at once while the mines stay. Mines
 * hand their cell back through RemoveMine when pooled, and turning the ball off pools every mine
 * still placed.
 */
using FMod;
using System;
using System.Collections.Generic;
using UnityEngine;


public class LandmineBall : PeriodicBall
{
    [Header("LandmineBall")]
    [Header("Mine matrix")]
    [SerializeField] private int mineRows;
    [SerializeField] private int mineColumns;
    [Header("Mine cell size")]
    [SerializeField] private float mineWidth;
    [SerializeField] private float mineHeight;
    [Header("Spawn limit")]
    [SerializeField] private RandomInt minesCountRange;
    [Space]
    [SerializeField] private Landmine minePrototype;
    /// <summary>
    /// Holds (column, row) cells that have no mine; SpawnNewMine takes a cell from it and
    /// RemoveMine puts it back.
    /// </summary>
    private List<Vector2> availableSlots = new List<Vector2>();
    private Vector3 playFieldPosition;
    private float mineCellWidth;
    private float mineCellHeight;
    private Vector3 mineFieldTopLeft;
    /// <summary>
    /// Indexed as mines[column][row]; a null entry is an empty cell.
    /// </summary>
    private List<List<Landmine>> mines;
    private int minesCount;
    private GeneralPool generalPool;

    [Header("TEST")]
    [SerializeField] private int test_spawnAmount = 1;
    [SerializeField] private float test_coinsValue = 10;


    protected override void Init()
    {
        generalPool = Entry.Instance.GeneralPool;
        generalPool.TryPushPrototype(minePrototype);

        PlayField playField = Entry.Instance.playField;
        playFieldPosition = Entry.Instance.playField.transform.position;
        // For example, a play field 10 wide with 5 columns gives cells 2 units wide.
        mineCellWidth = playField.Width / mineColumns;
        mineCellHeight = playField.Height / mineRows;

        mines = new List<List<Landmine>>();
        for (int i = 0; i < mineColumns; i++)
        {
            List<Landmine> rows = new List<Landmine>();
            for (int j = 0; j < mineRows; j++)
            {
                rows.Add(null);
            }
            mines.Add(rows);
        }
        ResetAvailableSlots();

        // Rows are laid out downward from this corner, which is why GetMineCellTopLeft subtracts
        // the row offset on y.
        mineFieldTopLeft = playField.transform.position + new Vector3(-playField.HalftWidth, playField.HalftHeight, 0);
    }

    protected override void OnActivate()
    {
        base.OnActivate();
        SpawnMinesField();
        // Finish is called straight after laying the mines, so the wave ends while the mines
        // remain on the field.
        Finish();
    }

    private void ResetAvailableSlots()
    {
        availableSlots.Clear();
        for (int i = 0; i < mineColumns; i++)
        {
            for (int j = 0; j < mineRows; j++)
            {
                availableSlots.Add(new Vector2(i, j));
            }
        }
    }

    public bool SpawnNewMine(double coinsAmount)
    {
        // Returns false when every cell already holds a mine; SpawnMinesField ignores the result,
        // so a count larger than the free cells places only as many mines as there are cells.
        if (availableSlots.Count == 0)
        {
            return false;
        }

        int randomSlotIndex = UnityEngine.Random.Range(0, availableSlots.Count);
        Vector2 cellPos = availableSlots[randomSlotIndex];


        Landmine mine = generalPool.TakeInstance(minePrototype.PrototypeId, true) as Landmine;
        Vector3 mineTopLeft = GetRandomMineTopLeft(cellPos);
        mine.StartWith(coinsAmount, mineTopLeft, cellPos, this);

        availableSlots.RemoveAt(randomSlotIndex);
        minesCount++;
        mines[(int)cellPos.x][(int)cellPos.y] = mine;
        return true;
    }

    private Vector3 GetRandomMineTopLeft(Vector2 mineCellPos)
    {
        Vector3 mineCellTopLeft = GetMineCellTopLeft(mineCellPos);
        // x runs right and y runs down from the cell corner, less the mine's size, so the mine
        // stays inside its cell; a 2-wide cell with a 0.5-wide mine gives x from left to left +
        // 1.5.
        float x = UnityEngine.Random.Range(mineCellTopLeft.x, mineCellTopLeft.x + (mineCellWidth - mineWidth));
        float y = UnityEngine.Random.Range(mineCellTopLeft.y, mineCellTopLeft.y - (mineCellHeight - mineHeight));
        return new Vector3(x, y, mineCellTopLeft.z);
    }

    private Vector3 GetMineCellTopLeft(Vector2 mineCellPos)
    {
        // For cell (1, 2) with 2 by 1.5 cells, the offset is (2, -3, 0) from the field's top-left
        // corner.
        return mineFieldTopLeft + new Vector3(mineCellPos.x * mineCellWidth, -mineCellPos.y * mineCellHeight, 0);
    }

    private void SpawnMinesField()
    {
        int totlalCount = minesCountRange;
        // EffectiveDamage is split evenly, so 100 damage over 4 mines gives 25 each; a count of 0
        // runs no spawns.
        double damageEach = EffectiveDamage / totlalCount;
        for (int i = 0; i < totlalCount; i++)
        {
            SpawnNewMine(damageEach);
        }
    }

    public void RemoveMine(Landmine mine)
    {
        if(mine == null)
        {
            return;
        }
        Vector2 cellPos = mine.CellPos;
        mines[(int)cellPos.x][(int)cellPos.y] = null;
        availableSlots.Add(cellPos);
        minesCount--;
    }

    private void RemoveAllMines()
    {
        if(mines == null)
        {
            return;
        }

        for (int i = 0; i < mines.Count; i++)
        {
            var row = mines[i];
            for (int j = 0; j < row.Count; j++)
            {
                var mine = row[j];
                if (mine != null)
                {
                    // Landmine's TryReturnToPool calls back into RemoveMine, which nulls this same
                    // entry; the row's length does not change, so the loop carries on safely.
                    mine.gameObject.SetActive(false);
                    mine.TryReturnToPool();
                }
            }
        }

    }

    public override void OnSwitchedEnableState(bool newState)
    {
        base.OnSwitchedEnableState(newState);
        if (!newState)
        {
            RemoveAllMines();
        }
    }



    [ContextMenu("Test_SpanwMines")]
    private void Test_SpanwMines()
    {
        // Refills the free-slot list before spawning the test mines.
        ResetAvailableSlots();
        for (int i = 0; i < test_spawnAmount; i++)
        {
            SpawnNewMine(test_coinsValue);
        }
    }
}
