/*
 * Moves units on the battle map: the owner (or the shooting object), each attacker in the
 * dictionary, or each mAttacker, chosen by param1. The constructor parses a range id and a target
 * cell into pos, param2 and param3, and records the map bounds. ChangePos either tweens a unit
 * over 0.5 seconds to a random spot from the range, clamped to those bounds, or teleports it to a
 * start column or numbered cell. During a tween the unit is paused and then resumed on completion,
 * and camp 1 units have their map cells updated with the move.
 */
using UnityEngine;
using LuaFramework;
using System.Collections.Generic;
using DG.Tweening;

public class ObjMove : EffectInterface
{
    private PlayerBase player;
    private Shooting shooting;
    private List<Vector2> pos;

    private string type;
    private int param2;
    /// <summary>
    /// Set when param2 is negative, so that offsets are measured from the effect's owner instead of
    /// from the moved unit.
    /// </summary>
    private bool self = false;

    private float limitX;
    private float limitF;
    private float limitT;
    private float limitB;
    private int param3;

    public ObjMove(PlayerBase player, Shooting shooting, string param1, string param2, string param3)
    {
        this.player = player;
        this.shooting = shooting;
        pos = new List<Vector2>();
        if (!string.IsNullOrEmpty(param2))
        {
            this.param2 = int.Parse(param2);
            if (this.param2 < 0)
            {
                self = true;
            }

            // Range ids are passed by absolute value, so -5 and 5 fill pos with the same tile
            // offsets.
            Util.CallFunction("BattleControl.GetRangeInfo", Mathf.Abs(this.param2), pos);
        }

        if (!string.IsNullOrEmpty(param3))
        {
            this.param3 = int.Parse(param3);

            // A param3 above -10 becomes the cell number in param2, and param3 is reset to 0. A
            // param3 of -10 or below instead adds that range's entries to pos and stays nonzero,
            // which makes ChangePos use RandomPos.
            if (this.param3 > -10)
            {
                this.param2 = this.param3;
                this.param3 = 0;
            }
            else
            {
                Util.CallFunctionObj("BattleControl.GetRangeInfo", -this.param3, pos);
            }


        }

        type = param1;

        // The bounds are the x of columns 0 and 8 in row 1 and the y of rows 0 and 4 in column 8;
        // every tweened target is clamped into them.
        limitX = MapManager.Instance.GetMonsterStartPos(8, 1).x;
        limitF = MapManager.Instance.GetMonsterStartPos(0, 1).x;
        limitT = MapManager.Instance.GetMonsterStartPos(8, 4).y;
        limitB = MapManager.Instance.GetMonsterStartPos(8, 0).y;




    }
    public void Start()
    {
        Debug.Log("11111111111111:" + type);
        switch (type)
        {
            case "1":
                if (player != null)
                {
                    
                    ChangePos(player.transform);
                }
                else
                {
                    ChangePos(shooting.transform);
                }
                break;
            case "2":
                if (player != null)
                {
                    foreach (var item in player.attacker)
                    {
                        ChangePos(item.Value.transform);
                    }
                }
                break;
            case "3":
                if (player != null)
                {
                    foreach (var item in player.mAttacker)
                    {
                        ChangePos(item.transform);
                    }
                }
                else
                {
                    Debug.Log(shooting.mAttacker.Count);

                    foreach (var item in shooting.mAttacker)
                    {
                        Debug.Log("___move:" + item.name);
                        ChangePos(item.transform);
                    }
                }



                break;
        }
    }

