/*
 * Spawns a tower or a monster at one or more candidate positions, described by a TowerInfo that
 * Lua fills in. Start asks Lua (BattleControl.GetNpcInfoKey) for the unit data of param2 and
 * gathers candidate positions according to param3. It then branches on the returned camp. Camp 1
 * builds at the first position that is on the map and buildable, while any other camp collects
 * every position open to monsters and spawns one unit at a random one. Units come from the battle
 * object factory, whose callback attaches or initialises the PlayerBase component.
 */
using UnityEngine;
using System.Collections.Generic;
using LuaFramework;
using Framework;
using System.Linq;

public class CreateObj : EffectInterface
{
    private PlayerBase player;

    private string param1;

    private int param2;
    private int param3;
    /// <summary>
    /// The list is filled during Start and never cleared, so calling Start again appends to the
    /// earlier positions.
    /// </summary>
    private List<Vector2> pos;
    private TowerInfo Tinfo;
    private Shooting shooting;
    private bool canCreate;
    public CreateObj(PlayerBase player,Shooting shooting, string param1, string param2, string param3)
    {
        this.player = player;
        this.shooting = shooting;
        pos = new List<Vector2>();
        // param2 is required and int.Parse throws on an empty string, unlike the optional param3.
        this.param2 = int.Parse(param2);
        this.param1 = param1;
        if (!string.IsNullOrEmpty(param3))
        {
            this.param3 = int.Parse(param3);
        }
    }
    public void Start()
    {
        Tinfo = new TowerInfo();
        // -1 reuses the owner's own prefab id and overwrites param2, so later Starts keep that id.
        if (param2 == -1)
        {
            param2 = player.towerInfo.prefabID;
        }
        LuaFramework.Util.CallFunction("BattleControl.GetNpcInfoKey", param2, Tinfo);
        Debug.Log("param3" + param3);

        // param3 selects the position source. 0 is a Lua range from param1 given as tile offsets,
        // and a positive value is one numbered grid cell. -1 to -9 is a column with a random row,
        // and -10 or below is a Lua range anchored at start cell (0,2).
        if (param3 == 0)
        {
            LuaFramework.Util.CallFunction("BattleControl.GetRangeInfo", int.Parse(param1), pos);
        }
        else if (param3 > 0)
        {
            // Cells are numbered 9 per row, starting from 1. param3 10 gives row 3, column 0.
            // param3 9 gives row 3, column -1, which is corrected below to row 4, column 8.
            float row = 4 - Mathf.Floor(param3 / 9);
            int column = param3 % 9 - 1;
            if (column < 0)
            {
                row++;
                column = 8;
            }
            pos.Add(MapManager.Instance.GetMonsterStartPos(column, (int)row));
        }
        else if (param3 <= -1 && param3 >= -9)
        {
            // Random.Range with ints excludes the maximum, so the row is 0 to 3; param3 -3 gives
            // column 2.
            int i = Random.Range(0, 4);
            int j = -param3 - 1;
            pos.Add(MapManager.Instance.GetMonsterStartPos(j, i));
        }
        else
        {
            // A range id of -10 or below is passed to Lua by its absolute value.
            LuaFramework.Util.CallFunction("BattleControl.GetRangeInfo", -param3, pos);
        }

        canCreate = false;

        Debug.Log("Tinfo.Camp" + Tinfo.Camp);

        if (Tinfo.Camp == 1)//create tower
        {
            foreach (var item in pos)
            {
                Vector3 _pos;
                float tempX = (item.x * MapManager.Instance.TileW);
                float tempY = (item.y * MapManager.Instance.TileH);

                // Offsets are in tiles, scaled by tile size and mirrored on x by the owner's
                // Direction. For -10 and below they start from start cell (0,2); otherwise they
                // start from the owner's position.
                if (param3 <= -10)
                {
                    _pos = MapManager.Instance.GetMonsterStartPos(0, 2) + new Vector3(player.Direction * tempX, tempY, 0);
                }
                else
                {
                    _pos = player.transform.position + new Vector3(player.Direction * tempX, tempY, 0);
                }
                // For a single-cell param3 (positive or -1 to -9), the offset result is replaced
                // by the map position already stored in pos[0].
                if (param3 != 0 && param3 > -10)
                {
                    _pos = pos[0];
                }
                if (MapManager.Instance.OutOfEdge(_pos))
                {
                    Debug.Log("create out of edge");
                    continue;
                }
                Vector2 cell = MapManager.Instance.GetMatrixIndex(_pos);
                // A zero vector from EnableToBuild means the cell cannot take a building, so that
                // candidate is skipped.
                if (MapManager.Instance.EnableToBuild((int)cell.x, (int)cell.y) == Vector3.zero)
                {
                    Debug.Log("none place to create");
                    continue;
                }

                // _pos is declared inside the loop body, so the lambda captures this iteration's
                // position.
                Framework.Singleton<BattleControl>.Instance.objFactory.CreateObjFactory(Tinfo, (GameObject obj) =>
                {
                    PlayerBase playerBase = obj.GetComponent<PlayerBase>();
                    if (playerBase == null)
                    {
                        Debug.Log("Tinfo.Camp" + Tinfo.Camp);
                        // An object without a PlayerBase gets a Player added first. Both paths
                        // then initialise it, set it as MapManager's playerBase, and call
                        // CreateBuildInMap at _pos.
                        playerBase = obj.AddComponent<Player>();
                        playerBase.Initialize(Tinfo);

                        MapManager.Instance.playerBase = playerBase;

                        MapManager.Instance.CreateBuildInMap(_pos);
                    }
                    else
                    {


                        playerBase.Initialize(Tinfo);
                        MapManager.Instance.playerBase = playerBase;

                        MapManager.Instance.CreateBuildInMap(_pos);
                    }
                });

                // Only the first candidate that passes both checks gets a tower.
                break;
            }
        }
        else
        {

            List<Vector3> poss = new List<Vector3>();
            foreach (var item in pos)
            {
                float tempX = (item.x * MapManager.Instance.TileW);
                float tempY = (item.y * MapManager.Instance.TileH);
                Debug.Log(string.Format("{0},{1}", item.x, item.y));
                Vector3 _pos;
                if (param3 <= -10)
                {
                    _pos = MapManager.Instance.GetMonsterStartPos(0, 2) + new Vector3(player.Direction * tempX, tempY, 0);
                }
                else
                {
                    _pos = player.transform.position + new Vector3(player.Direction * tempX, tempY, 0);
                }
                if (param3 != 0 && param3 > -10)
                {
                    _pos = pos[0];
                }
                if (MapManager.Instance.OutOfEdge(_pos))
                {
                    continue;
                }
                Vector2 cell = MapManager.Instance.GetMatrixIndex(_pos);
                // Monsters are checked with EnableToBuildMonster instead, and every passing
                // position is kept for a random pick in the callback.
                if (MapManager.Instance.EnableToBuildMonster((int)cell.x, (int)cell.y) == Vector3.zero)
                {
                    continue;
                }
                poss.Add(_pos);
            }
            Debug.Log(poss.Count);
            if (poss.Count > 0)
            {
                Framework.Singleton<BattleControl>.Instance.objFactory.CreateObjFactory(Tinfo, (GameObject obj) =>
                    {
                        // The index is drawn inside the callback, and only one unit is spawned per
                        // Start, however many positions passed.
                        int index = Random.Range(0, poss.Count);
                        PlayerBase playerBase = obj.GetComponent<PlayerBase>();

                        if (playerBase == null)
                        {
                            Monster monster = obj.AddComponent<Monster>();
                            monster.towerInfo = Tinfo;
                        // monster.Start is called by hand right after towerInfo is set, so it runs
                        // with the spawned unit data.
                        monster.Start();
                            if (player != null)
                            {

                                obj.transform.position = poss[index];
                                Vector2 rc = MapManager.Instance.GetRowClowInMap(obj.transform.position);
                                // Sorting order is 5 minus rc.y: rc.y 0 gives 5 and rc.y 4 gives
                                // 1, so smaller rc.y draws on top.
                                monster.mrenderer.sortingOrder = 5 - (int)rc.y;
                            }
                            //指定生成位置 为玩家
                            if (shooting != null)
                            {
                                // When both player and shooting are set, the shooting position
                                // replaces the chosen cell, but the sorting order stays as
                                // computed from that cell.
                                obj.transform.position = shooting.transform.position;
                            }

                        }
                        else
                        {

                            playerBase.towerInfo = Tinfo;

                        playerBase.Initialize(Tinfo);
                            if (player != null)
                            {

                                obj.transform.position = poss[index];
                                Vector2 rc = MapManager.Instance.GetRowClowInMap(obj.transform.position);
                                playerBase.mrenderer.sortingOrder = 5 - (int)rc.y;
                            }
                            //指定生成位置 为玩家
                            if (shooting != null)
                            {
                                obj.transform.position = shooting.transform.position;
                            }
                        }
                    });
            }
        }




    }

    public void Start(BuffRule buffRule)
    {
        
    }

    public void Update()
    {

    }

    public void Destory()
    {

    }
}
