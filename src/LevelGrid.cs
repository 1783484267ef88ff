/*
 * Runs one puzzle level on a grid: SetLine fills the matrix of cube types row by row,
 * InitialiseBoard lays terrain under it, and LevelStart arms the timers that Update drives. Once
 * StartTimer runs out, PopulateBoard builds instancesMatrix from the type grid, once; then
 * LevelTimer counts down, pieces spawn from spawnList and a win or loss is scored. Moving pieces
 * report each step through UpdateMyPosition, which swaps cells, handles portals and holes and
 * records moves in history for Undo. Awake must run before PopulateBoard, since it loads the
 * prefabs that every GameObjects lookup needs.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class LevelGrid : MonoBehaviour
{
    public LevelGrid() : this(8, 8) { }

    /// <summary>
    /// Sizes both grids to x columns by y rows and maps each direction to a cell offset and an
    /// angle; grid y becomes world z wherever pieces are placed.
    /// </summary>
    public LevelGrid(int x, int y)
    {
        this.x = x;
        this.y = y;
        LevelEnd = false;
        Win = false;
        cubeDown = false;
        enableUndo = true;
        undoPossible = false;
        Score = 0;
        ScoreBonus = 0;
        ScorePenalty = 0;
        noTimer = false;

        matrix = new CubeType[x, y];
        instancesMatrix = new GameObject[x, y];

        Movements.Add(MoveDirection.Up, new MoveValue(0, 1, 180));
        Movements.Add(MoveDirection.Down, new MoveValue(0, -1, 0));
        Movements.Add(MoveDirection.Left, new MoveValue(-1, 0, 90));
        Movements.Add(MoveDirection.Right, new MoveValue(1, 0, 270));
    }

    // Unity allows no Resources.Load in a MonoBehaviour constructor, so the prefabs load here.
    void Awake()
    {
        GameObjects.Add(CubeType.Red, Resources.Load("CubeRed") as GameObject);
        GameObjects.Add(CubeType.Green, Resources.Load("CubeGreen") as GameObject);
        GameObjects.Add(CubeType.Blue, Resources.Load("CubeBlue") as GameObject);
        GameObjects.Add(CubeType.Yellow, Resources.Load("CubeYellow") as GameObject);
        GameObjects.Add(CubeType.Cyan, Resources.Load("CubeCyan") as GameObject);
        GameObjects.Add(CubeType.Magenta, Resources.Load("CubeMagenta") as GameObject);
        GameObjects.Add(CubeType.Orange, Resources.Load("CubeOrange") as GameObject);
        GameObjects.Add(CubeType.Broken, Resources.Load("Cube") as GameObject);
        GameObjects.Add(CubeType.Empty, Resources.Load("CubeEmpty") as GameObject);
        GameObjects.Add(CubeType.Nothing, Resources.Load("CubeNothing") as GameObject);
        GameObjects.Add(CubeType.Hole, Resources.Load("CubeHole") as GameObject);
        GameObjects.Add(CubeType.Portal, Resources.Load("CubePortal") as GameObject);
        GameObjects.Add(CubeType.Player, Resources.Load("Sphere") as GameObject);

        // 10 points per coloured cube taken by a portal and 50 when the player finishes; other
        // types have no entry.
        Scores.Add(CubeType.Red, 10);
        Scores.Add(CubeType.Green, 10);
        Scores.Add(CubeType.Blue, 10);
        Scores.Add(CubeType.Yellow, 10);
        Scores.Add(CubeType.Cyan, 10);
        Scores.Add(CubeType.Magenta, 10);
        Scores.Add(CubeType.Orange, 10);
        Scores.Add(CubeType.Player, 50);
    }

    public int x { get; private set; }
    public int y { get; private set; }
    public int playerX { get; set; }
    public int playerY { get; set; }
    public bool LevelEnd { get; private set; }
    public bool Win { get; private set; }
    public int Score { get; set; }
    public int ScoreBonus { get; set; }
    /// <summary>
    /// One point per player step, subtracted on a timed win.
    /// </summary>
    public int ScorePenalty { get; set; }
    public GameObject Player { get; private set; }
    public bool noTimer { get; private set; }
    public bool cubeDown { get; set; }
    public bool enableUndo { get; set; }
    public bool undoPossible { get; private set; }

    public float StartTimer = 3;
    public float LevelTimer = 120;
    public Dictionary<MoveDirection, MoveValue> Movements = new Dictionary<MoveDirection, MoveValue>();
    public Dictionary<CubeType, int> Scores = new Dictionary<CubeType, int>();
    public CubeType[,] matrix { get; private set; }
    public GameObject[,] instancesMatrix { get; private set; }

    private Dictionary<CubeType, GameObject> GameObjects = new Dictionary<CubeType, GameObject>();
    /// <summary>
    /// Moved objects in move order, newest last, consumed by Undo.
    /// </summary>
    private List<GameObject> history = new List<GameObject>();

    /// <summary>
    /// The next spawn fires when LevelTimer falls below this.
    /// </summary>
    private float SpawnTimer;
    private bool StartLevel;
    public bool pause;
    public List<SpawnObject> spawnList = new List<SpawnObject>();
    public List<string> badMoveList = new List<string>();
    private bool boardPiecesInstantiated;
    public float spawnTime = 10;
    public float endTimer;
    /// <summary>
    /// True only while Undo runs, so UpdateMyPosition records no history then.
    /// </summary>
    private bool undo;

    /// <summary>
    /// A levelTimer of 0 sets noTimer: no countdown, no time-out and no spawns. Otherwise the first
    /// spawn is due spawnTime seconds in, e.g. 120 gives a SpawnTimer of 110.
    /// </summary>
    public void LevelStart(int levelTimer)
    {
        LevelTimer = levelTimer;
        SpawnTimer = levelTimer - spawnTime;
        StartLevel = true;
        if (levelTimer == 0)
        {
            noTimer = true;
        }
    }

    /// <summary>
    /// Empty, Nothing and Hole cells hold a shared prefab, so their type is read from that prefab.
    /// </summary>
    public CubeType GetCubeType(int x, int y)
    {
        return instancesMatrix[x, y].GetComponent<Cube>().Type;
    }

    /// <summary>
    /// Off-grid cells read as the Nothing prefab, so callers can look past the edge without a
    /// bounds check.
    /// </summary>
    public GameObject GetObject(int x, int y)
    {

        if (x < 0 || y < 0 || x >= this.x || y >= this.y)
        {
            return GameObjects[CubeType.Nothing];
        }

        return instancesMatrix[x, y];
    }

    /// <summary>
    /// Off-grid coordinates are ignored; an emptied cell holds the shared Empty prefab, not an
    /// instance.
    /// </summary>
    public void SetEmpty(int x, int y)
    {
        if (x < 0 || y < 0 || x >= this.x || y >= this.y)
        {
            return;
        }
        instancesMatrix[x, y] = GameObjects[CubeType.Empty];
    }

    public GameObject GetObjectOfType(CubeType cube)
    {
        return GameObjects[cube];
    }

    /// <summary>
    /// Row y must exist and line must hold exactly x entries, or IndexOutOfRangeException is
    /// thrown; the last Player entry read sets playerX and playerY.
    /// </summary>
    public void SetLine(int y, CubeType[] line)
    {
        if (y < this.y && y >= 0)
        {
            if (line.Length == this.x)
            {
                for (var i = 0; i < line.Length; i++)
                {
                    matrix[i, y] = line[i];
                    if (line[i] == CubeType.Player)
                    {
                        playerX = i;
                        playerY = y;
                    }
                }
            }
            else
            {
                throw new IndexOutOfRangeException("Provided line has more or less then " + y + " parameters");
            }
        }
        else
        {
            throw new IndexOutOfRangeException("Provided line dos not exist!");
        }
    }

    /// <summary>
    /// Needs matrix filled first. Cells other than Nothing, Hole and Portal get a terrain tile
    /// turned by 0, 90 or 180 degrees, as integer Random.Range excludes its upper bound; portals
    /// get a vortex instead.
    /// </summary>
    public void InitialiseBoard()
    {
        for (var yz = 0; yz < y; yz++)
        {
            for (var xz = 0; xz < x; xz++)
            {
                if (matrix[xz, yz] != CubeType.Nothing
                    && matrix[xz, yz] != CubeType.Hole
                    && matrix[xz, yz] != CubeType.Portal)
                {
                    Instantiate(Resources.Load("terrain") as GameObject, new Vector3(xz, 0, yz),
                        Quaternion.Euler(270, 0, 90 * Random.Range(0, 3)));
                }
                else if (matrix[xz, yz] == CubeType.Portal)
                {
                    Instantiate(Resources.Load("portalVortex") as GameObject, new Vector3(xz, 0, yz), Quaternion.Euler(-90, 0, 0));
                }

            }
        }
    }

    /// <summary>
    /// Walks history back to the newest non-Player entry, collecting its index and those after it;
    /// only if one exists does each get Cube.Undo, newest first, and get removed. For [cube,
    /// player, player] the indices are 2, 1, 0 and the flag index &gt;= 1 is true for 2 and 1,
    /// false for 0. Removing in descending order keeps the later indices valid.
    /// </summary>
    public void Undo()
    {

        if (enableUndo)
        {
            undo = true;
            var check_if_it_is_safe_to_undo = false;
            var index_item_to_delete = new List<int>();
            for (var bb = history.Count - 1; bb >= 0; bb--)
            {
                index_item_to_delete.Add(bb);
                if (history[bb].GetComponent<Cube>().Type != CubeType.Player)
                {
                    check_if_it_is_safe_to_undo = true;
                    break;
                }
            }
            if (check_if_it_is_safe_to_undo)
            {
                //yaaay the undo is possible.

                for (var bb = 0; bb <= index_item_to_delete.Count - 1; bb++)
                {
                    history[index_item_to_delete[bb]].GetComponent<Cube>().Undo(index_item_to_delete[bb] >= index_item_to_delete.Count - 2);
                    history.RemoveAt(index_item_to_delete[bb]);
                }
            }

            //after undo but there aren't more undo in the history?
            undoPossible = history.Any(g => g.GetComponent<Cube>().Type != CubeType.Player);

            undo = false;
        }

    }

    /// <summary>
    /// Empty, Nothing and Hole cells share their prefab; every other type is instantiated at height
    /// 0.63 with a teleport effect destroyed after 2 seconds. A Portal cell also gets the Player
    /// sphere on top, kept in Player while the cell keeps the portal.
    /// </summary>
    private void PopulateBoard()
    {
        for (var yz = 0; yz < y; yz++)
        {
            for (var xz = 0; xz < x; xz++)
            {
                var cube = matrix[xz, yz];
                if (cube == CubeType.Empty || cube == CubeType.Nothing || cube == CubeType.Hole)
                {
                    instancesMatrix[xz, yz] = GameObjects[cube];
                }
                else
                {
                    instancesMatrix[xz, yz] =
                        Instantiate(GameObjects[cube], new Vector3(xz, 0.63f, yz), Quaternion.identity);
                    Destroy(Instantiate(Resources.Load("teleport") as GameObject, new Vector3(xz, 0.63f, yz),
                        Quaternion.Euler(-90, 0, 0)), 2);
                }
                if (cube == CubeType.Portal)
                {
                    Player = Instantiate(GameObjects[CubeType.Player], new Vector3(xz, 0.65f, yz),
                        Quaternion.identity);
                    Destroy(
                   Instantiate(Resources.Load("teleport") as GameObject, new Vector3(xz, 0.65f, yz),
                                        Quaternion.Euler(-90, 0, 0)),2);
                    AudioSource.PlayClipAtPoint(Resources.Load("teleportSound") as AudioClip, Camera.main.transform.position, 0.5f);


                }
            }
        }
        boardPiecesInstantiated = true;
    }

    /// <summary>
    /// Moves the piece at (x, y) to (newX, newY), which must lie inside the grid; returns true when
    /// the piece leaves the board through a portal or hole, false when it only moved.
    /// </summary>
    public bool UpdateMyPosition(int x, int y, int newX, int newY)
    {
        var newXY = instancesMatrix[newX, newY];
        var newType = newXY.GetComponent<Cube>().Type;
        var oldType = instancesMatrix[x, y].GetComponent<Cube>().Type;

        // Every player step costs a penalty point, even a step into a portal or hole.
        if (oldType == CubeType.Player)
        {
            ScorePenalty++;
        }

        if (newType == CubeType.Portal)
        {
            if (oldType == CubeType.Player) // The player has sucessfully cleared the board.
            {
                // The player only wins once no BoardPiece other than Broken ones remains;
                // otherwise its old cell is emptied, the step recorded and false returned.
                var cubeRemains = 0;
                foreach (var g in GameObject.FindGameObjectsWithTag("BoardPiece"))
                {
                    if (g.GetComponent<Cube>().Type != CubeType.Broken)
                    {
                        cubeRemains++;
                    }
                }
                if (cubeRemains > 0)
                {
                    SetEmpty(x, y);
                    if (!undo)
                        AddHistory(Player);
                    return false;
                }
                
                // A win clears history, adds 50 and saves the next level number, counting from 1
                // if none is saved.
                ClearHistory();
                Score += Scores[oldType];
                Win = true;
                PlayerPrefs.SetInt("level", PlayerPrefs.GetInt("level", 1) + 1);
                SetEmpty(x, y);
                return true;
            }
            // A cube taken by the portal scores, frees its cell, grows trees of its type and
            // clears history so the scored move can't be undone.
            Score += Scores[oldType];
            SetEmpty(x, y);
            GrowTree(oldType);
            ClearHistory();
            return true;
        }
        // A hole clears history; only a non-Broken piece ends the level.
        if (newType == CubeType.Hole)
        {
            ClearHistory();
            if (oldType != CubeType.Broken)
                LevelEnd = true;
            SetEmpty(x, y);
            return true;
        }

        // While the player stands on the portal the source cell holds the portal, so only the
        // player moves and the portal stays.
        if (oldType == CubeType.Portal)
        {
            instancesMatrix[newX, newY] = Player;
            if (!undo)
                AddHistory(Player);
            return false;
        }

        // Plain move: swap the cells, so the target's old content, usually the Empty prefab, fills
        // the source.
        instancesMatrix[newX, newY] = instancesMatrix[x, y];
        if (!undo)
            AddHistory(instancesMatrix[x, y]);
        instancesMatrix[x, y] = newXY;
        return false;
    }

    private void GrowTree(CubeType type)
    {
        var trees = GameObject.FindGameObjectsWithTag("Tree");
        foreach (var g in trees)
        {
            if (g.GetComponent<tree>().Type == type)
            {
                g.GetComponent<tree>().Grow = true;
            }
        }
    }

    private void AddHistory(GameObject item)
    {
        history.Add(item);
        undoPossible = history.Any(g => g.GetComponent<Cube>().Type != CubeType.Player);
    }

    public void ClearHistory()
    {
        history.Clear();
        undoPossible = false;
    }

    /// <summary>
    /// Nothing advances before LevelStart, and pause freezes every timer. After the StartTimer
    /// delay the board is built once; each later frame scores a win, counts down and spawns, or
    /// ends the level when time is out.
    /// </summary>
    public void Update()
    {

        if (StartLevel)
        {
            if (!pause)
            {
                if (StartTimer > 0)
                {
                    StartTimer -= Time.deltaTime;

                }
                else
                {
                    if (!boardPiecesInstantiated)
                        PopulateBoard();
                    // noTimer skips the countdown; it is cleared on a win so the next frame
                    // reaches the end branch.
                    if (LevelTimer > 0 || noTimer)
                    {
                        if (Win)
                        {
                            // A win is scored in one frame: whole seconds left are added and, in
                            // timed levels, penalty steps subtracted; 45.7 s and 12 steps give 45
                            // - 12 = 33 and a ScoreBonus of 45. Zeroing LevelTimer sends the next
                            // frame to the end branch.
                            Score += (int)LevelTimer;
                            if (noTimer)
                                noTimer = false;
                            else
                                Score -= ScorePenalty;
                            ScoreBonus = (int)LevelTimer;
                            endTimer = LevelTimer;
                            LevelTimer = 0;
                        }
                        else if (!LevelEnd && !noTimer)
                        {
                            LevelTimer -= Time.deltaTime;
                            // Spawns fire while SpawnTimer is positive and LevelTimer drops below
                            // it; from 120 s with spawnTime 10 the first fires near 110 s and
                            // schedules the next near 100 s.
                            if (spawnList.Count > 0 && SpawnTimer > 0 && SpawnTimer > LevelTimer)
                            {
                                SpawnTimer = LevelTimer - spawnTime;
                                // Range with integer bounds returns 0 to Count-1.
                                int pos = Random.Range(0, spawnList.Count);
                                var xy = instancesMatrix[spawnList[pos].x, spawnList[pos].y];
                                // Only an Empty cell gets the cube, with a thunder effect and
                                // sound; an occupied cell retries after half the interval, 5 s
                                // with spawnTime 10.
                                if (xy.GetComponent<Cube>().Type == CubeType.Empty && pos != spawnList.Count)
                                {
                                    instancesMatrix[spawnList[pos].x, spawnList[pos].y] =
                               Instantiate(GameObjects[spawnList[pos].type], new Vector3(spawnList[pos].x, 0.63f, spawnList[pos].y),
                                   Quaternion.identity);
                                    Destroy(Instantiate(Resources.Load("thunder") as GameObject, new Vector3(spawnList[pos].x, 0.63f, spawnList[pos].y),
                                                               Quaternion.Euler(-90, 0, 0)), 2); AudioSource.PlayClipAtPoint(Resources.Load("thunderSound") as AudioClip, Vector3.zero, 0.75f);
                                }
                                else
                                {
                                    SpawnTimer = LevelTimer - spawnTime / 2;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Time is out, or a win was scored last frame: clamp the timer and end the
                        // level.
                        LevelTimer = 0;
                        if (!LevelEnd)
                        {
                            LevelEnd = true;
                        }
                    }
                }
            }
        }

    }
}
