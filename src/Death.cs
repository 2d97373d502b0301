/*
 * Runs a unit's death. Units on layer 13 only notify Lua through BattleView.HingeDeath. Other
 * units release their map tile, fire the Death event, strip the halo buffs they granted and leave
 * BattleControl's data at once. The remaining cleanup runs at once when there is no skeleton, or
 * from OnUpdate after "DieAction" has played its full duration. That cleanup covers the monster
 * count, the Lua callback, buff effects and returning the object to the factory.
 */
using UnityEngine;
using Spine;
using LuaInterface;
using LuaFramework;

public class Death : IBase
{
    PlayerBase Player;
    TrackEntry t;
    float actionTime;
    public Death(PlayerBase player)
    {
        this.Player = player;
    }
    public int GetInstanceID()
    {
        return 2;
    }

    public void OnEnter(object param1)
    {
        if (Player.gameObject.layer == 13)//绳
        {
            Debug.Log("death_________________");
            Util.CallFunction("BattleView.HingeDeath");
        }
        else
        {
            // The Lua building count drops only for units that started in camp 1.
            if (Player.towerInfo.originCamp == 1)
            {
                Util.CallFunction("LevelControl.RemoveBuildingsCount");
            }
            if (Player.towerInfo.PosAreas.Count > 0)//释放那块地
            {
                MapManager.Instance.ClearMapObstacle(Player.transform.position);
            }
            Player.activeEvent(ActiveEventType.Death);
            foreach (var item in Player.towerInfo.skillInfo)
            {
                if (item.Halo)
                {
                    foreach (var _item in item.skillBuffers)
                    {
                        // Condition 2 halos are tagged with the owner's instance ID, as
                        // SkillInfo.AddHalo applies them; other halos are removed by each buffer's
                        // targetId.
                        if (item.Condition == 2)
                        {
                            item.RemoveHalo(Player.transform.GetInstanceID());
                        }
                        else
                        {
                            item.RemoveHalo(_item.targetId);
                        }

                    }
                }
            }
            BattleControl.Instance.RemoveData(Player.transform.GetInstanceID());
            if (Player.skeletonAnimation != null)
            {
                actionTime = Player.skeletonAnimation.skeletonDataAsset.GetSkeletonData(false).FindAnimation("DieAction").Duration;
                // Pose and tracks are reset so nothing from an earlier animation stays on track 0
                // when the death clip starts.
                Player.skeletonAnimation.skeleton.SetToSetupPose();
                Player.skeletonAnimation.AnimationState.ClearTracks();
                t = Player.skeletonAnimation.state.SetAnimation(0, "DieAction", false);
            }
            else
            {

                if (Player.towerInfo.originCamp == 2)
                {
                    BattleControl.Instance.MonsterCount--;
                }
                if (Player.towerInfo.PosAreas.Count > 0)//释放那块地
                {
                    MapManager.Instance.ClearMapObstacle(Player.transform.position);
                }
                // The callback receives level and position, then the reference is cleared, so it
                // runs at most once per assignment.
                if (Player.LuaFunction != null)
                {
                    Debug.Log("_______________________LuaFunction:" + Player.name);
                    Player.LuaFunction.BeginPCall();
                    Player.LuaFunction.Push(Player.level);
                    Player.LuaFunction.Push(Player.transform.position);
                    Player.LuaFunction.PCall();
                    Player.LuaFunction.EndPCall();
                    Player.LuaFunction = null;
                }
                Player.RemoveBuffEff();
                // The GameObject is handed back to the factory under its towerNmae.
                BattleControl.Instance.objFactory.Release(Player.towerInfo.towerNmae, Player.gameObject);
            }
        }
    }

    public void OnExit(IBase nextState, object param1, object param2)
    {

    }

    public void OnUpdate()
    {
        if (t == null)
        {
            return;
        }
        int loop = (int)(t.TrackTime / t.TrackEnd);
        float trackTime = t.TrackTime - t.TrackEnd * loop;
        // Cleanup waits until the wrapped track time reaches the clip duration read in OnEnter.
        if (trackTime >= actionTime)
        {
            if (Player.LuaFunction != null)
            {
                Debug.Log("_______________________LuaFunction:" + Player.name);
                Player.LuaFunction.BeginPCall();
                Player.LuaFunction.Push(Player.level);
                Player.LuaFunction.Push(Player.transform.position);
                Player.LuaFunction.PCall();
                Player.LuaFunction.EndPCall();
                Player.LuaFunction = null;
            }
            if (Player.towerInfo.originCamp == 2)
            {
                BattleControl.Instance.MonsterCount--;
            }
            Player.RemoveBuffEff();
            BattleControl.Instance.objFactory.Release(Player.towerInfo.towerNmae, Player.gameObject);
        }

    }
}
