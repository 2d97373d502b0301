/*
 * Describes one configured skill and carries it out. Parsing helpers fill effect IDs and tile
 * offsets from strings. GetObjs searches the skill's area through DamageArea and narrows the hits
 * by skillCondition into currentObj, which DoSkill, AddTarget, AddHalo and BuffStart read right
 * after refreshing it. DoSkill applies the signed GetDamage value to each target's Hp directly, or
 * passes the target to spawned bullets when bulletInfos is set. AddHalo keeps halo buffs in step
 * with who is in range. TransformAttributes and UnderControl are effects that change attributes
 * and action flags.
 */
using LuaFramework;
using LuaInterface;
using Spine;
using Spine.Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SkillInfo
{
    public int SkillId;//技能ID
    public string Name;
    public string actionName;
    public Transform EffectPrefab;//技能施放周期特效
    public string EffectPrefabPath;
    public string PrefabName;     //释放特效名字
    /// <summary>
    /// Attack compares this against the animation frame index counted at 30 per second.
    /// </summary>
    public int EffFrame;                      //技能释放特效帧数
    /// <summary>
    /// Tile offsets used by GetObjs for the area search and by AddBox for trigger colliders.
    /// </summary>
    public List<Vector2> EffAreas = new List<Vector2>();
    public SkillCondition skillCondition;     //技能释放条件
    /// <summary>
    /// AddHalo and Death treat 2 as a buff placed on each target and 3 as a buff placed on the
    /// owner.
    /// </summary>
    public int Condition;                     //技能光环类型
    public List<int> effects = new List<int>();  //技能效果列表ID
    public SkillObjType skillObjTyep;         //技能效果作用目标单位类型
    public string BeAttackEffectName;         //技能对象受击特效
    public string BeAttackEffectPrefabPath;
    public Transform BeAttackSound;           //技能对象受击音效
    public string BeAttackSoundPath;
    /// <summary>
    /// Attack rolls 1 to 99 and casts only when the roll is at most this value.
    /// </summary>
    public float Range;                           //技能释放概率    
    public SkillType skillType;         //1普通技能 2主动技能 3被动技能 专注技能 loop光环 
    public SkillEffectType skillEffectType;   //伤害类型 治疗类型
    public int BaseValue;                     //技能基础伤害值
    public float percent;                     //技能基础属性加成
    /// <summary>
    /// Key into DicAttribute for the base stat; when the owner lacks it, GetDamage returns 0.
    /// </summary>
    public int AttributesType;                //技能克制属性类型    
    public List<EffectInterface> skills = new List<EffectInterface>();//真正的技能操作列表
    public List<BulletInfo> bulletInfos = new List<BulletInfo>();
    public int coolDown;                     //技能冷却时间
    public int costEnergy;                    //技能消耗能量
    public PlayerBase player;
    public Shooting shooting;
    public TowerInfo towerInfo;
    public List<SkillBuffer> skillBuffers = new List<SkillBuffer>();//技能BufferID
    public List<int> buffIds = new List<int>();
    /// <summary>
    /// Rewritten by every GetObjs call; BuffStart hands this same list instance to its buffers.
    /// </summary>
    public List<Transform> currentObj = new List<Transform>();              //当前技能生效的对象                                                    
    /// <summary>
    /// Keyed by the target transform's instance ID.
    /// </summary>
    public Dictionary<int, Halo> targets = new Dictionary<int, Halo>();     //光环的对象                                                       
    public bool Halo;
    /// <summary>
    /// Matched against prefabID by ById selection and by AddTarget filtering.
    /// </summary>
    public int targetId;//召唤怪的ID
    static Action<PlayerBase> ht;

    public SkillInfo()
    {

    }
    public void InitEffect()
    {
        if (player != null)
        {
            skills = BattleControl.Instance.GetSkillEffectInfo(effects, player);
        }
        // When both player and shooting are set, the shooting list replaces the player one because
        // it is assigned second.
        if (shooting != null)
        {
            skills = BattleControl.Instance.GetSkillEffectInfo(effects, null, shooting);
        }
    }
    public void ParsetIds(List<int> effects, string Ids)
    {

        // The list argument, not the field of the same name, is cleared and refilled. "3,7" yields
        // 3 and 7, while an empty string or a blank entry makes int.Parse throw.
        effects.Clear();
        string[] strs = Ids.Split(',');

        foreach (var item in strs)
        {
            effects.Add(int.Parse(item));
        }

    }
    public void ParserEffAreas(string value)
    {
        EffAreas = new List<Vector2>();
        Debug.Log(value);
        // "0,1|-1,0.5" gives (0,1) and (-1,0.5). Invariant culture keeps '.' as the decimal mark
        // on any locale, and an entry without a comma throws.
        string[] posArr = value.Split('|');
        foreach (string posStr in posArr)
        {
            string[] pos = posStr.Split(',');
            Vector2 v2 = new Vector2(float.Parse(pos[0], System.Globalization.CultureInfo.InvariantCulture), float.Parse(pos[1], System.Globalization.CultureInfo.InvariantCulture));
            EffAreas.Add(v2);
        }
    }
    public void BuffStart()
    {
        // currentObj is refreshed first so the buffers start against the current targets.
        GetObjs(player.transform.position, towerInfo.Camp);
        for (int i = 0; i < skillBuffers.Count; i++)
        {
            skillBuffers[i].player = player;
            skillBuffers[i].objs = currentObj;
            skillBuffers[i].SkillBufferInit();
            skillBuffers[i].Start();
        }
    }
    /// <summary>
    /// Registers area targets into the owner's target map. Hinges skip the camp filters below.
    /// </summary>
    public void AddTarget()
    {
        GetObjs(player.transform.position, towerInfo.Camp);
        foreach (var item in currentObj)
        {
            int objHashCode = item.GetInstanceID();

            if (player.IsHinge == false)
            {
                if (player.towerInfo.Camp == 1)
                {
                    PlayerBase ply2 = item.GetComponent<PlayerBase>();
                    if (ply2.towerInfo.Camp == 2)
                    {
                        // Skips buildingType 0 targets unless the skill is ById and their prefabID
                        // equals targetId.
                        if ((ply2.towerInfo.buildingType == 0 && skillCondition != SkillCondition.ById)
                            || (ply2.towerInfo.buildingType == 0 && skillCondition == SkillCondition.ById && targetId != ply2.towerInfo.prefabID))
                        {
                            continue;
                        }
                    }
                }
                else if (player.towerInfo.Camp == 2)
                {
                    PlayerBase ply2 = item.GetComponent<PlayerBase>();
                    if (ply2.IsHinge == false && ply2.towerInfo.Camp == 1)
                    {
                        if ((ply2.towerInfo.buildingType == 0 && skillCondition != SkillCondition.ById)
                            || (ply2.towerInfo.buildingType == 0 && skillCondition == SkillCondition.ById && targetId != ply2.towerInfo.prefabID))
                        {
                            // The same rule for a camp 2 owner applies only while
                            // pathControl.FindPath is true; otherwise such targets are added.
                            if (player.pathControl.FindPath)
                            {
                                continue;
                            }

                        }
                    }
                }
            }

            // Keyed by instance ID, so a target already present is not added twice.
            if (!player.targets.ContainsKey(objHashCode))
            {
                player.targets.Add(objHashCode, item.GetComponent<PlayerBase>());
            }
        }
    }
    /// <summary>
    /// Works as mark and sweep. Every tracked entry is first marked gone, each target still in
    /// range marks itself back, and unmarked entries lose their halo and are dropped.
    /// </summary>
    public void AddHalo()
    {
        GetObjs(player.transform.position, towerInfo.Camp);
        foreach (var item in targets)
        {
            item.Value.Exit = false;
        }
        foreach (var item in currentObj)
        {
            bool InsteadId = false;
            int objHashCode = item.GetInstanceID();
            PlayerBase ply = item.GetComponent<PlayerBase>();
            if (ply.buffers.ContainsKey(ActiveEventType.Halo))
            {
                foreach (var _item in ply.buffers[ActiveEventType.Halo])
                {
                    // Reading skillBuffers[0] requires at least one buffer whenever a target
                    // carries Halo buffs.
                    if (_item.id == skillBuffers[0].id && skillBuffers[0].buffRule == BuffRule.Instead)
                    {
                        InsteadId = true;
                        break;
                    }
                }
            }
            // A target that already holds the same Instead-rule halo gets no second copy; an
            // existing entry for it is kept.
            if (InsteadId)
            {

                if (targets.ContainsKey(objHashCode))
                {
                    targets[objHashCode].Exit = true;
                }
                continue;
            }
            else
            {




                if (!targets.ContainsKey(objHashCode))
                {

                    Halo halo = new Halo();
                    halo.playerBase = item.GetComponent<PlayerBase>();
                    // Targets whose birth is still false are skipped and picked up on a later
                    // pass, once Appear sets birth.
                    if (halo.playerBase.birth == false)
                    {
                        continue;
                    }

                    halo.Exit = true;
                    targets.Add(objHashCode, halo);
                    for (int i = 0; i < skillBuffers.Count; i++)
                    {
                        // Condition 2 puts the buff on the target, tagged with the owner's ID.
                        // Condition 3 puts it on the owner, tagged with the target's ID.
                        // RemoveHalo finds each buff by that ID.
                        if (Condition == 2)
                        {
                            skillBuffers[i].AddHaloEffect(halo.playerBase, player.transform.GetInstanceID());
                        }
                        if (Condition == 3)
                        {
                            skillBuffers[i].AddHaloEffect(player, item.transform.GetInstanceID());
                        }
                    }
                }
                else
                {
                    targets[objHashCode].Exit = true;
                }
            }
        }//光环的Buff放片头片尾比较好
        // Keys are copied because removing from a Dictionary while enumerating it throws.
        List<int> targetkeys = new List<int>(targets.Keys);
        for (int i = 0; i < targetkeys.Count; i++)
        {
            if (!targets[targetkeys[i]].Exit)
            {
                if (Condition == 2)
                {
                    foreach (var item in skillBuffers)
                    {
                        RemoveHalo(targets[targetkeys[i]].playerBase, player.transform.GetInstanceID());
                    }
                }
                if (Condition == 3)
                {
                    foreach (var item in skillBuffers)
                    {
                        RemoveHalo(player, targets[targetkeys[i]].playerBase.transform.GetInstanceID());
                    }
                }
                targets.Remove(targetkeys[i]);
            }
        }
    }
    public void AddBox(Transform obj)
    {
        // One trigger per area entry. With TileW 1 and TileH 0.5, area (2,-1) adds a 1 by 0.25 box
        // offset by (2,-0.5).
        for (int i = 0; i < EffAreas.Count; i++)
        {
            BoxCollider2D boxcollider2d = obj.gameObject.AddComponent<BoxCollider2D>();
            boxcollider2d.size = new Vector2(MapManager.Instance.TileW, MapManager.Instance.TileH * 0.5f);
            boxcollider2d.offset = new Vector2(MapManager.Instance.TileW * EffAreas[i].x, MapManager.Instance.TileH * EffAreas[i].y);
            boxcollider2d.isTrigger = true;
        }
    }
    public void HaloStart(PlayerBase playerBase)
    {

        // Points every buffer at the single given target before starting it.
        for (int i = 0; i < skillBuffers.Count; i++)
        {
            skillBuffers[i].player = player;
            skillBuffers[i].objs.Clear();
            skillBuffers[i].objs.Add(playerBase.transform);
            skillBuffers[i].SkillBufferInit();
            skillBuffers[i].Start();
        }
    }
    public void RemoveHalo(PlayerBase playerBase, int Bid)
    {
        if (playerBase.buffers.ContainsKey(ActiveEventType.Halo))
        {
            for (int i = 0; i < playerBase.buffers[ActiveEventType.Halo].Count; i++)
            {
                Debug.Log(playerBase.buffers[ActiveEventType.Halo][i].targetId + "___" + Bid);
                // Only Halo-event buffs whose targetId equals Bid are removed, with one
                // RemoveHaloEffect call each.
                if (playerBase.buffers[ActiveEventType.Halo][i].targetId == Bid)
                {
                    playerBase.buffers[ActiveEventType.Halo][i].RemoveHaloEffect(playerBase);
                }
            }
        }
    }
    public void RemoveHalo(int bid)
    {
        foreach (var item in targets)
        {
            RemoveHalo(item.Value.playerBase, bid);
        }
        // Clearing the map afterwards makes a later AddHalo treat every target as new.
        targets.Clear();
    }
    public void DoSkill(Vector2 startPos, int type, bool useSkill = true)
    {
        // startPos is where the area search and bullets start, and type is the caster's camp;
        // GetObjs returns type unchanged.
        type = GetObjs(startPos, type);

        // With no targets nothing happens, not even the sound or the cast effect.
        if (currentObj.Count == 0)
        {
            return;
        }
        // Owner accesses are guarded because player may be null.
        if (player != null)
        {
            player.skillId = SkillId;
            player.skillTargetCount = this.currentObj.Count;
            player.addmAttacker(this.currentObj);
            player.activeEvent(ActiveEventType.Skill);//攻击 技能
        }
        // The cast effect is placed at the map panel, not at the caster.
        ShowAttackEffect(MapManager.Instance.mapPanle.position, PrefabName, EffectPrefabPath);
        if (player != null)
            player.damages.Clear();
        foreach (var item in currentObj)
        {
            PlayerBase mplayer = item.GetComponent<PlayerBase>();
            // Negative for damage and positive for healing. A value of 0, e.g. when the owner
            // lacks AttributesType, takes the damage branch with no Hp change.
            var damageValue = GetDamage(mplayer.towerInfo);

            if (bulletInfos.Count == 0)
            {
                if (damageValue > 0)
                {
                    ShowAttackEffect(item.transform.position, BeAttackEffectName, BeAttackEffectPrefabPath);
                    mplayer.activeEvent(ActiveEventType.BeTreated);
                }
                else if (damageValue <= 0)
                {
                    mplayer.addAttack(mplayer.transform.GetInstanceID(), player);
                    ShowAttackEffect(item.transform.position, BeAttackEffectName, BeAttackEffectPrefabPath);
                    if (player != null)
                        player.damages.Add(damageValue);
                    mplayer.damages.Clear();
                    mplayer.damages.Add(-damageValue);
                    if (skillEffectType == SkillEffectType.Damage)
                    {
                        mplayer.activeEvent(ActiveEventType.BeAttack);//技能被攻击事件
                    }
                    // Marks the killer when the hit is lethal, e.g. Hp 30 and damageValue -30
                    // gives 30 <= 30.
                    if (mplayer.Hp <= -damageValue)
                    {
                        mplayer.lastCauseHarm = player;
                    }
                }
                // Adding the signed value lowers Hp for damage and raises it for healing.
                mplayer.Hp = mplayer.Hp + damageValue;//伤害计算
            }
            else
            {
                // With bullets, Hp is not changed here. Each bullet gets type -1 for damage or 1
                // for healing, and the callback raises the hit event.
                if (damageValue <= 0)
                {
                    Shooting(startPos, item, -1, (_obj) =>
                    {

                        if (_obj != null && mplayer != null)
                        {
                            mplayer.addAttack(mplayer.transform.GetInstanceID(), player);//技能锁定
                            _obj.activeEvent(ActiveEventType.BeAttack);//技能释放子弹回调
                        }
                    });
                }
                else if (damageValue > 0)
                {
                    Shooting(startPos, item, 1, (_obj) =>
                    {

                        if (_obj != null)
                        {

                            _obj.activeEvent(ActiveEventType.BeTreated);//技能释放子弹回调
                        }
                    });//子弹translate和translate_assign
                }
            }
        }
        // A bonus added to skillDamageChange is read by DoDamage during this cast and then
        // cleared.
        if (player != null)
            player.skillDamageChange = 0;
        if (skillEffectType == SkillEffectType.Damage && player != null)
        {
            player.activeEvent(ActiveEventType.Actor);

        }

        // With useSkill false, only damage is applied; the effect list built by InitEffect is not
        // started.
        if (useSkill)
        {
            for (int i = 0; i < skills.Count; i++)
            {
                skills[i].Start();
            }
        }
    }
    void ShowAttackEffect(Vector2 pos, string effname, string path)
    {
        // The sound plays on every call, even when no effect name is set.
        this.PlayAttackSound();
        if (!string.IsNullOrEmpty(effname))
        {
            BattleControl.Instance.objFactory.CreateEffectFactory(effname, path, (GameObject obj) =>
            {
                obj.GetComponent<MeshRenderer>().sortingOrder = 6;
                obj.transform.position = pos;
                // The component is added only if it is missing, so a reused object does not
                // collect copies.
                if (obj.GetComponent<ReleaseEffect>() == null)
                    obj.AddComponent<ReleaseEffect>();
            });
        }
    }
    void PlayAttackSound()
    {
        LuaHelper.GetSoundManager().playBattleSound(BeAttackSoundPath);
    }
    void Shooting(Vector2 startPos, Transform target, int type, Action<PlayerBase> _event)
    {
        this.PlayAttackSound();
        int count = bulletInfos.Count;
        for (int i = 0; i < count; i++)
        {
            // The index goes through the factory and comes back as j. The callback therefore does
            // not read the for loop's single variable i, which would hold its final value if the
            // callback runs later.
            BattleControl.Instance.objFactory.CreateShootFactory(bulletInfos[i], delegate (GameObject bulletObj, int j)
            {
                if (bulletObj.layer != (int)LayerType.Bullet)
                {
                    bulletObj.layer = (int)LayerType.Bullet;
                }
                BattleControl.Instance.shoots.Add(bulletObj.transform);
                Shooting bullet = bulletObj.GetComponent<Shooting>();
                if (bullet == null)
                {
                    bullet = bulletObj.AddComponent<Shooting>();
                }
                bullet.Initialize(towerInfo, bulletInfos[j], startPos, player, target, AttributesType, type, _event);
            }, i);
        }
    }
    /// <summary>
    /// Fills currentObj with the targets this skill picks and returns type unchanged.
    /// </summary>
    public int GetObjs(Vector2 startPos, int type)//这是范围内的所有对象
    {
        int typeCode = 0;
        switch (skillObjTyep)
        {
            // The typeCode numbers go to DamageArea.getTarget as given. Enemy and Teammate swap
            // them between camp 2 and camps 1 or 3, and any other camp value leaves 0.
            case SkillObjType.All:
                typeCode = 9472;
                break;
            case SkillObjType.Enemy:
                if (type == 1 || type == 3)
                {
                    typeCode = 1024;
                }
                else if (type == 2)
                {
                    typeCode = 8448;
                }
                break;
            // Self skips the area search and targets only the owner.
            case SkillObjType.Self:
                currentObj.Clear();
                currentObj.Add(player.transform);
                return type;
            case SkillObjType.Hinge:
                typeCode = 8192;
                break;
            case SkillObjType.Teammate:
                if (type == 1 || type == 3)
                {
                    typeCode = 8448;
                }
                else if (type == 2)
                {
                    typeCode = 1024;
                }
                break;
            default:
                break;
        }
        List<Transform> FindTargets = DamageArea.Instance.getTarget(this.EffAreas, startPos, typeCode, towerInfo.Camp, this.skillEffectType == SkillEffectType.Treatment);
        currentObj.Clear();

        switch (skillCondition)
        {
            case SkillCondition.Neareast:
                // Only targets closer than 100 can win; on a tie, the first one found stays.
                float min = 100f;
                Transform transform = null;
                foreach (var item in FindTargets)
                {
                    float distance = Vector2.Distance(startPos, item.position);
                    if (distance < min)
                    {
                        min = distance;
                        transform = item;
                    }
                }
                if (transform != null)
                {
                    currentObj.Add(transform);
                }
                break;
            case SkillCondition.HpLeast:
                // The lowest Hp ratio wins: 30/100 is 0.3 and 50/200 is 0.25, so the second is
                // picked.
                float maxhpRate = float.MaxValue;
                Transform leasthp = null;
                foreach (var item in FindTargets)
                {
                    int hp = item.GetComponent<PlayerBase>().Hp;
                    float _maxHp = item.GetComponent<PlayerBase>().maxHp;
                    float sum = (float)hp / _maxHp;
                    if (sum < maxhpRate)
                    {
                        maxhpRate = sum;
                        leasthp = item;
                    }
                }
                if (leasthp != null)
                {
                    currentObj.Add(leasthp);
                }
                break;
            case SkillCondition.NeareastCount:
                // Picks at most the five closest targets, nearest first.
                foreach (var item in FindTargets.OrderBy(t => Vector2.Distance(startPos, t.position)).Take(5))
                {
                    currentObj.Add(item);
                }
                break;
            case SkillCondition.Unlimited:
                foreach (var item in FindTargets)
                {
                    currentObj.Add(item);
                }
                break;
            case SkillCondition.RandomOne:
                if (FindTargets.Count > 0)
                {
                    // The upper bound is excluded, so any index from 0 to Count-1 can be picked.
                    int index = UnityEngine.Random.Range(0, FindTargets.Count);
                    currentObj.Add(FindTargets[index]);
                }
                break;
            case SkillCondition.ById:
                if (FindTargets.Count > 0)
                {
                    foreach (var item in FindTargets)
                    {
                        PlayerBase ply2 = item.GetComponent<PlayerBase>();
                        if (ply2.towerInfo.prefabID == targetId)
                        {
                            currentObj.Add(item);
                        }
                    }
                }
                break;
            case SkillCondition.OutSelf:
                if (FindTargets.Count > 0)
                {
                    foreach (var item in FindTargets)
                    {
                        // Keeps every found target except the owner.
                        if (item != player.transform)
                        {
                            currentObj.Add(item);
                        }
                    }
                }
                // Any other condition leaves currentObj empty.
                break;
        }
        return type;
    }
    int DoDamage(TowerInfo BeAttack)
    {
        // Range(0,100) gives 0 to 99 and a crit needs rate <= attribute 10, so a value of 10 crits
        // on 11 of 100 rolls.
        int rate = UnityEngine.Random.Range(0, 100);
        int value = 0;
        if (rate <= towerInfo.DicAttribute[10])
        {
            value = 1;
        }
        // With stat 200, percent 50, no bonus, BaseValue 10 and attributes 11 and 12 at 0, this
        // gives (200*0.5+10)*1+0 = 110.
        int virDamage = (int)((towerInfo.DicAttribute[AttributesType] * ((percent + (player != null ? player.skillDamageChange : 0)) / 100) + BaseValue) * (1 + towerInfo.DicAttribute[11]) + towerInfo.DicAttribute[12]);
        // With attributes 13 to 16 at 0, this stays 110, or 220 on a crit; it never drops below 1
        // before the cap.
        float damgeBase = Mathf.Max((virDamage * (1 + towerInfo.DicAttribute[13] - BeAttack.DicAttribute[14]) * (1 + value) + towerInfo.DicAttribute[15] - BeAttack.DicAttribute[16]), 1);
        // Capped at the target's attribute 17 times MaxHp, e.g. 0.5 of 300 holds a 220 crit to
        // 150; the int cast then truncates.
        float damgeLimt = Mathf.Min(damgeBase, BeAttack.DicAttribute[17] * BeAttack.MaxHp);
        return (int)damgeLimt;
    }
    public int GetDamage(TowerInfo BeAttack)
    {
        // Damage skills return the amount negated, Treatment returns it as is, and any other type
        // returns 0.
        if (!towerInfo.DicAttribute.ContainsKey(AttributesType))
        {
            return 0;
        }
        int damageValue = 0;
        switch (skillEffectType)
        {
            case SkillEffectType.Damage:
                damageValue = -DoDamage(BeAttack);
                break;
            case SkillEffectType.Treatment:
                damageValue = DoDamage(BeAttack);
                break;

        }
        return damageValue;
    }
}
/// <summary>
/// Exit true means the target was found in range on the current AddHalo pass and keeps its buff.
/// </summary>
public class Halo
{
    //解决Buff传递问题
    public bool Exit;//是否退出光环
    public PlayerBase playerBase;
}
/// <summary>
/// Sets attribute param1 to param3 percent of attribute param2.
/// </summary>
public class TransformAttributes : EffectInterface
{
    public int param1;
    public int param2;
    public float param3;
    public PlayerBase player;
    public TransformAttributes(PlayerBase player, string param1, string param2, string param3)
    {
        this.player = player;
        this.param1 = int.Parse(param1);
        this.param2 = int.Parse(param2);
        this.param3 = float.Parse(param3, System.Globalization.CultureInfo.InvariantCulture);
    }
    public void Start()
    {
        // With attribute param2 at 200 and param3 at 50, this writes 100. The old value is
        // overwritten, not added to, and Destory leaves it.
        int value = (int)(player.towerInfo.DicAttribute[param2] * param3 / 100);

        player.towerInfo.DicAttribute[param1] = value;
    }
    float AttributesChange(float a)//技能条件 技能效果分两块
    {
        if (param2 != 0)
        {
            a = param2;
        }
        if (param3 != 0)
        {
            a = a * param3;
        }
        return a;
    }
    public void Update()
    {
    }

