/*
 * Plans and walks a monster's route across the tile map. Init sizes a local cell array from
 * MapManager's rows and columns. Count then searches from the cell under transform to the cell at
 * column 0, row 2, and falls back to CountBuilding if no route exists. A found route becomes
 * waypoints in pos, stored goal first, which Update or the tween-based Move consumes from the
 * back, so the monster walks from its start outward. Obstacles are read from MapManager's grids,
 * while costs, parents and Start/End marks live in this class's own grids.
 */
using DG.Tweening;
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;

public class PathControl
{
    /// <summary>
    /// Indexed [column, row], so the first index is x; created by Init, which must run before Count
    /// or CountBuilding.
    /// </summary>
    public Grid[,] grids;
    public float GridSize;
    public List<Rect> listAll = new List<Rect>();
    /// <summary>
    /// World rectangles of tiles: ends gets the goal tile, and paths gets the start tile in
    /// CountBuilding.
    /// </summary>
    public List<Rect> paths = new List<Rect>();
    public List<Rect> ends = new List<Rect>();


    public Transform obj;
    public Transform end_obj;
    public ArrayList openList;
    public ArrayList closeList;
    /// <summary>
    /// Holds "x|y" keys of route cells pushed by GenerateResult; created in Init and cleared at the
    /// start of each search.
    /// </summary>
    private Stack<string> parentList;
    /// <summary>
    /// The cell the Manhattan estimate points to. CountBuilding sets it to column 0, row 3, and
    /// Count leaves it as it is, which is 0, 0 until then.
    /// </summary>
    public int targetX;
    public int targetY;
    public int row;
    public int colomn;

    /// <summary>
    /// Route waypoints in world space, goal first; the last element is always the next point to
    /// walk to, and Move and Update remove from the back.
    /// </summary>
    private List<Vector2> pos = new List<Vector2>();
    /// <summary>
    /// First waypoint of the latest route found by Count. Vector2.zero means unset, so Update
    /// reports MonsterPointWalkFinish once when it is reached and then clears it.
    /// </summary>
    private Vector2 lastpos=Vector2.zero;
    public bool FindPath;
    public Transform transform;
    /// <summary>
    /// Lets Move start a new tween only after the previous one has completed.
    /// </summary>
    private bool needUpdate = true;
    public bool pointwalkFinish;

    public Monster monster;
    /// <summary>
    /// v2 is the waypoint Update is heading to, and remove is true while it is latched; clearing
    /// remove makes Update read the new last waypoint.
    /// </summary>
    public Vector2 v2=Vector2.zero;
    public bool remove;

    public PathControl()
    {
    }

    public void Start()
    {
        Init();
    }

    public void Init()
    {
        parentList = new Stack<string>();
        row = MapManager.Instance.row;
        colomn = MapManager.Instance.colomn;
        grids = new Grid[colomn, row];
        for (int i = 0; i < row; i++)
        {
            for (int j = 0; j < colomn; j++)
            {
                grids[j, i] = new Grid(j, i);
            }
        }
    }

    /// <summary>
    /// Turns a cell index into its world tile rectangle: map origin plus index times tile size.
    /// Example: TileW 1, TileH 1, origin (-5, -3) and cell (2, 1) give a rect at (-3, -2), sized 1
    /// by 1.
    /// </summary>
    public Rect IndexConvertToRect(int x, int y)
    {
        Rect rect = new Rect();
        rect.x = Convert.ToSingle(x * MapManager.Instance.TileW) + MapManager.Instance.OriginPosition().x;
        rect.y = Convert.ToSingle(y * MapManager.Instance.TileH) + MapManager.Instance.OriginPosition().y;
        rect.width = MapManager.Instance.TileW;
        rect.height = MapManager.Instance.TileH;
        return rect;
    }

