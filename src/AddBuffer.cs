/*
 * Applies configured skill buffs to battle units and runs each buff's effect lists. AddBuffer
 * picks target units by its numeric type and loads a SkillBuffer for each id through the Lua
 * BattleControl.GetSkillBuffInfo call. It drops buffs whose effects the target's controlswitch
 * blocks, then either starts a new buff on the target or merges it into one with the same id
 * already held under the same ActiveEventType. SkillBuffer holds one buff's configuration and
 * three effect lists: start effects run when the buff begins, periodic effects run from
 * ActiveEffect when its trigger condition holds, and destroy effects run on removal. Targets keep
 * their buffs in a per-unit dictionary keyed by ActiveEventType, which SkillBufferInit, the halo
 * constructor and AddHaloEffect all write to.
 */
using Assets.Script.Net.pb;
using DG.Tweening;
using LuaFramework;
using System;
using System.Collections.Generic;
using UnityEngine;

public class AddBuffer : EffectInterface
{
    /// <summary>
    /// The numeric values matter: the constructor casts the parsed type string straight to this
    /// enum, so "1" is Self through "4" for EnergyHub. Any other number reaches the default branch
    /// in Start and applies nothing.
    /// </summary>
    public enum BuffType
    {
        Self = 1,
        Attacker,
        BeAttack,
        EnergyHub,
    }

    public BuffType type;
    private PlayerBase player;
    private Shooting shooting;
    private string Id;

    /// <summary>
    /// Holds every buffer recorded by PlayAddBuffer during the last Start, so that Destory can undo
    /// them.
    /// </summary>
    private List<SkillBuffer> buffers;
    /// <summary>
    /// Only read by the log messages in the Destory methods.
    /// </summary>
    private int instance;
    /// <summary>
    /// type must be an integer string, because int.Parse throws on anything else. Id is kept as
    /// text and split into buff ids each time PlayAddBuffer runs.
    /// </summary>
    public AddBuffer(PlayerBase player, Shooting shooting, string type, string Id)
    {
        this.player = player;
        this.shooting = shooting;
        this.Id = Id;
        this.type = (BuffType)int.Parse(type);
    }

    public void Start(BuffRule buffRule)
    {
    }