    public void Destory()
    {
    }

    public void Start(BuffRule buffRule)
    {

    }
}
/// <summary>
/// Applies a control effect by writing the unit's action flags; Attack checks doNormalAttack.
/// </summary>
public class UnderControl : EffectInterface
{
    public PlayerBase player;
    public bool normalAttack;
    public bool doSkill;
    public bool doMove;
    public UnderControl(PlayerBase player, string normalAttack, string doSkill, string doMove)
    {
        this.player = player;
        // Only the exact string "1" enables an action; anything else leaves it false.
        if (normalAttack == "1")
            this.normalAttack = true;
        if (doSkill == "1")
            this.doSkill = true;
        if (doMove == "1")
            this.doMove = true;

    }
    public void Start()
    {
        Debug.Log(" player.towerInfo.controlswitch" + player.towerInfo.controlswitch);
        // With controlswitch 3 or 4, the flags are left untouched.
        if (player.towerInfo.controlswitch == 3 || player.towerInfo.controlswitch == 4)
        {
            return;
        }
        Debug.Log("____________________________UnderControl" + player.doMove);
        player.doMove = doMove;
        player.doSkill = doSkill;
        player.doNormalAttack = normalAttack;
    }
    public void Start(BuffRule buffRule)
    {

    }
    public void Update()
    {

    }

    /// <summary>
    /// Sets all three flags back to true, whatever they were before.
    /// </summary>
    public void Destory()
    {
        player.doMove = true;
        player.doSkill = true;
        player.doNormalAttack = true;
    }
}