    public void Count()
    {
        if(monster==null)
        {
            return;
        }
        // Costs and parents from the last search are cleared, but cell types are not, so Start and
        // End marks from earlier calls remain.
        for (int i = 0; i < row; i++)
        {
            for (int j = 0; j < colomn; j++)
            {
                grids[j, i].Reset();
            }
        }

        openList = new ArrayList();
        closeList = new ArrayList();
        ends.Clear();
        paths.Clear();
        pos.Clear();
        parentList.Clear();
        // The start cell is the tile index under the transform, truncated to ints.
        Vector2 origin = MapManager.Instance.GetMatrixIndex(transform.position);
        int startX = (int)origin.x;
        int startY = (int)origin.y;
        grids[startX, startY].type = GridType.Start;
        // The goal is the fixed cell at column 0, row 2. If that is also the start cell, End
        // overwrites Start, the loop below is skipped and FindPath keeps its previous value.
        grids[0, 2].type = GridType.End;
        ends.Add(IndexConvertToRect(0, 2));
        openList.Add(grids[startX, startY]);
        // current is primed with the start cell so the loop test can see it. openList keeps
        // insertion order and its first entry is expanded each pass, so cells are taken in the
        // order they were found rather than by lowest f.
        Grid current = openList[0] as Grid;
        while (openList.Count > 0 && current.type != GridType.End)
        {
            current = openList[0] as Grid;
            if (current.type == GridType.End)
            {
                // Reaching an End cell ends the search: the parent chain becomes waypoints, and
                // remove is cleared so Update latches the new last waypoint.
                FindPath = true;
                GenerateResult(current);

                remove = false;
                // pos cannot be empty here, because the End cell was reached from a neighbour and
                // so has a parent; only the first route after lastpos was cleared records its
                // first step.
                if (lastpos == Vector2.zero)
                {
                    lastpos = pos[pos.Count - 1];
                }
                return;
            }

            // i runs -1..0 and j runs -1..1, and the test keeps only (0, 1), (-1, 0) and (0, -1).
            // Those are the neighbours at row+1, column-1 and row-1, so routes never step to a
            // higher column.
            for (int i = -1; i < 1; i++)
            {
                for (int j = -1; j <= 1; j++)
                {
                    if ((i == 0 && j == 1) || (i == -1 && j == 0) || (i == 0 && j == -1))
                    {
                        int x = current.x + i;
                        int y = current.y + j;
                        if (x >= 0 && y >= 0 && x < colomn && y < row)
                        {
                            // Walkability comes only from MapManager's cell types; Obstacle and
                            // All cells are skipped.
                            if (MapManager.Instance.grids[x, y].type != GridType.Obstacle && MapManager.Instance.grids[x, y].type != GridType.All) // 判断障碍信息
                            {
                                if (!closeList.Contains(grids[x, y]))
                                {
                                    // Step cost is sqrt(|i|+|j|)*10. With only straight steps it
                                    // is always 10, so g is the step count times 10.
                                    int g = current.g + (int)(Mathf.Sqrt(Mathf.Abs(i) + Mathf.Abs(j)) * 10.0f);
                                    // g == 0 means not yet reached, since each step adds 10; a
                                    // cheaper g also rewires the parent.
                                    if (grids[x, y].g == 0 || grids[x, y].g > g)
                                    {
                                        grids[x, y].g = g;
                                        grids[x, y].parent = current;
                                    }
                                    // Example: with target (0, 0), cell (3, 2) gets h = (3 + 2) *
                                    // 10 = 50, and with g 30 its f is 80.
                                    grids[x, y].h = Manhattan(x, y);
                                    grids[x, y].f = grids[x, y].g + grids[x, y].h;
                                    if (!openList.Contains(grids[x, y]))
                                    {
                                        openList.Add(grids[x, y]); // 放入开启列表
                                    }
                                }
                            }
                        }
                    }
                }
            }
            closeList.Add(current); // 放入关闭列表
            openList.Remove(current); // 从开启列表中删除
            // An empty open list after closing current means there is no route; the loop ends and
            // CountBuilding is tried.
            if (openList.Count == 0)
            {
                FindPath = false;
                Debug.Log("Can not Find");
            }
        }

        if (!FindPath)
        {
            CountBuilding();
        }
    }

