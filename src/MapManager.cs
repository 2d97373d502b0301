/*
 * Keeps a column-by-row array of Grid cells, maps world positions to cells and back, and marks
 * which cells towers occupy. Every conversion subtracts Origin's position, divides by TileW and
 * TileH, and truncates to an integer index. Cell centres are rebuilt as index times tile size,
 * plus half a tile, plus the origin. Drag handlers test a tower's footprint (its PosAreas offsets)
 * against the cells, colour each part and set enablePos, which GetSelectBuildingInMap checks
 * before it commits the footprint. Marking cells broadcasts UpdateMonsterPath through Messenger,
 * and the guide, reset and random-spawn helpers read or rewrite the same cell types.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using System;

public class MapManager : MonoBehaviour
{
    /// <summary>
    /// Backing field for Instance; Awake sets it, and the getter searches the scene only while it
    /// is still null.
    /// </summary>
    private static MapManager instance;
    /// <summary>
    /// Number of cells across and up. TileW, TileH, the bounds checks and the gizmos use these
    /// counts, while Awake sizes the grids array from colomn and row instead.
    /// </summary>
    public int GridHorizontalLine = 9;
    public int GridVerticalLine = 5;
    /// <summary>
    /// Total board width and height in world units; tile size is this divided by the line count,
    /// e.g. 18 over 9 lines gives TileW 2.
    /// </summary>
    public float PerHorizontal = 0;
    public float PerVertical = 0;
    public bool EnableGizmos = false;
    public Transform Origin;
    public Transform mapPanle;
    /// <summary>
    /// Indexed [x, y], column first; Awake allocates it as colomn by row, 14 by 5.
    /// </summary>
    public Grid[,] grids;
    public System.Action UpdatePath;
    public int row;
    public int colomn;
    public static MapManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<MapManager>();
            }
            return instance;
        }
    }
    public float TileW
    {
        get { return PerHorizontal / GridHorizontalLine; }
    }
    public float TileH
    {
        get { return PerVertical / GridVerticalLine; }
    }

    public List<UnityEngine.Rect> Obstacles = new List<UnityEngine.Rect>();

    /// <summary>
    /// Filled in Awake with six y values spaced TileH apart from Origin: the bottom edge of each of
    /// five rows plus the top edge.
    /// </summary>
    public List<float> ypoint = new List<float>();

    public Dictionary<int,int> DicObstacles = new Dictionary<int, int>();

    public UnityAction<Vector2> OnItemDragEvnt;
    public UnityAction OnItemDragDownEvnt;

    public PlayerBase currentPlayer;
    public PlayerBase playerBase;
    
    public GameObject selectObj;
    public Vector3 pos;
    /// <summary>
    /// OnItemDrag sets this true while the dragged footprint is free; GetSelectBuildingInMap
    /// refuses to place while it is false.
    /// </summary>
    public bool enablePos = false;
    /// <summary>
    /// Cell remembered by GuideMapSet so that ClearGuideMapSet can mark it Building again.
    /// </summary>
    private Vector2 lastBuildingCell;
    private void Awake()
    {
        // Set before the grid loops because they write through Instance, which would otherwise
        // search the scene.
        instance = this;

        row = 5;
        colomn = 14;

        //初始化 地图数据
        MapManager.Instance.grids = new Grid[colomn, row];
        for (int i = 0; i < row; i++)
        {
            for (int j = 0; j < colomn; j++)
            {
                MapManager.Instance.grids[j, i] = new Grid(j, i);
            }
        }

        // Wires the drag events to this class's handlers, so invoking OnItemDragEvnt or
        // OnItemDragDownEvnt runs OnItemDrag or OnItemDragDown.
        OnItemDragEvnt += OnItemDrag;
        OnItemDragDownEvnt += OnItemDragDown;

        ypoint.Clear();
        // Six boundaries for five rows. TileH is read here, so PerVertical and GridVerticalLine
        // must already hold their values when Awake runs.
        for (int i = 0; i < 6; i++)
        {
            ypoint.Add(Origin.position.y + i * TileH);
        }
        mapPanle = GameObject.Find("Plane").transform;
    }
    

    public void ReSetMap()
    {
        
        // Only Building and Obstacle cells return to Normal; any other type a footprint wrote
        // stays as it is.
        foreach(Grid item in grids)
        {
            if(item.type==GridType.Building || item.type==GridType.Obstacle)
            {
                item.type = GridType.Normal;
            }
        }
    }
    //选中本地图位置,为了显示小方块，判断地块是否能可以
    public Vector3 GetSelectBuildingInMap(Vector2 mousePosInWorld)
    {
        // Converts the point to a cell. If there is a current player with a footprint, its grid
        // type is written into every free footprint cell on the board, skipping off-board,
        // Obstacle and Building cells, and UpdateMonsterPath is broadcast. The cast truncates
        // toward zero, so a point half a tile left of Origin still gives index 0; the separate
        // negative checks catch that case.
        Vector2 posInMap = mousePosInWorld - (Vector2)Origin.position;
        //得到索引位置
        int indexX = (int)(posInMap.x / TileW);
        int indexY = (int)(posInMap.y / TileH);
        //检测下鼠标是否在area范围内,如果不是直接return做后面的动作
        if (posInMap.x < 0 || posInMap.y < 0 || indexX >= PerHorizontal / TileW || indexX < 0 || indexY >= PerVertical / TileH || indexY < 0 || !enablePos)
        {
            Debug.Log("______");
            // Converted to the Vector3 (-6, 0, 0), a fixed value callers get instead of a cell
            // centre.
            return new Vector2(-6,0);
        }

        if(currentPlayer != null && currentPlayer.towerInfo.PosAreas.Count > 0)
        {
            for (int i = 0; i < currentPlayer.towerInfo.PosAreas.Count; i++)
            {
                // PosAreas entries are cell offsets from the pointed cell; e.g. offset (1, 0) from
                // cell (3, 2) marks cell (4, 2).
                int _indexX = indexX + (int)currentPlayer.towerInfo.PosAreas[i].x;
                int _indexY = indexY + (int)currentPlayer.towerInfo.PosAreas[i].y;
                if (_indexX < GridHorizontalLine && _indexX >= 0 && _indexY < GridVerticalLine && _indexY >= 0)
                {
                    if (grids[_indexX, _indexY].type != GridType.Obstacle && grids[_indexX, _indexY].type != GridType.Building)
                    {
                        grids[_indexX, _indexY].type = currentPlayer.towerInfo.gridType;
                    }
                }

            }

            Messenger.Broadcast(MessageEventType.UpdateMonsterPath);
        }
        // enablePos is set true again after placing. Worked centre: with TileW 2 and TileH 1.5,
        // cell (3, 2) returns (7 + origin x, 3.75 + origin y, 0).
        enablePos = true;
        //返回的是区域的中心点
        return new Vector3(indexX * TileW + TileW / 2 + Origin.position.x, indexY * TileH + TileH / 2 + Origin.position.y, 0f);
    }

   

    //给地图的数据进行标记
    public void CreateBuildInMap(Vector2 mousePosInWorld)
    {
        // Commits the playerBase field's footprint at the pointed cell. Each free footprint cell
        // gets its grid type and moves the object to the raw pointer position. Then the collider,
        // idle state, path broadcast and draw order are set.
        Vector2 posInMap = mousePosInWorld - (Vector2)Origin.position;
        //得到索引位置
        int indexX = (int)(posInMap.x / TileW);
        int indexY = (int)(posInMap.y / TileH);
        //检测下鼠标是否在area范围内,如果不是直接return做后面的动作
        if (posInMap.x < 0 || posInMap.y < 0  || indexX >= PerHorizontal / TileW || indexX < 0 || indexY >= PerVertical / TileH || indexY < 0)
        {
            Debug.Log("______");
            return;
        }
        // The block below runs whenever the footprint is non-empty, even if every footprint cell
        // was blocked and none was marked.
        if (playerBase != null && playerBase.towerInfo.PosAreas.Count>0)
        {
            for (int i = 0; i < playerBase.towerInfo.PosAreas.Count; i++)
            {
                int _indexX = indexX + (int)playerBase.towerInfo.PosAreas[i].x;
                int _indexY = indexY + (int)playerBase.towerInfo.PosAreas[i].y;
                if (_indexX < GridHorizontalLine && _indexX >= 0 && _indexY < GridVerticalLine && _indexY >= 0)
                {
                    if (grids[_indexX, _indexY].type != GridType.Obstacle && grids[_indexX, _indexY].type != GridType.Building)
                    {
                        Debug.Log("11111111111111111111111");
                        grids[_indexX, _indexY].type = playerBase.towerInfo.gridType;
                        playerBase.transform.position = mousePosInWorld;
                    }
                }

            }

            playerBase._collider.enabled = true;
            playerBase.mstateControl.SwitchState(LevelCore.ENUM_AttanckState.None);
            Messenger.Broadcast(MessageEventType.UpdateMonsterPath);
            Vector2 vector = GetRowClowInMap(playerBase.transform.position);
            // Lower rows draw in front: row 0 gets order 5 and row 4 gets order 1.
            playerBase.mrenderer.sortingOrder = 5 - (int)vector.y;
        }
    }
    
    public void CreateBuildInMap(PlayerBase playerBase)
    {
        // Marks the footprint at the object's current position with the same rules as the pointer
        // overload. It does not move the object, broadcast, or touch its collider, state or draw
        // order.
        Vector2 posInMap = (Vector2)playerBase.transform.position - (Vector2)Origin.position;
        //得到索引位置
        int indexX = (int)(posInMap.x / TileW);
        int indexY = (int)(posInMap.y / TileH);
        //检测下鼠标是否在area范围内,如果不是直接return做后面的动作
        if (posInMap.x < 0 || posInMap.y < 0 || indexX >= PerHorizontal / TileW || indexX < 0 || indexY >= PerVertical / TileH || indexY < 0)
        {
            return;
        }
        if (playerBase.towerInfo.PosAreas.Count > 0)
        {
            for (int i = 0; i < playerBase.towerInfo.PosAreas.Count; i++)
            {
                int _indexX = indexX + (int)playerBase.towerInfo.PosAreas[i].x;
                int _indexY = indexY + (int)playerBase.towerInfo.PosAreas[i].y;
                if (_indexX < GridHorizontalLine && _indexX >= 0 && _indexY < GridVerticalLine && _indexY >= 0)
                {
                    if (grids[_indexX, _indexY].type != GridType.Obstacle && grids[_indexX, _indexY].type != GridType.Building)
                    {
                        Debug.Log("11111111111111111111111");
                        grids[_indexX, _indexY].type = playerBase.towerInfo.gridType;
                    }
                }

            }

        }
        
    }
    
    public void SetMapStatus(Transform obj)
    {
        // Marks only the single cell under the object, not its footprint. There is no bounds
        // check, so a position outside the array throws IndexOutOfRangeException, and the object
        // must carry a PlayerBase.
        Vector2 posInMap = (Vector2)obj.transform.position - (Vector2)Origin.position;
        //得到索引位置
        int indexX = (int)(posInMap.x / TileW);
        int indexY = (int)(posInMap.y / TileH);
        if (grids[indexX, indexY].type != GridType.Obstacle && grids[indexX, indexY].type != GridType.Building)
        {
            Debug.Log("SetMapStatus11111111111111111111111");
            grids[indexX, indexY].type = obj.GetComponent<PlayerBase>().towerInfo.gridType;
        }
    }

    public void SetMapStatusByPos(Transform obj,Vector2 pos)
    {
        // Same single-cell marking as SetMapStatus, but the cell comes from pos rather than from
        // the object's position.
        Vector2 posInMap = pos - (Vector2)Origin.position;
        //得到索引位置
        int indexX = (int)(posInMap.x / TileW);
        int indexY = (int)(posInMap.y / TileH);

        if (grids[indexX, indexY].type != GridType.Obstacle && grids[indexX, indexY].type != GridType.Building)
        {
            Debug.Log("SetMapStatusByPos222222");
            grids[indexX, indexY].type = obj.GetComponent<PlayerBase>().towerInfo.gridType;
        }

    }

    public Vector2 GetRowClowInMap(Vector2 mousePosInWorld)
    {
        // Returns the raw cell index with no bounds check, so off-board points give negative or
        // too-large indices; GetMatrixIndex does the same math.
        Vector2 posInMap = mousePosInWorld - (Vector2)Origin.position;
        //得到索引位置
        int indexX = (int)(posInMap.x / TileW);
        int indexY = (int)(posInMap.y / TileH);

        return new Vector2(indexX, indexY);
    }

    //选中本地图位置,为了显示小方块，判断地块是否能可以
    public Vector3 SelectBuildingInMap(Vector2 hitPoint)
    {
        // Returns the cell centre at z = -3 without any bounds, enablePos or cell-type check.
        Vector2 posInMap = hitPoint - (Vector2)Origin.position;
        //得到索引位置
        int indexX = (int)(posInMap.x / TileW);
        int indexY = (int)(posInMap.y / TileH);
        return new Vector3(indexX * TileW + TileW / 2 + Origin.position.x, indexY * TileH + TileH / 2 + Origin.position.y, -3);
    }

    public void OnItemDrag(Vector2 mousePosInWorld)
    {
        // Set true up front; only a blocked footprint cell clears it. An off-board pointer returns
        // early with it still true and the attack area left as it was.
        enablePos = true;
        if (currentPlayer == null)
        {
            Debug.LogError(" non currentPlayer");
            return;
        }
        Vector2 posInMap = mousePosInWorld - (Vector2)Origin.position;
        //得到索引位置 
        int indexX = (int)(posInMap.x / TileW);
        int indexY = (int)(posInMap.y / TileH);
        //检测下鼠标是否在area范围内,如果不是直接return做后面的动作
        if (posInMap.x < 0 || posInMap.y < 0 || indexX >= GridHorizontalLine || indexX < 0  || indexY >= GridVerticalLine  || indexY < 0 )
        {
             Debug.Log("1111111111111111111111:" + posInMap.x +"__" + posInMap.y + "___" + indexX +"___" + PerHorizontal + "_" + indexY + "_" + PerHorizontal);
            return;
        }
        // Only camp 1 footprints are checked; for any other camp enablePos stays true and the
        // attack area is shown.
        if (currentPlayer.towerInfo.PosAreas.Count > 0 && currentPlayer.towerInfo.Camp == 1)
        {

            for (int i = 0; i < currentPlayer.towerInfo.PosAreas.Count; i++)
            {
                int _indexX = indexX + (int)currentPlayer.towerInfo.PosAreas[i].x;
                int _indexY = indexY + (int)currentPlayer.towerInfo.PosAreas[i].y;
                if (_indexX < GridHorizontalLine && _indexX >= 0 && _indexY < GridVerticalLine && _indexY >= 0)
                {
                    if (grids[_indexX, _indexY].type != GridType.Obstacle && grids[_indexX, _indexY].type != GridType.Building)
                    {
                       
                        //显示
                        currentPlayer.SetBuildColor(Color.green, i);
                    }
                    else
                    {
                        // One blocked cell is enough to forbid placement, but the loop continues
                        // so that every footprint part gets its own colour by index i.
                        enablePos = false;
                        //隐藏
                        currentPlayer.SetBuildColor(Color.red, i);
                    }
                }

            }
        }
        
        if(enablePos)
        {
            currentPlayer.ShowAttackArea();
        }
        else
        {
            currentPlayer.HideAttackArea();
        }
    }

    public Vector3 EnableToBuild(int xNum, int yNum)
    {
        // Returns the cell centre when the cell is neither Obstacle nor Building, else
        // Vector3.zero, which RandomPos treats as the blocked marker.
        if (grids[xNum, yNum].type != GridType.Obstacle && grids[xNum, yNum].type != GridType.Building)
        {
            return new Vector3(xNum * TileW + TileW / 2 + Origin.position.x, yNum * TileH + TileH / 2 + Origin.position.y);
        }
        return Vector3.zero;
    }

    public Vector3 EnableToBuildObstacle(int xNum, int yNum)
    {
        // Only Obstacle blocks here; a Building cell still yields its centre.
        if (grids[xNum, yNum].type != GridType.Obstacle)
        {
            return new Vector3(xNum * TileW + TileW / 2 + Origin.position.x, yNum * TileH + TileH / 2 + Origin.position.y);
        }
        return Vector3.zero;
    }

    public Vector3 EnableToBuildMonster(int xNum, int yNum)
    {
        // Same test as EnableToBuildObstacle: only an Obstacle cell yields Vector3.zero.
        if (grids[xNum, yNum].type != GridType.Obstacle)
        {
            return new Vector3(xNum * TileW + TileW / 2 + Origin.position.x, yNum * TileH + TileH / 2 + Origin.position.y);
        }
        else
            return Vector3.zero;
    }

    public bool OutOfEdge(Vector2 mousePosInWorld)
    {
        // True when the point lies left of or below Origin or beyond the last cell; same bounds as
        // GetSelectBuildingInMap, without the enablePos test.
        Vector2 posInMap = mousePosInWorld - (Vector2)Origin.position;
        //得到索引位置
        int indexX = (int)(posInMap.x / TileW);
        int indexY = (int)(posInMap.y / TileH);
        //检测下鼠标是否在area范围内,如果不是直接return做后面的动作
        if (posInMap.x < 0 || posInMap.y < 0 || indexX >= PerHorizontal / TileW || indexX < 0 || indexY >= PerVertical / TileH || indexY < 0)
        {
            return true;
        }
        return false;
    }

    //点击松开
    public void OnItemDragDown()
    {
        // Finalises a dropped tower and needs a non-null currentPlayer. It enables the player,
        // rebuilds its attack area, idles it, re-enables its collider, broadcasts its energy cost
        // and sets its draw order from its row.
        currentPlayer.enabled = true;
        currentPlayer.InitAttackArea();
        currentPlayer.mstateControl.SwitchState(LevelCore.ENUM_AttanckState.None);
        currentPlayer._collider.enabled = true;
        Messenger.Broadcast<int>(MessageEventType.BuildingCostSp,currentPlayer.towerInfo.useEnergy);
        //隐藏背景
        currentPlayer.HideBiuldBg();
        //隐藏攻击空间
        currentPlayer.HideAttackArea();
        Vector2 cell = GetRowClowInMap( currentPlayer.transform.position);
        currentPlayer.mrenderer.sortingOrder = 5-(int)cell.y;
    }

    //得到矩阵下标
    public Vector2 GetMatrixIndex(Vector2 mousePosInWorld)
    {
        Vector2 posInMap = mousePosInWorld - (Vector2)Origin.position;
        //得到索引位置
        int indexX = (int)(posInMap.x / TileW);
        int indexY = (int)(posInMap.y / TileH);

        return new Vector2(indexX, indexY);
    }

    //删除建筑物对象 清除 地图中的数据
    public void ClearMapObstacle(Vector2 mousePosInWorld)
    {
        // Resets only the one cell under the point, so other footprint cells stay marked; an
        // off-board point throws.
        Vector2 posInMap = mousePosInWorld - (Vector2)Origin.position;
        //得到索引位置
        int indexX = (int)(posInMap.x / TileW);
        int indexY = (int)(posInMap.y / TileH);
        if (grids[indexX, indexY].type == GridType.Building || grids[indexX, indexY].type == GridType.Obstacle)
        {
            grids[indexX, indexY].type = GridType.Normal;
        }
        Debug.Log(1);
    }
    
    //怪物出生点
    public Vector3 GetMonsterStartPos(int column,int row)
    {
        // Centre of the given cell; the parameter row hides the field of the same name. RandomPos
        // uses cell (0, 2) as its base.
        Vector3 startPos = new Vector3(column * TileW + TileW / 2 + Origin.position.x, row * TileH + TileH / 2 + Origin.position.y);
        return startPos;
    }
    //得到原点位置
    public Vector3 OriginPosition()
    {
        return Origin.transform.position;
    }


    private void Update()
    {
        //检测删除
        if (Input.GetMouseButtonDown(0) && BattleControl.Instance.DeleteStatus)
        {
            //鼠标左键点击物体检测
            LayerMask _layerMask = 0x0100;
            // On a left click in delete mode, the first collider under the pointer on the masked
            // layers must carry a PlayerBase. Only objects with AutoCreate false are removed, by
            // zeroing Hp, and their useEnergy is passed to the Lua BattleView.RemoveBuilding.
            Collider2D[] hit = Physics2D.OverlapPointAll(Camera.main.ScreenToWorldPoint(Input.mousePosition), _layerMask);
            //检测到了
            if (hit.Length > 0)
            {
                //可以移除的塔 
                PlayerBase playerBase = hit[0].GetComponent<PlayerBase>();
                if (!playerBase.AutoCreate)
                {
                    playerBase.Hp = 0;
                    LuaFramework.Util.CallFunction("BattleView.RemoveBuilding", playerBase.towerInfo.useEnergy);
                }
                
            }
        }
    }

    //随机生成怪物的位置
    public Vector3 RandomCreate(int Id,bool create)
    {
        // Passes an empty list and Id to the Lua BattleControl.GetRangeInfo, then picks from
        // whatever offsets the list holds; if it stays empty the result is Vector3.zero.
        List<Vector2> pos = new List<Vector2>();
        LuaFramework.Util.CallFunction("BattleControl.GetRangeInfo", Id, pos);
        return RandomPos(pos, create);
    }


    public Vector3 RandomPos(List<Vector2> pos, bool create =false)
    {
        // poses collects free cells and poses1 collects Obstacle cells as a fallback; Building
        // cells and off-board points are dropped.
        List<Vector3> poses = new List<Vector3>();
        List<Vector3> poses1 = new List<Vector3>();
        foreach (var item in pos)
        {
            // Offsets are in tiles from the centre of cell (0, 2); e.g. offset (3, 1) with TileW 2
            // and TileH 1.5 lands on the centre of cell (3, 3).
            float x = item.x * TileW;
            float y = item.y * TileH;

            Vector3 _monsterPos = GetMonsterStartPos(0, 2) + new Vector3(x, y);
            bool _out = OutOfEdge(_monsterPos);
            if (_out)
            {
                continue;
            }
            Vector2 matrixIndex = GetMatrixIndex(_monsterPos);
            // Checked first so that Obstacle cells land in poses1; the next test then drops
            // Building cells, which EnableToBuild also rejects.
            if (EnableToBuildObstacle((int)matrixIndex.x, (int)matrixIndex.y) == Vector3.zero)
            {
                poses1.Add(_monsterPos);
                continue;
            }
            if (EnableToBuild((int)matrixIndex.x, (int)matrixIndex.y) == Vector3.zero)
            {
                continue;
            }
            poses.Add(_monsterPos);

        }
        if (poses.Count > 0)
        {
            int ranPosNum = UnityEngine.Random.Range(0, poses.Count);
            return poses[ranPosNum];
        }
        // Obstacle cells are used only when no free cell exists and create is false; otherwise
        // Vector3.zero means no position.
        if (poses1.Count > 0 && !create)
        {
            int ranPosNum = UnityEngine.Random.Range(0, poses1.Count);
            return poses1[ranPosNum];
        }
        return Vector3.zero;
    }

    /// <summary>
    /// 设置指引选中标记
    /// </summary>
    /// <param name="_clow"></param>
    /// <param name="_row"></param>
    public void GuideMapSet(int _clow,int _row)
    {

        // Scans row by row, keeping the last Building cell found, then turns every cell into
        // Building and reopens only the target, so just that cell can take a placement. If no
        // Building cell exists, lastBuildingCell keeps its previous value, (0, 0) at first.
        for (int i = 0; i < row; i++)
        {
            for (int j = 0; j < colomn; j++)
            {
                if (grids[j, i].type == GridType.Building)
                {
                    lastBuildingCell = new Vector2(j, i);
                }
                grids[j,i].type = GridType.Building;
                
            }
        }
        grids[_clow, _row].type = GridType.Normal;
    }

    public void ClearGuideMapSet(int _clow, int _row)
    {
        // Turns every cell Normal, discarding Obstacle and any other type, then marks the target
        // and the cell saved by GuideMapSet as Building; GuideMapSet must run first so that cell
        // is set.
        for (int i = 0; i < row; i++)
        {
            for (int j = 0; j < colomn; j++)
            {
                grids[j, i].type = GridType.Normal;
            }
        }
        grids[_clow, _row].type = GridType.Building;
        grids[(int)lastBuildingCell.x, (int)lastBuildingCell.y].type = GridType.Building;
    }

   
    public void OnDrawGizmos()
    {
        if(EnableGizmos == false)
        {
            return;
        }
        Gizmos.color = Color.yellow;
        // Draws GridHorizontalLine + 1 vertical and GridVerticalLine + 1 horizontal lines, e.g. 10
        // and 6 for the 9 by 5 defaults, spanning PerHorizontal by PerVertical from Origin.
        for (int i = 0; i <= GridHorizontalLine; i++)
        {
            Gizmos.DrawLine(new Vector3(Origin.position.x + TileW * i, Origin.position.y, 0), new Vector3(Origin.position.x + TileW * i, Origin.position.y + PerVertical, 0));
        }
        for (int i = 0; i <= GridVerticalLine; i++)
        {
            Gizmos.DrawLine(new Vector3(Origin.position.x, Origin.position.y + TileH * i, 0), new Vector3(Origin.position.x + PerHorizontal, Origin.position.y + TileH * i, 0));
        }
    }
}