    public void Start()
    {
        // Replacing the list means Destory only reaches buffers added by the most recent Start.
        buffers = new List<SkillBuffer>();
        switch (type)
        {
            // Attacker targets the values of the player.attacker dictionary. BeAttack below uses
            // the mAttacker collections of both the player and the shooting object.
            case BuffType.Attacker:
                if (player != null)
                {
                    foreach (var  item in player.attacker)
                    {
                        PlayAddBuffer(item.Value);
                    }
                }
                break;
            case BuffType.BeAttack:
                if (player != null)
                {
                  foreach(var item in player.mAttacker)
                    {
                        Debug.Log("被攻击:" + item.name + "__" + player.GetInstanceID());
                        PlayAddBuffer(item);
                    }
                }
                if (shooting != null)
                {

                    foreach (PlayerBase item in shooting.mAttacker)
                    {
                        if (item != null)
                        {
                            PlayAddBuffer(item);

                        }
                        else
                        {
                            Debug.LogError("shooting.mAttacker 被攻击者 已经不存在");
                        }
                    }
                }
                break;
            case BuffType.Self:
                if (player != null)
                {
                    PlayAddBuffer(player);
                }
                break;
            // Targets the shared BattleControl.EnergyHub unit, but only when an owning player
            // exists.
            case BuffType.EnergyHub:
                if (player != null)
                {
                    PlayAddBuffer(BattleControl.EnergyHub);
                }
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Loads every buff id in Id for one target and filters them. Each buff that survives is either
    /// started fresh or merged into the target's existing buff with the same id under the same
    /// ActiveEventType.
    /// </summary>
    void PlayAddBuffer(PlayerBase attacker)
    {
        // This local list shadows the field. It holds only this target's buffs and is appended to
        // the field at the end.
        List<SkillBuffer> buffers = new List<SkillBuffer>();
        List<int> ids = Assets.Script.Net.pb.Common.StringSplit(Id);
        foreach (int item in ids)
        {
            SkillBuffer sBuffer = new SkillBuffer();
            // The Lua side fills the new SkillBuffer in place. A fresh object per id keeps the
            // buffs from sharing state.
            Util.CallFunction("BattleControl.GetSkillBuffInfo", item, sBuffer);
            // Both the periodic and the start effect ids must pass the controlswitch check, so one
            // blocked effect rejects the whole buff.
            if (CanTakeBuff(sBuffer.effectIds, attacker.towerInfo.controlswitch) && CanTakeBuff(sBuffer.AddEffectIds, attacker.towerInfo.controlswitch))
            {
                buffers.Add(sBuffer);
            }
        }
        for (int i = 0; i < buffers.Count; i++)
        {
            // With no list yet for this ActiveEventType, the buff cannot be a duplicate. It is
            // bound to the target, SkillBufferInit registers it in the target's dictionary and
            // builds its effects, and Start runs its start effects.
            if (!attacker.buffers.ContainsKey((ActiveEventType)buffers[i].ActiveType))
            {
                buffers[i].player = attacker;
                buffers[i].objs.Add(attacker.transform);
                buffers[i].SkillBufferInit();
                buffers[i].Start();
            }
            else
            {
                List<SkillBuffer> list = attacker.buffers[(ActiveEventType)buffers[i].ActiveType];
                bool has = false;
                for (int j = 0; j < list.Count; j++)
                {
                    // Buffs match by id, and the existing buff absorbs the new one according to
                    // the new buff's rule. ByTimes adds the counts: existing buffTimes 2 plus
                    // incoming 3 gives 5. ByCount reruns the existing start effects, resets its
                    // trigger counter and raises buffcount, which multiplies how often
                    // ActiveEffect and Destory run its effects. Any other rule overwrites
                    // buffTimes with the incoming value.
                    if (list[j].id == buffers[i].id)
                    {
                        has = true;
                        // 手册中有些Buff不加算,需要添加判断进行区分 buffers[i].buffRule 0按次数 1按加算  2按照不加算
                        if (buffers[i].buffRule == BuffRule.ByTimes)
                        {
                            list[j].buffTimes += buffers[i].buffTimes;
                        }
                        else if (buffers[i].buffRule == BuffRule.ByCount)
                        {
                            list[j].Start();
                            list[j].CurrentActiveTime = 0;
                            list[j].buffcount++;
                        }
                        else
                        {
                            list[j].buffTimes = buffers[i].buffTimes;
                        }

                    }
                }
                // A list for this event type exists but holds no buff with this id, so the new
                // buff is set up the same way as in the first branch.
                if (!has)
                {
                    if(attacker == null || attacker.transform == null)
                    {
                        Debug.LogError("PlayAddBuffer(PlayerBase attacker) attacker 被攻击者 已经不存在");
                    }
                    else
                    {
                        buffers[i].player = attacker;
                        buffers[i].objs.Add(attacker.transform);
                        buffers[i].SkillBufferInit();
                        buffers[i].Start();
                    }
                }
            }
        }
        // Every buff that passed the filter is recorded here, merged ones included, so Destory
        // later calls RemoveBuff on them as well.
        this.buffers.AddRange(buffers);
    }
    /// <summary>
    /// 用于BUFF
    /// </summary>
    public void Update()
    {
    }

    /// <summary>
    /// 限时BUFF
    /// </summary>
    public void Destory(PlayerBase playerBase)
    {
        Debug.Log(" Destory instance" + instance);
        // Runs each recorded buffer's destroy effects and releases its visual. Unlike the
        // parameterless Destory, it leaves the buffers registered on their targets.
        for (int i = 0; i < buffers.Count; i++)
        {
            buffers[i].RemoveBuff();
        }
    }

    /// <summary>
    /// Removes every recorded buffer and also unregisters it, by ActiveType and id, from the unit
    /// it was bound to.
    /// </summary>
    public void Destory()
    {
        Debug.Log(" Destory instance" + instance + "__" + buffers.Count);
        for (int i = 0; i < buffers.Count; i++)
        {
            buffers[i].RemoveBuff();
            if (buffers[i].player != null)
            {
                buffers[i].player.RemoveBuff(buffers[i].ActiveType, buffers[i].id);
            }
        }
    }

    /// <summary>
    /// Returns false as soon as any effect id has a result class that the controlswitch blocks. A
    /// switch of 1 blocks Destroy, 2 blocks MovePos, 3 blocks Controlled, and 4 blocks all three.
    /// An empty id list, or a switch such as 0, passes.
    /// </summary>
    bool CanTakeBuff(List<int> ids, int controlswitch)
    {
        // One EffectInfo is reused, and each Lua call overwrites it for the next id.
        EffectInfo result = new EffectInfo();
        foreach (int item in ids)
        {
            Util.CallFunction("BattleControl.GetSkillResultInfo", item, result);
            if ((BuffResultClass)result.bufferId == BuffResultClass.Destroy)
            {
                if (controlswitch == 1 || controlswitch == 4)
                {
                    return false;
                }
            }
            if ((BuffResultClass)result.bufferId == BuffResultClass.MovePos)
            {
                if (controlswitch == 2 || controlswitch == 4)
                {
                    return false;
                }
            }
            if ((BuffResultClass)result.bufferId == BuffResultClass.Controlled)
            {
                if (controlswitch == 3 || controlswitch == 4)
                {
                    return false;
                }
            }
        }
        return true;
    }
}


/// <summary>
/// Buff 角色 子弹 唯一标识
/// </summary>
public class SkillBuffer
{
    public PlayerBase player;
    public Shooting shooting;
    public int targetId;
    public int team;

    public int id;
    public string name;
    public string effName;
    public string bufferPrefabPath;
    /// <summary>
    /// Pooled visual effect created asynchronously by SkillBufferInit or HaleEffect. RemoveBuff and
    /// ReleaseBuffEff return it to objFactory.
    /// </summary>
    GameObject eff;
    public BuffType buffType;

    public BuffRule buffRule;
    public List<int> AddEffectIds = new List<int>();
    public List<int> RemoveEffectIds = new List<int>();
    /// <summary>
    /// Remaining uses. CutDownBuffTime removes the buff when this reaches zero or below.
    /// </summary>
    public int buffTimes;
    /// <summary>
    /// Stored as an int and cast to ActiveEventType. It is the key into PlayerBase.buffers and
    /// selects the trigger branch in ActiveEffect.
    /// </summary>
    public int ActiveType;
    /// <summary>
    /// Stack count under BuffRule.ByCount. PlayAddBuffer raises it on a merge, and each stack
    /// repeats the periodic and destroy effects once.
    /// </summary>
    public int buffcount = 1;
    public List<int> effectIds = new List<int>();
    /// <summary>
    /// Trigger threshold whose meaning depends on ActiveType: seconds for PreTime, a percentage for
    /// HpPre, and a call count for the other counted events.
    /// </summary>
    public int effectActiveTime;
    /// <summary>
    /// Running counter for PreTime and the counted events. For Death and Build it acts as a
    /// selector instead, as read in ActiveEffect.
    /// </summary>
    public float CurrentActiveTime;

    public List<EffectInterface> effectInterfaces;
    public List<EffectInterface> StartEffectInterfaces;
    public List<EffectInterface> DestoryEffectInterfaces;
    public int sId;
    /// <summary>
    /// Transforms of the units this buff is applied to. SkillBufferInit registers the buff on the
    /// PlayerBase of each one.
    /// </summary>
    public List<Transform> objs = new List<Transform>();

    public SkillBuffer()
    {

    }

    /// <summary>
    /// Copies field values, but lists are references, so the copy shares its id and effect lists
    /// with the source. targetId, sId and objs are not copied, and buffcount starts at 1.
    /// </summary>
    public SkillBuffer(SkillBuffer skillBuffer)
    {
        player = skillBuffer.player;
        shooting = skillBuffer.shooting;
        id = skillBuffer.id;
        name = skillBuffer.name;
        effName = skillBuffer.effName;
        bufferPrefabPath = skillBuffer.bufferPrefabPath;
        eff = skillBuffer.eff;
        buffType = skillBuffer.buffType;
        buffRule = skillBuffer.buffRule;
        AddEffectIds = skillBuffer.AddEffectIds;
        RemoveEffectIds = skillBuffer.RemoveEffectIds;
        buffTimes = skillBuffer.buffTimes;
        ActiveType = skillBuffer.ActiveType;
        effectIds = skillBuffer.effectIds;
        effectActiveTime = skillBuffer.effectActiveTime;
        CurrentActiveTime = skillBuffer.CurrentActiveTime;
        effectInterfaces = skillBuffer.effectInterfaces;
        StartEffectInterfaces = skillBuffer.StartEffectInterfaces;
        DestoryEffectInterfaces = skillBuffer.DestoryEffectInterfaces;
        team = skillBuffer.team;
    }

    /// <summary>
    /// 雷达
    /// </summary>
    /// <param name="AddEffectIds"></param>
    /// <param name="RemoveEffectIds"></param>
    public SkillBuffer(Player player, Shooting shooting, string AddEffectIds, string RemoveEffectIds, string effectIds)
    {
        // Each effect list is built only when its id string is non-empty; otherwise the id list
        // keeps its empty default and the effect list stays null. The buff is then fixed to Halo
        // and registered on the player straight away.
        if (!string.IsNullOrEmpty(effectIds))
        {
            this.effectIds = Assets.Script.Net.pb.Common.StringSplit(effectIds);
            effectInterfaces = BattleControl.Instance.GetSkillEffectInfo(this.effectIds, player, shooting);
        }
        if (!string.IsNullOrEmpty(AddEffectIds))
        {
            this.AddEffectIds = Assets.Script.Net.pb.Common.StringSplit(AddEffectIds);
            StartEffectInterfaces = BattleControl.Instance.GetSkillEffectInfo(this.AddEffectIds, player, shooting);
        }
        if (!string.IsNullOrEmpty(RemoveEffectIds))
        {
            this.RemoveEffectIds = Assets.Script.Net.pb.Common.StringSplit(RemoveEffectIds);
            DestoryEffectInterfaces = BattleControl.Instance.GetSkillEffectInfo(this.RemoveEffectIds, player, shooting);
        }
        this.player = player;
        this.shooting = shooting;
        ActiveType = (int)ActiveEventType.Halo;
        if (player != null)
        {
            if (!player.buffers.ContainsKey((ActiveEventType)ActiveType))
            {
                List<SkillBuffer> lls = new List<SkillBuffer>();
                lls.Add(this);
                player.buffers.Add((ActiveEventType)ActiveType, lls);
            }
            else
            {
                player.buffers[(ActiveEventType)ActiveType].Add(this);
            }
        }
    }

    /// <summary>
    /// 添加听见Buff和雷达Buff
    /// </summary>
    public void AddHaloEffect(PlayerBase playerBase, int id)
    {
        // Clears this template's own start list. The effects that actually run are built on a
        // per-target copy, started at once, and the copy is registered under Halo on the target
        // before its visual is created. Both branches do the same work, except that the first also
        // creates the Halo list. Nothing happens unless AddEffectIds is non-empty and ActiveType
        // is Halo.
        StartEffectInterfaces = new List<EffectInterface>();
        if (AddEffectIds.Count > 0)
        {
            var _player = playerBase;
            if (ActiveType == (int)ActiveEventType.Halo)
            {

                if (!_player.buffers.ContainsKey((ActiveEventType)ActiveType))
                {
                    var lls = new List<SkillBuffer>();
                    // Each target gets its own copy, so targetId, player and the started effects
                    // stay per target, while the configuration lists are shared with the template.
                    SkillBuffer skillBuffer = new SkillBuffer(this);
                    skillBuffer.targetId = id;
                    skillBuffer.player = playerBase;
                    lls.Add(skillBuffer);
                    skillBuffer.StartEffectInterfaces = new List<EffectInterface>();
                    var sBuffeList = BattleControl.Instance.GetSkillEffectInfo(AddEffectIds, _player);
                    foreach (var item in sBuffeList)
                    {
                        item.Start();
                        skillBuffer.StartEffectInterfaces.Add(item);
                    }
                    _player.buffers.Add((ActiveEventType)ActiveType, lls);
                    skillBuffer.HaleEffect();
                }
                else
                {
                    SkillBuffer skillBuffer = new SkillBuffer(this);
                    skillBuffer.targetId = id;
                    skillBuffer.player = playerBase;
                    skillBuffer.StartEffectInterfaces = new List<EffectInterface>();
                    var sBuffeList = BattleControl.Instance.GetSkillEffectInfo(AddEffectIds, _player);
                    foreach (var item in sBuffeList)
                    {
                        item.Start();
                        skillBuffer.StartEffectInterfaces.Add(item);
                    }
                    _player.buffers[(ActiveEventType)ActiveType].Add(skillBuffer);
                    skillBuffer.HaleEffect();
                    Debug.Log("StartEffectInterfaces:" + skillBuffer.StartEffectInterfaces.Count + "__" + playerBase.transform.GetInstanceID());
                }
            }
        }
    }

    /// <summary>
    /// 撤销听见Buff和雷达Buff
    /// </summary>
    public void RemoveHaloEffect(PlayerBase playerBase)
    {
        // Undoes this copy's start effects and detaches it from the target's Halo list. RemoveBuff
        // then runs its destroy effects and releases its visual.
        for (int i = 0; i < StartEffectInterfaces.Count; i++)
        {
            Debug.Log("(StartEffectInterfaces[i]).GetType()" + StartEffectInterfaces[i].GetType());
            if (StartEffectInterfaces[i].GetType() == typeof(ChangeAttributes))
            {
                Debug.Log(playerBase.transform.GetInstanceID());
                StartEffectInterfaces[i].Destory();
            }
            else
            {
                StartEffectInterfaces[i].Destory();
            }
        }
        playerBase.buffers[ActiveEventType.Halo].Remove(this);
        this.RemoveBuff();
    }

    /// <summary>
    /// 设置听见还有雷达
    /// </summary>
    public void HaleEffect()
    {
        if (!string.IsNullOrEmpty(effName))
        {
            // Creation is asynchronous. The callback parents the effect to the player with zero
            // local offset and stores it in eff so it can be released later. Num4 buffs render at
            // sorting order 0 and all others at 6.
            BattleControl.Instance.objFactory.CreateEffectFactory(effName, bufferPrefabPath, (obj) =>
            {
                if (buffType == BuffType.Num4)
                {
                    obj.GetComponent<MeshRenderer>().sortingOrder = 0;
                }
                else
                {
                    obj.GetComponent<MeshRenderer>().sortingOrder = 6;
                }
                obj.transform.SetParent(player.transform, false);
                obj.transform.localPosition = Vector3.zero;
                eff = obj;
            });
        }
    }

    /// <summary>
    /// Must run after player and objs are set, as PlayAddBuffer does. It creates the visual,
    /// registers this buff on each target in objs, and builds the periodic, start and destroy
    /// effect lists. It does not run the start effects; Start does that.
    /// </summary>
    public void SkillBufferInit()
    {
        if (!string.IsNullOrEmpty(effName))
        {
            BattleControl.Instance.objFactory.CreateEffectFactory(effName, bufferPrefabPath, (obj) =>
            {
                if (buffType == BuffType.Num4)
                {
                    obj.GetComponent<MeshRenderer>().sortingOrder = 0;
                }
                else
                {
                    obj.GetComponent<MeshRenderer>().sortingOrder = 6;
                }
                obj.transform.SetParent(player.transform, false);
                obj.transform.localPosition = Vector3.zero;
                eff = obj;
            });
        }
        if (effectIds.Count > 0)
        {
            effectInterfaces = new List<EffectInterface>();
            foreach (var item in objs)
            {
                PlayerBase _player = item.GetComponent<PlayerBase>();

                // A unit's first buff of this event type creates the list. After that, Halo lists
                // skip a buff that is already present, while other types always append.
                if (!_player.buffers.ContainsKey((ActiveEventType)ActiveType))
                {
                    var lls = new List<SkillBuffer>();
                    lls.Add(this);
                    _player.buffers.Add((ActiveEventType)ActiveType, lls);
                }
                else
                {
                    if (ActiveType == (int)ActiveEventType.Halo)
                    {
                        if (!_player.buffers[(ActiveEventType)ActiveType].Contains(this))
                        {
                            _player.buffers[(ActiveEventType)ActiveType].Add(this);
                        }
                    }
                    else
                    {
                        _player.buffers[(ActiveEventType)ActiveType].Add(this);
                    }
                }
                // Each pass replaces effectInterfaces, so the list built for the last target in
                // objs is the one kept.
                effectInterfaces = BattleControl.Instance.GetSkillEffectInfo(effectIds, _player,shooting);
            }
        }
        if (AddEffectIds.Count > 0)
        {
            // Start effects accumulate across all targets in objs, one set per target.
            StartEffectInterfaces = new List<EffectInterface>();

            foreach (var item in objs)
            {
                PlayerBase _player = item.GetComponent<PlayerBase>();
                var sbuffeList = BattleControl.Instance.GetSkillEffectInfo(AddEffectIds, _player, shooting);

                foreach (var item2 in sbuffeList)
                {
                    StartEffectInterfaces.Add(item2);
                }
            }
        }
        if (RemoveEffectIds.Count > 0)
        {
            DestoryEffectInterfaces = new List<EffectInterface>();
            // Destroy effects are built for player alone, not for each target.
            var sbuffeList = BattleControl.Instance.GetSkillEffectInfo(RemoveEffectIds, player,shooting);
            foreach (var item in sbuffeList)
            {
                DestoryEffectInterfaces.Add(item);
            }
        }
    }

    /// <summary>
    ///  削减次数
    /// </summary>
    /// <param name="player"></param>
    public void CutDownBuffTime(PlayerBase player)
    {
        // Example: buffTimes 1 becomes 0, so the buff runs its destroy effects, releases its
        // visual and is unregistered from the given player by ActiveType and id.
        buffTimes--;
        Debug.Log("buffTimes:" + buffTimes + "__" + player.name + "___" + player.transform.GetInstanceID());
        if (buffTimes <= 0)
        {
            RemoveBuff();
            player.RemoveBuff(ActiveType, id);
        }
    }

    public void RemoveBuff()
    {
        // Destroy effects run first, then the pooled visual is released. Clearing eff and effName
        // keeps a later call from releasing it twice.
        Destory();
        if (!string.IsNullOrEmpty(effName) && eff != null)
        {
            BattleControl.Instance.objFactory.Release(effName, eff);
            eff = null;
            effName=  null;
        }
    }

    /// <summary>
    /// 释放buff特效资源池
    /// </summary>
    public void ReleaseBuffEff ()
    {
        if (eff != null)
        {
            BattleControl.Instance.objFactory.Release(effName, eff);
            eff = null;
            effName=  null;
        }
    }

    public void Start()
    {
        // This list is null when AddEffectIds was empty at init, so there is nothing to start.
        if (StartEffectInterfaces == null)
            return;
        for (int i = 0; i < StartEffectInterfaces.Count; i++)
        {
            StartEffectInterfaces[i].Start();
        }
    }

    public void ActiveEffect()
    {
        if (effectInterfaces == null)
            return;

        // For Death, CurrentActiveTime picks who must have caused the death: 0 is any camp, 1 is
        // the unit's own camp, and 2 is another camp. && binds tighter than ||, so each pair forms
        // one alternative.
        if (ActiveType == (int)ActiveEventType.Death)
        {
            Debug.Log(player.lastCauseHarmCamp);
            if (player.lastCauseHarmCamp == player.towerInfo.Camp && CurrentActiveTime == 1 || player.lastCauseHarmCamp != player.towerInfo.Camp && CurrentActiveTime == 2 || CurrentActiveTime == 0)
            {
                _ActiveEffect();
            }
        }
        else if (ActiveType == (int)ActiveEventType.Build)
        {
            Debug.Log(CurrentActiveTime);
            // For Build, the effects fire on any build when CurrentActiveTime is 0, and otherwise
            // only when the current player's prefabID equals it.
            if (CurrentActiveTime == 0 || MapManager.Instance.currentPlayer != null && MapManager.Instance.currentPlayer.towerInfo.prefabID == CurrentActiveTime)
            {
                _ActiveEffect();
            }
        }
        else if (ActiveType == (int)ActiveEventType.PreTime)
        {
            // PreTime accumulates frame time, so with effectActiveTime 3 the effects fire about
            // every 3 seconds.
            CurrentActiveTime += Time.deltaTime;
            if (CurrentActiveTime >= effectActiveTime)
            {
                CurrentActiveTime = 0;
                _ActiveEffect();
            }
        }
        else if (ActiveType == (int)ActiveEventType.HpPre && player.bHp >= (effectActiveTime / 100f) && (float)player.Hp / (float)player.maxHp < (effectActiveTime / 100f))
        {
            // HpPre fires when health drops across the threshold. With effectActiveTime 50, bHp
            // must be at least 0.5 and Hp/maxHp must be under 0.5.
            CurrentActiveTime++;
            _ActiveEffect();
        }
        else
        {
            // BulletCollision fires on every call. Other events fire on every effectActiveTime-th
            // call, so 3 means the 3rd, 6th and so on.
            if (ActiveType == (int)ActiveEventType.BulletCollision)
            {
                _ActiveEffect();
                return;
            }
            CurrentActiveTime++;
            if (CurrentActiveTime >= effectActiveTime)
            {
                CurrentActiveTime = 0;
                _ActiveEffect();
            }
        }
    }
    void _ActiveEffect()
    {
        // Under ByCount each stack runs the periodic effects again, so buffcount 3 starts every
        // effect three times.
        if (buffRule == BuffRule.ByCount)
        {
            for (int i = 0; i < buffcount; i++)
            {
                for (int j = 0; j < effectInterfaces.Count; j++)
                {
                    effectInterfaces[j].Start();
                }
            }
        }
        else
        {
            for (int j = 0; j < effectInterfaces.Count; j++)
            {
                effectInterfaces[j].Start();
            }
        }
    }

    public void Destory()
    {
        if (DestoryEffectInterfaces == null)
            return;
        for (int i = 0; i < DestoryEffectInterfaces.Count; i++)
        {
            Debug.Log("buffRule:" + buffRule + "_____" + buffTimes);
            // Under ByCount, destroy effects also repeat once per stack, matching how often the
            // periodic effects ran.
            if (buffRule == BuffRule.ByCount)
            {
                for (int j = 0; j < buffcount; j++)
                {
                    Debug.Log("______________j" + j);
                    Debug.Log(DestoryEffectInterfaces[i].GetType());
                    DestoryEffectInterfaces[i].Start();
                }
            }
            else
            {
                DestoryEffectInterfaces[i].Start();
            }
        }
    }
}
