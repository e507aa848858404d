/*
 * Builds a level from tile prefabs laid on a grid of 130-unit cells and replays it later.
 * CrearWorld clears earlier tiles and calls CreatOne repeatedly to draw random tiles against easy,
 * medium and hard budgets, placing each tile one cell past the previous tile's outMapVec. It then
 * adds the start and end pieces and records each generated tile's name, position and angle in
 * parallel lists. CreatLevel, run from Awake or Start when autoCreat is set, re-instantiates tiles
 * from those lists by matching names against maps. Both paths end by asking a
 * LevelParkingAreaMaker on the same object, if present, to create passenger points.
 */
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class RoadMapCreator : MonoBehaviour
{
    public bool createInAwake = false;

    public bool autoCreat = true;

    public GameObject[] maps;

    public int easyCount;

    public int mediumCount;

    public int hardCount;

    /// <summary>
    /// Working copies of the budgets that CreatOne spends; CrearWorld resets them from the public
    /// counts each time.
    /// </summary>
    private int easyCountSave;

    private int mediumCountSave;

    private int hardCountSave;

    public GameObject startMap;

    public GameObject endMap;

    /// <summary>
    /// Number of tiles placed so far; zero makes CreatOne head in +y.
    /// </summary>
    public int nowIndex;

    /// <summary>
    /// Current grid cell; the world position is this cell times 130 on x and z.
    /// </summary>
    public Vector2 nowVec = Vector2.zero;

    public int roadNumber = 10;

    public List<Vector2> mapIndex = new List<Vector2>();

    /// <summary>
    /// Tiles in path order: the start piece is inserted at 0 and the end piece appended last.
    /// </summary>
    public List<Map> loadmap = new List<Map>();

    /// <summary>
    /// mapsName, mapsPosition and mapsAnlge share indices and hold one entry per generated tile,
    /// start and end excluded.
    /// </summary>
    public List<string> mapsName;

    public List<Vector3> mapsPosition;

    public List<Vector3> mapsAnlge;

    public Vector3 startMapPosition;

    public Vector3 endMapPosition;

    public Vector3 startMapAngle;

    public Vector3 endMapAngle;

    public float BestTime;

    public LevelParkingAreaMaker levelParkingAreaMaker;

    public void Awake()
    {
        // Awake and Start are exclusive, so at most one of them builds the level, chosen by
        // createInAwake.
        if (createInAwake && autoCreat)
        {
            CreatLevel();
        }
    }

    void Start()
    {
        if (createInAwake == false && autoCreat)
        {
            CreatLevel();
        }
    }

    [ContextMenu("CreatLevel")]
    public void CreatLevel()
    {
        // Every prefab whose name matches is placed, so duplicate prefab names give overlapping
        // copies, and an unmatched name places nothing.
        for (int i = 0; i < mapsName.Count; i++)
        {
            for (int j = 0; j < maps.Length; j++)
            {
                if (mapsName[i] == maps[j].name)
                {
                    Instantiate(maps[j], mapsPosition[i],
                        Quaternion.Euler(mapsAnlge[i]));
                }
            }
        }

        Instantiate(startMap, startMapPosition,
            Quaternion.Euler(startMapAngle));

        Instantiate(endMap, endMapPosition,
            Quaternion.Euler(endMapAngle));
        
        CreateLevelPassagerPoints();
    }

    [ContextMenu("CreatMap")]
    private void CrearWorld()
    {
        Clear();
        easyCountSave = easyCount;
        mediumCountSave = mediumCount;
        hardCountSave = hardCount;

        // Budgets are only decremented while positive, so they never fall below zero and the loop
        // ends through this cap of 1000 passes; a pass that draws a tile with an empty budget
        // places nothing.
        int i = 1000;
        while (easyCountSave >= 0 && mediumCountSave >= 0 &&
               hardCountSave >= 0)
        {
            CreatOne();
            i--;
            if (i <= 0)
            {
                break;
            }
        }

        // The start piece sits at the origin and goes to index 0 of loadmap, but gets no entry in
        // the name lists.
        var obj = Instantiate(startMap, new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 0))
            .GetComponent<Map>();
        loadmap.Insert(0, obj);
        obj.transform.parent = transform;
        startMapPosition = obj.transform.position;
        startMapAngle = obj.transform.eulerAngles;

        // The end piece goes one cell past the last tile along its exit: a last tile at cell (0,3)
        // with outMapVec (1,0) puts it at cell (1,3), world (130,0,390).
        nowVec += loadmap[loadmap.Count - 1].outMapVec;
        obj = Instantiate(endMap,
                new Vector3(nowVec.x * 130, 0, nowVec.y * 130), Quaternion.Euler(0, 0, 0))
            .GetComponent<Map>();
        // These checks run in order and a later match overwrites an earlier one; an exit of (1,0)
        // gives 270 degrees, and an exit with neither component at ±1 keeps 0.
        if (loadmap[loadmap.Count - 1].outMapVec.x == 1)
        {
            obj.transform.localEulerAngles = new Vector3(0, 270, 0);
        }

        if (loadmap[loadmap.Count - 1].outMapVec.x == -1)
        {
            obj.transform.localEulerAngles = new Vector3(0, 90, 0);
        }

        if (loadmap[loadmap.Count - 1].outMapVec.y == 1)
        {
            obj.transform.localEulerAngles = new Vector3(0, 180, 0);
        }

        if (loadmap[loadmap.Count - 1].outMapVec.y == -1)
        {
            obj.transform.localEulerAngles = new Vector3(0, 0, 0);
        }

        loadmap.Add(obj);
        obj.transform.parent = transform;
        endMapPosition = obj.transform.position;
        endMapAngle = obj.transform.eulerAngles;

        // Allows 13 seconds per generated tile, e.g. 20 tiles give 260.
        BestTime = mapsName.Count * 13f;

        CreateWorldPassagerPoint();
    }

    /// <summary>
    /// 创建乘客接送点
    /// </summary>
    private void CreateWorldPassagerPoint()
    {
        levelParkingAreaMaker = gameObject.GetComponent<LevelParkingAreaMaker>();
        if (levelParkingAreaMaker)
        {
            levelParkingAreaMaker.CreateWorldPassagerPoint();
        }
    }

    public void CreateLevelPassagerPoints()
    {
        levelParkingAreaMaker = gameObject.GetComponent<LevelParkingAreaMaker>();
        if (levelParkingAreaMaker)
        {
            levelParkingAreaMaker.CreateLevelPassagerPoints();
        }
    }

    private void Clear()
    {
        // Resetting the index and cell makes the next path start again from the origin.
        nowIndex = 0;
        nowVec = Vector2.zero;
        for (int i = 0; i < loadmap.Count; i++)
        {
            if (loadmap[i]!=null)
            {
                // DestroyImmediate removes the object at once instead of at the end of the frame.
                DestroyImmediate(loadmap[i].gameObject);
            }
        }

        mapIndex.Clear();
        loadmap.Clear();
        mapsName.Clear();
        mapsPosition.Clear();
        mapsAnlge.Clear();
    }


    /// <summary>
    /// Picks one random tile and places it, or returns without placing if its difficulty budget is
    /// empty. A tile flagged with more than one difficulty that returns on one budget gives back
    /// what it spent of the others.
    /// </summary>
    private void CreatOne()
    {
        // Each prefab has an equal chance.
        int index = Random.Range(0, maps.Length);

        if (maps[index].GetComponent<Map>().easy)
        {
            if (easyCountSave > 0)
            {
                easyCountSave--;
            }
            else
            {
                return;
            }
        }

        if (maps[index].GetComponent<Map>().medium)
        {
            if (mediumCountSave > 0)
            {
                mediumCountSave--;
            }
            else
            {
                if (maps[index].GetComponent<Map>().easy) easyCountSave++;
                return;
            }
        }

        if (maps[index].GetComponent<Map>().hard)
        {
            if (hardCountSave > 0)
            {
                hardCountSave--;
            }
            else
            {
                if (maps[index].GetComponent<Map>().easy) easyCountSave++;
                if (maps[index].GetComponent<Map>().medium) mediumCountSave++;
                return;
            }
        }


        Vector2 nowDirection;
        // The first tile heads +y; later tiles follow the exit vector of the last placed tile.
        if (nowIndex == 0)
        {
            nowDirection = new Vector2(0, 1);
        }
        else
        {
            nowDirection = loadmap[loadmap.Count - 1].outMapVec;
        }

        // The cell advances before placement, so the first tile lands at (0,1), one cell north of
        // the start piece.
        nowVec += nowDirection;

        Map obj = Instantiate(maps[index],
                new Vector3(nowVec.x * 130, 0, nowVec.y * 130), Quaternion.Euler(0, 0, 0))
            .GetComponent<Map>();

        // Replaces the "(Clone)" name Unity gives copies, so the recorded name matches the prefab
        // name CreatLevel searches for.
        obj.gameObject.name = maps[index].name;


        // Runs before the transform is recorded, so any rotation it applies is captured in
        // mapsAnlge.
        obj.ChooseRotateRandom(nowDirection);

        obj.transform.parent = transform;

        loadmap.Add(obj);
        mapIndex.Add(nowVec);
        mapsName.Add(obj.gameObject.name);
        mapsPosition.Add(obj.transform.position);
        mapsAnlge.Add(obj.transform.eulerAngles);

        nowIndex++;
    }
}