    void ChangePos(Transform obj)
    {
        PlayerBase player = obj.transform.GetComponent<PlayerBase>();
        Debug.Log((player != null ? player.towerInfo.controlswitch + "__" : "") + obj.name);
        // Units without a PlayerBase, dead units, and units with controlswitch 2 or 4 are skipped,
        // but the owner's own transform is exempt from this check.
        if (player == null || player.Hp <= 0 || player.towerInfo.controlswitch == 2 || player.towerInfo.controlswitch == 4)
        {
            if (this.player == null || obj.transform != this.player.transform)
            {
                return;
            }
        }
        Debug.Log("1111");

        int camp = player.towerInfo.Camp;
        Vector2 oldPos = obj.transform.position;
        float tempX = 0, tempY = 0;
        if (pos != null && pos.Count > 0)
        {
            Vector3 posTemp = Vector3.zero;
            Debug.Log(param3 != 0);
            Debug.Log(limitF + "__" + limitX + "__" + limitB + "__" + limitT);
            // A nonzero param3 means pos came from a range of -10 or below: RandomPos picks a map
            // position from it, and a zero result cancels the move.
            if (param3 != 0)
            {
                posTemp = MapManager.Instance.RandomPos(pos, true);
                if (posTemp==Vector3.zero)
                {
                    return;
                }
                posTemp.x = Mathf.Clamp(posTemp.x, limitF, limitX);
                posTemp.y = Mathf.Clamp(posTemp.y, limitB, limitT);
                Debug.Log(posTemp.y);
                // The unit is paused before the tween and resumed in OnComplete, where camp 2
                // units also get pathControl.Count() called.
                obj.GetComponent<PlayerBase>().playerPauseAction();
                if (camp == 1)
                {
                    // For camp 1 the new cell is marked at once, and the old one is cleared only
                    // after the tween completes.
                    MapManager.Instance.SetMapStatusByPos(obj.transform, posTemp);
                }
                obj.transform.DOMove(posTemp, 0.5f, false).OnComplete(() =>
                {
                    obj.GetComponent<PlayerBase>().playerBegain();
                if (obj.GetComponent<PlayerBase>().towerInfo.Camp == 2)
                {
                    Debug.Log("1111111111111111111");
                    obj.GetComponent<Monster>().pathControl.Count();
                }
                if (camp == 1)
                    {
                        MapManager.Instance.ClearMapObstacle(oldPos);
                    }
                });


                return;
            }

            // Otherwise one offset is picked at random, converted from tiles to world units, and
            // mirrored on x when the effect's side is camp 2. An offset of (2,1) moves a camp 2
            // unit by -2 tiles in x and 1 tile in y.
            int index = Random.Range(0, pos.Count);
            tempX = pos[index].x * MapManager.Instance.TileW;
            tempY = pos[index].y * MapManager.Instance.TileH;
            if ((this.player != null ? this.player.towerInfo.Camp : shooting.camp) == 2)
            {
                tempX = -tempX;
            }
            if (!self)
            {
                posTemp = obj.transform.position + new Vector3(tempX, tempY, 0);
            }
            else
            {
                // With self set, the target is relative to the owner, or to the shooting object
                // when there is no owner.
                posTemp = (this.player != null ? this.player.transform : shooting.transform).position + new Vector3(tempX, tempY, 0);
            }
            posTemp.x = Mathf.Clamp(posTemp.x, limitF, limitX);
            posTemp.y = Mathf.Clamp(posTemp.y, limitB, limitT);
            Debug.Log(posTemp);
            obj.GetComponent<PlayerBase>().playerPauseAction();
            if (camp == 1)
            {
                MapManager.Instance.SetMapStatusByPos(obj.transform, posTemp);
            }
            Debug.Log("11111");
            obj.transform.DOMove(posTemp, 0.5f, false).OnComplete(() =>
            {
                obj.GetComponent<PlayerBase>().playerBegain();
                if (obj.GetComponent<PlayerBase>().towerInfo.Camp == 2)
                {
                    Debug.Log("1111111111111111111");
                    obj.GetComponent<Monster>().pathControl.Count();
                }
                if (camp == 1)
                {
                    MapManager.Instance.ClearMapObstacle(oldPos);
                }
            });
        }
        else
        {
            // With an empty pos, param2 picks an absolute cell and the unit is placed at once with
            // no pause or tween: 0 moves it to column 8 of its current row, and -1 moves it to
            // column 0.
            if (param2 == 0)
            {
                Vector2 posTem = MapManager.Instance.GetMatrixIndex(obj.position);
                obj.transform.position = MapManager.Instance.GetMonsterStartPos(8, (int)posTem.y);
            }
            else if (param2 == -1)
            {
                Vector2 posTem = MapManager.Instance.GetMatrixIndex(obj.position);
                obj.transform.position = MapManager.Instance.GetMonsterStartPos(0, (int)posTem.y);
            }
            else
            {
                // Otherwise the cells use the same 9-per-row numbering as CreateObj. param2 20
                // gives row 2, column 1. param2 18 gives row 2, column -1, which is corrected to
                // row 3, column 8.
                int x = 4 - (int)Mathf.Floor(param2 / 9);
                int y = (int)Mathf.Floor(param2 % 9) - 1;
                if (y < 0)
                {
                    x++;
                    y = 8;
                }
                Debug.Log(y + "__" + x);

                obj.transform.position = MapManager.Instance.GetMonsterStartPos(y, x);
            }
            
            // Camp 1 units free the old cell and mark the new one straight away, since the
            // teleport has no tween to wait for.
            if (camp == 1)
            {
                MapManager.Instance.ClearMapObstacle(oldPos);
                MapManager.Instance.SetMapStatus( obj.transform);
            }
            
        }


    }

    public void Update()
    {

    }

    public void Destory()
    {

    }
}