    /// <summary>
    /// Runs the same search as Count and is called when Count finds no route. The heuristic aims at
    /// column 0, row 3, while the End mark stays on column 0, row 2. It never sets FindPath, and an
    /// empty open list only logs.
    /// </summary>
    public void CountBuilding()
    {
        for (int i = 0; i < row; i++)
        {
            for (int j = 0; j < colomn; j++)
            {
                grids[j, i].Reset();
            }
        }

        openList = new ArrayList();
        closeList = new ArrayList();

        ends.Clear();
        paths.Clear();


        pos.Clear();
        parentList.Clear();
        Vector2 origin = MapManager.Instance.GetMatrixIndex(transform.position);

        int startX = (int)origin.x;
        int startY = (int)origin.y;


        paths.Add(IndexConvertToRect(startX, startY));

        grids[startX, startY].type = GridType.Start;
        grids[0, 2].type = GridType.End;

        ends.Add(IndexConvertToRect(0, 3));
        targetX = 0;
        targetY = 3;
        openList.Add(grids[startX, startY]);
        Grid current = openList[0] as Grid;
        while (openList.Count > 0 && current.type != GridType.End)
        {
            current = openList[0] as Grid;
            if (current.type == GridType.End)
            {
                GenerateResult(current);
                // posX is the world x of the start tile's centre. If the object is at or right of
                // it and other cells are still open, one more waypoint at the start tile's centre
                // (x jittered) goes on the back of pos, so it is walked to first.
                float posX = startX * MapManager.Instance.TileW + MapManager.Instance.TileW / 2f + MapManager.Instance.OriginPosition().x;
                if (transform.position.x >= posX && openList.Count>1)
                {
                    float f_ran1 = RandomPos(posX);
                    float f_ran2 = startY * MapManager.Instance.TileH + MapManager.Instance.TileH / 2f + MapManager.Instance.OriginPosition().y;
                    pos.Add(new Vector2(f_ran1, f_ran2));
                }
                remove = false;
                return;
            }
            for (int i = -1; i < 1; i++)
            {
                for (int j = -1; j <= 1; j++)
                {
                    if ((i == 0 && j == 1) || (i == -1 && j == 0) || (i == 0 && j == -1))
                    {
                        int x = current.x + i;
                        int y = current.y + j;
                        if (x >= 0 && y >= 0 && x < colomn && y < row)
                        {
                            if (MapManager.Instance.grids[x, y].type != GridType.Obstacle && MapManager.Instance.grids[x, y].type != GridType.All)
                            {
                                if (!closeList.Contains(grids[x, y]))
                                {
                                    int g = current.g + (int)(Mathf.Sqrt(Mathf.Abs(i) + Mathf.Abs(j)) * 10.0f);
                                    if (grids[x, y].g == 0 || grids[x, y].g > g)
                                    {
                                        grids[x, y].g = g;
                                        grids[x, y].parent = current;
                                    }
                                    grids[x, y].h = Manhattan(x, y);
                                    grids[x, y].f = grids[x, y].g + grids[x, y].h;
                                    if (!openList.Contains(grids[x, y]))
                                    {
                                        openList.Add(grids[x, y]);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            closeList.Add(current);
            openList.Remove(current);
            if (openList.Count == 0)
            {
                Debug.Log("Can not Find building");
            }
        }

    }

    private void NeareastBuilding()
    {

    }

    /// <summary>
    /// Tween-driven alternative to Update that moves to the last waypoint over a fixed 2 seconds,
    /// linearly. needUpdate goes false when the tween starts and true on completion, when the
    /// waypoint at the captured index is removed.
    /// </summary>
    public void Move()
    {
        if (pos.Count > 0 && needUpdate)
        {
            int count = pos.Count;
            Vector2 v2_ = pos[count - 1];
            if (transform != null)
            {
                transform.DOMove(v2_, 2.0f).SetEase(Ease.Linear)
                .OnStart(() =>
                {
                    needUpdate = false;
                })
                .OnComplete(() =>
                {
                    needUpdate = true;
                    pos.RemoveAt(count - 1);

                });

            }
        }
    }

    /// <summary>
    /// Per-frame walker that steps toward the latched waypoint v2 at GetDicAttribute(6) units per
    /// second. Within 0.01 of v2 it reports MonsterPointWalkFinish and pops that waypoint; reaching
    /// lastpos also reports once and clears lastpos.
    /// </summary>
    public void Update(bool move)
    {
        if(!move)
        {
            return;
        }

        if (pos.Count > 0)
        {
            int count = pos.Count;
            if (!remove)
            {
                remove = true;
                v2 = pos[count - 1];
            }

            transform.position = Vector2.MoveTowards(transform.position, v2, Time.deltaTime * monster.towerInfo.GetDicAttribute(6));

            if ((this.lastpos != Vector2.zero && Vector2.Distance(transform.position, this.lastpos) < 0.01f))
            {
                monster.MonsterPointWalkFinish();
                this.lastpos = Vector2.zero;
            }

            if (Vector2.Distance(transform.position, v2) < 0.01f)
            {
                monster.MonsterPointWalkFinish();
                if(remove)
                {
                    remove = false;
                    pos.RemoveAt(count - 1);
                }

            }
            
        }

    }

    /// <summary>
    /// Manhattan distance to targetX, targetY in cells, times 10 to match the step cost. Example:
    /// target (0, 3) and cell (2, 1) give (2 + 2) * 10 = 40.
    /// </summary>
    private int Manhattan(int x, int y)
    {
        return (Mathf.Abs(targetX - x) + Mathf.Abs(targetY - y)) * 10;
    }

    /// <summary>
    /// Walks the parent chain back from the goal, adding each cell's centre to pos. The start cell
    /// has no parent and is not added, so pos runs goal first and ends with the first step.
    /// Recursion depth equals the route length.
    /// </summary>
    void GenerateResult(Grid currentGrid)
    {
        if (currentGrid.parent != null)
        {
            parentList.Push(currentGrid.x + "|" + currentGrid.y);
            float posX = currentGrid.x * MapManager.Instance.TileW + MapManager.Instance.TileW / 2f + MapManager.Instance.OriginPosition().x;
            float posY = currentGrid.y * MapManager.Instance.TileH + MapManager.Instance.TileH / 2f + MapManager.Instance.OriginPosition().y;

            float f_ran1 = RandomPos(posX);

            pos.Add(new Vector2(f_ran1, posY));
           
            GenerateResult(currentGrid.parent);
        }
    }

    /// <summary>
    /// Jitters a coordinate by a random offset from -0.1 to 0.1 inclusive.
    /// </summary>
    float RandomPos(float pos)
    {
        float ran = UnityEngine.Random.Range(-0.1f, 0.1f);

        float f_ran = pos + ran;
        return f_ran;
    }
}
