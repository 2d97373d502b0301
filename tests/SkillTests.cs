/*
 * Tests the battle code's skills, buffs and effects by building units on a grid and filling
 * BattleControl's Lua tables directly. The constructor creates Spine and prefab bundles once per
 * process and points the loaded prefabs at a shared skeleton. It then fills Lua rows for npcs, a
 * skill, several effects through the SkR helper and a range, and builds a 9 by 5 MapManager. Unit
 * turns an npc row into a Player with collider and skeleton, AddBuff and Effect run single effect
 * rows against it, and Runs reads the counter that effect 9090 raises. Dispose unregisters and
 * destroys every object passed through Made.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Spine.Unity;
using LuaFramework;
using UnityEngine;
using Xunit;

// Units on a map of 1x1 tiles; npc rows (95xx), skills, buffs and effects (9xxx) are the Lua tables the C# reads by id.
// Effect 9090 counts its runs in attribute 20.
public class SkillTests : IDisposable
{
    /// <summary>
    /// Every object a test creates through Made, unregistered and destroyed in Dispose.
    /// </summary>
    readonly List<GameObject> made = new List<GameObject>();
    readonly BattleControl bc = BattleControl.Instance;
    /// <summary>
    /// Static, so the bundle files are written only by the first instance in the process and reused
    /// by later ones.
    /// </summary>
    static bool bundles;
    /// <summary>
    /// Skeleton data loaded from res/skillspine, shared by the prefabs and every unit.
    /// </summary>
    readonly SkeletonDataAsset spine;

    public SkillTests()
    {
        World.Start();
        string res = Path.Combine(World.Root, "streaming", "data", "res");
        if (!bundles)
            foreach (var (file, text) in new[] { ("skin2", "IdleAction 2"), ("skillspine", "BirthAction 0.1\nIdleAction 1\nDieAction 0.2\nanimation 0.3"),
                ("effect/skfx/skfx.prefab", ".: MeshRenderer SkeletonAnimation"), ("skb.prefab", ".: BoxCollider2D SkeletonAnimation MeshRenderer"),
                ("skm.prefab", ".: BoxCollider2D\nAttackArea\nBody: SkeletonAnimation MeshRenderer") })
                World.Bundle(Path.Combine(res, file + ".unity3d"), (Path.GetFileName(file) + (file.EndsWith("prefab") ? "" : ".txt"), text));
        bundles = true;
        spine = AppFacade.resourceManager.LoadAsset<SkeletonDataAsset>("res/skillspine");
        // Each prefab's first SkeletonAnimation in its children is given the shared skeleton data.
        foreach (var prefab in new[] { "Res/Effect/skfx/skfx.prefab", "Res/skb.prefab", "Res/skm.prefab" })
            AppFacade.resourceManager.LoadAsset<GameObject>(prefab).GetComponentInChildren<SkeletonAnimation>().skeletonDataAsset = spine;
        // Attack (attribute 3) starts at 20 and the run counter (attribute 20) at 0; 9503 is the
        // same monster row as 9502. SkR stores an effect row as a bufferId and up to four
        // parameters. In these tests 9092 takes attack from 20 to 30, and 9093 takes 10 off it.
        World.Lua(@"local B, attr = BattleControl, {[1] = 1, [3] = 20, [6] = 1, [7] = 100, [10] = -1, [17] = 1, [20] = 0}
for k = 11, 16 do attr[k] = 0 end
B.npcs[9501] = {towerNmae = 'tower', Camp = 1, originCamp = 1, DicAttribute = attr}
B.npcs[9502] = {towerNmae = 'skm', TowerPrefabPath = 'Res/skm.prefab', Camp = 2, originCamp = 2, buildingType = 1,
  DicAttribute = attr}
B.npcs[9503] = B.npcs[9502]
B.skills[9001] = {skillObjTyep = 2, skillCondition = 3, skillEffectType = 1, EffAreas = '1,0|2,0', AttributesType = 3,
  percent = 50, BaseValue = 5, effects = '9092', BeAttackSoundPath = ''}
function SkR(id, ...) local a = {...} B.results[id] = {bufferId = a[1], param1 = a[2], param2 = a[3], param3 = a[4], param4 = a[5]} end
SkR(9090, 3, 20, 1)
SkR(9091, 21, 1, 10)
SkR(9092, 3, 3, nil, 0.5)
SkR(9093, 3, 3, nil, -0.5)
B.ranges[9701] = '2,0'");
        Made(new GameObject("Plane")).transform.position = new Vector3(4.5f, 2.5f);
        var map = Made(new GameObject("Map"));
        // MapManager is added while its object is inactive, so Unity runs its Awake only on
        // SetActive(true), after Origin and the 9 by 5 tile counts are set.
        map.SetActive(false);
        var m = map.AddComponent<MapManager>();
        m.Origin = map.transform;
        m.PerHorizontal = 9;
        m.PerVertical = 5;
        map.SetActive(true);
    }

    public void Dispose()
    {
        foreach (var go in made)
        {
            // Battle data is keyed by the transform's instance id; DestroyImmediate removes
            // objects now rather than at the end of a later frame.
            bc.RemoveData(go.transform.GetInstanceID());
            UnityEngine.Object.DestroyImmediate(go);
        }
    }

    GameObject Made(GameObject go) { made.Add(go); return go; }

    // A unit of npc row id on tile (x, 0) after PlayerBase.Init (not born, so Update leaves it).
    PlayerBase Unit(int id, int x, int hp = 100, string skills = null)
    {
        var info = new TowerInfo();
        // Fills info from the Lua row through BattleControl.GetNpcInfoKey.
        Util.CallFunction("BattleControl.GetNpcInfoKey", id, info);
        if (skills != null)
            World.Lua("local s, i, id = ... BattleControl.npcs[9509] = {skills = s} BattleControl.GetNpcInfoKey(9509, i) i.prefabID = id", skills, info, id);
        // Camp 1 units go on layer 8, all others on layer 10.
        var go = Made(new GameObject(info.towerNmae) { layer = info.Camp == 1 ? 8 : 10 });
        // Tile (x, 0) has its center at (x + 0.5, 0.5).
        go.transform.position = new Vector3(x + 0.5f, 0.5f);
        var box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(0.5f, 0.5f);
        box.isTrigger = true;
        new GameObject("AttackArea").transform.SetParent(go.transform);
        new GameObject("Body", typeof(SkeletonAnimation), typeof(MeshRenderer)).transform.SetParent(go.transform);
        go.GetComponentInChildren<SkeletonAnimation>().skeletonDataAsset = spine;
        var p = go.AddComponent<Player>();
        p.towerInfo = info;
        p.Init();
        p._collider = box;
        p.Hp = hp;
        return p;
    }

    /// <summary>
    /// Single throws unless the id yields exactly one effect.
    /// </summary>
    EffectInterface Effect(PlayerBase u, int id) => bc.GetSkillEffectInfo(new List<int> { id }, u).Single();

    // Puts buff row id on u through an AddBuff effect on itself, as a skill's effect does.
    void AddBuff(PlayerBase u, int id, string row)
    {
        // Row 9098 is rewritten on each call with the buff id as its third value, so one effect id
        // serves every buff.
        World.Lua($"BattleControl.buffs[{id}] = {row} SkR(9098, 1, 1, {id})");
        Effect(u, 9098).Start();
    }

    static float Runs(PlayerBase u) => u.towerInfo.DicAttribute[20];

    /// <summary>
    /// Only the first skill is cast, aimed at the tower's own position.
    /// </summary>
    static PlayerBase Cast(PlayerBase tower)
    {
        tower.InitSkill();
        tower.towerInfo.skillInfo[0].DoSkill(tower.transform.position, 1);
        return tower;
    }

    [Fact]
    public void SkillDamagesTheEnemiesInItsAreaThenStartsItsEffects()
    {
        var tower = Unit(9501, 0, skills: "9001");
        var near = Unit(9502, 1);
        var next = Unit(9502, 2);
        var far = Unit(9502, 3);
        // A camp-1 unit on tile 1 is left out of the targets.
        Unit(9501, 1);
        Cast(tower);
        // 20 * 50% + 5 = 15 to each monster in the two tiles; then the effect raises the attack by half.
        Assert.Equal(new[] { 85, 85, 100 }, new[] { near.Hp, next.Hp, far.Hp });
        // The hit monsters are recorded on the caster in order, and the caster on each as its
        // first attacker.
        Assert.Equal(new[] { near, next }, tower.mAttacker);
        Assert.Same(tower, near.attacker[0]);
        Assert.Equal(30f, tower.towerInfo.DicAttribute[3]);
    }

    [Theory]
    [InlineData(SkillCondition.Neareast, "T")]
    [InlineData(SkillCondition.HpLeast, "B")]
    [InlineData(SkillCondition.NeareastCount, "TAB")]
    [InlineData(SkillCondition.Unlimited, "TAB")]
    [InlineData(SkillCondition.OutSelf, "AB")]
    [InlineData(SkillCondition.ById, "B")]
    public void SkillTargetsInItsAreaFollowItsCondition(SkillCondition condition, string expected)
    {
        // The area covers the tower's own tile and the next two; the unit on tile 3 is outside.
        // Neareast keeps only the tower, HpLeast picks B at 40 hp, ById picks B as npc 9503, and
        // OutSelf drops the tower.
        World.Lua($"BattleControl.skills[9002] = {{skillCondition = {(int)condition}, skillEffectType = 1, targetId = 9503, EffAreas = '0,0|1,0|2,0'}}");
        var tower = Unit(9501, 0, skills: "9002");
        var names = new Dictionary<Transform, string> { [tower.transform] = "T", [Unit(9502, 1).transform] = "A", [Unit(9503, 2, 40).transform] = "B" };
        Unit(9502, 3);
        var skill = tower.towerInfo.skillInfo[0];
        skill.player = tower;
        // GetObjs is called directly, without InitSkill or Cast, and leaves its selection in
        // currentObj.
        skill.GetObjs(tower.transform.position, 1);
        Assert.Equal(expected, string.Concat(skill.currentObj.Select(t => names[t])));
    }

    [Fact]
    public void TreatmentSkillHealsOnlyHurtTeammates()
    {
        World.Lua("BattleControl.skills[9003] = {skillObjTyep = 1, skillCondition = 3, EffAreas = '1,0|2,0', AttributesType = 3, percent = 50, BaseValue = 5, BeAttackSoundPath = ''}");
        var tower = Unit(9501, 0, skills: "9003");
        var hurt = Unit(9501, 1, 50);
        var whole = Unit(9501, 2);
        var monster = Unit(9502, 1, 50);
        Cast(tower);
        // Heal is 20 × 50% + 5 = 15, so hurt goes 50 → 65; the unhurt teammate and the monster on
        // tile 1 keep their hp, and only hurt is recorded.
        Assert.Equal(new[] { 65, 100, 50 }, new[] { hurt.Hp, whole.Hp, monster.Hp });
        Assert.Equal(new[] { hurt }, tower.mAttacker);
    }

    [Theory]
    [InlineData(2, true)]
    [InlineData(3, false)]
    public void HaloBuffHoldsWhileInRangeAndGoesOutside(int condition, bool onTeammate)
    {
        // Condition 2 puts the halo on the teammate, 3 on the tower itself. Buff 9040 adds effect
        // 9041, which puts buff 9042 on BeAttack to run 9090 once per event.
        World.Lua($@"local B = BattleControl
B.skills[9004] = {{Halo = true, Condition = {condition}, skillObjTyep = 1, skillCondition = 3, skillEffectType = 2, EffAreas = '1,0', buffs = '9040'}}
B.buffs[9040] = {{ActiveType = 13, AddEffectIds = '9041'}}
SkR(9041, 1, 1, '9042')
B.buffs[9042] = {{ActiveType = 2, effectActiveTime = 1, effectIds = '9090'}}");
        var tower = Unit(9501, 0, skills: "9004");
        var mate = Unit(9501, 1);
        mate.birth = true;
        tower.InitSkill();
        var halo = tower.towerInfo.skillInfo[0];
        var holder = onTeammate ? mate : tower;
        halo.AddHalo();
        // AddHalo twice still leaves one Halo buff on the holder.
        halo.AddHalo();
        holder.activeEvent(ActiveEventType.BeAttack);
        Assert.Equal(1f, Runs(holder));
        Assert.Single(holder.buffers[ActiveEventType.Halo]);
        Assert.False((onTeammate ? tower : mate).buffers.ContainsKey(ActiveEventType.Halo));
        // Moving the teammate to x = 5 leaves the one-tile area; a third AddHalo then strips the
        // Halo buff and the BeAttack buff it brought from the holder in both cases.
        mate.transform.position = new Vector3(5, 0);
        halo.AddHalo();
        Assert.Empty(holder.buffers[ActiveEventType.Halo]);
        Assert.Empty(holder.buffers[ActiveEventType.BeAttack]);
    }

    [Fact]
    public void SkillBulletFliesAtItsTargetAndReportsTheHit()
    {
        World.Lua(@"BattleControl.bullets[9601] = {Name = 'skb', Figure = 'Res/skb.prefab', VSL = 5, Value = 5, Precent = 0.5}
BattleControl.skills[9006] = {skillObjTyep = 2, skillCondition = 3, skillEffectType = 1, EffAreas = '1,0', AttributesType = 3, bullets = '9601', BeAttackSoundPath = ''}");
        var monster = Unit(9502, 1);
        // The monster gets a BeAttack buff running 9090, so Runs shows whether the bullet's hit
        // raised the event.
        AddBuff(monster, 9043, "{ActiveType = 2, effectActiveTime = 1, effectIds = '9090'}");
        var tower = Cast(Unit(9501, 0, skills: "9006"));
        // One 0.05 s frame launches the shot; five more let it reach the monster one tile away.
        Engine.Step(0.05f);
        Assert.Same(monster.transform, bc.shoots.Last().GetComponent<Shooting>().target);
        for (int i = 0; i < 5; i++) Engine.Step(0.05f);
        Assert.True(monster.Hp < 100);
        Assert.Same(tower, monster.attacker[0]);
        Assert.Equal(1f, Runs(monster));
    }

    [Fact]
    public void AddBuffRunsItsEffectsOnItsEventUntilCutDownRemovesIt()
    {
        // 9011 is effect type 10 naming buff 9020; 9014 serves the control buff below.
        World.Lua("SkR(9011, 10, 9020) SkR(9014, 5, 0, 0, 0)");
        var u = Unit(9501, 0, 50);
        // Adding runs 9092 (attack 20 → 30). Each BeAttack runs 9091, healing 10, and 9011. After
        // two runs hp is 70 and the buff is gone, its 9093 bringing attack back to 20, so the
        // third event adds nothing.
        AddBuff(u, 9020, "{ActiveType = 2, effectActiveTime = 1, buffTimes = 2, effectIds = '9091,9011', AddEffectIds = '9092', RemoveEffectIds = '9093'}");
        Assert.Equal(30f, u.towerInfo.DicAttribute[3]);
        for (int i = 0; i < 3; i++) u.activeEvent(ActiveEventType.BeAttack);
        Assert.Equal(70, u.Hp);
        Assert.Equal(20f, u.towerInfo.DicAttribute[3]);
        Assert.Empty(u.buffers[ActiveEventType.BeAttack]);
        // A unit immune to control (controlswitch 3 or 4) takes no buff that controls it.
        u.towerInfo.controlswitch = 4;
        AddBuff(u, 9021, "{ActiveType = 6, effectIds = '9014'}");
        Assert.False(u.buffers.ContainsKey(ActiveEventType.Skill));
    }

    [Theory]
    [InlineData(BuffRule.ByTimes, 3, 1, 30f, 60)]
    [InlineData(BuffRule.ByCount, 1, 2, 40f, 70)]
    [InlineData(BuffRule.Instead, 2, 1, 30f, 60)]
    public void SameBuffAgainFollowsItsRule(BuffRule rule, int times, int count, float attack, int hp)
    {
        var u = Unit(9501, 0, 50);
        // Buff 9022 is added twice with one time cut between. ByTimes: 2 − 1 + 2 = 3 times, attack
        // 30, one heal to 60. ByCount: count 2, its add effect ran twice for attack 40, and the
        // event heals 20 to 70. Instead: the second add replaces the first with 2 times.
        var row = $"{{ActiveType = 2, effectActiveTime = 1, buffTimes = 2, buffRule = {(int)rule}, effectIds = '9091', AddEffectIds = '9092'}}";
        AddBuff(u, 9022, row);
        u.CutDownBuffTime(9022, 1);
        AddBuff(u, 9022, row);
        u.activeEvent(ActiveEventType.BeAttack);
        var buff = u.buffers[ActiveEventType.BeAttack].Single();
        Assert.Equal((times, count, attack, hp), (buff.buffTimes, buff.buffcount, u.towerInfo.DicAttribute[3], u.Hp));
    }

    [Theory]
    [InlineData(ActiveEventType.BeAttack, 2)]
    [InlineData(ActiveEventType.HpPre, 50)]
    [InlineData(ActiveEventType.PreTime, 1)]
    public void BuffRunsOnItsEventByItsRule(ActiveEventType type, int when)
    {
        var u = Unit(9501, 0);
        AddBuff(u, 9023, $"{{ActiveType = {(int)type}, effectActiveTime = {when}, effectIds = '9090'}}");
        // Born, so Update runs it and the PreTime buff can count the 1.2 seconds.
        u.birth = true;
        for (int i = 0; i < 3; i++)
        {
            u.activeEvent(ActiveEventType.BeAttack); // every 2nd of 3 events
            u.Hp -= 20;                              // 80, 60, 40: below half once
            Engine.Step(0.4f);                       // 1.2 s: one full second
        }
        Assert.Equal(1f, Runs(u));
    }

    [Fact]
    public void BuffTeamAndRemoveBuffGoByTheBuffsTypeAndTeam()
    {
        // 9031 and 9032 differ only in their second parameter; 9033 is effect type 11 with
        // parameters 1 and 2, the latter matching the buff's buffType.
        World.Lua(@"SkR(9031, 25, 1, nil, 2, '9090')
SkR(9032, 25, 1, 7, 2, '9090')
SkR(9033, 11, 1, 2)");
        var u = Unit(9501, 0);
        AddBuff(u, 9024, "{ActiveType = 2, buffType = 2, team = 5, effectIds = '9091', RemoveEffectIds = '9093'}");
        Effect(u, 9031).Start();
        Effect(u, 9032).Start();
        // Only one of the two ran its sub effect 9090.
        Assert.Equal(1f, Runs(u));
        Effect(u, 9033).Start();
        // 9033 removed the buff, and its remove effect 9093 took attack 20 → 10.
        Assert.Empty(u.buffers[ActiveEventType.BeAttack]);
        Assert.Equal(10f, u.towerInfo.DicAttribute[3]);
        Effect(u, 9031).Start();
        // With no buff left to match, 9031 runs nothing further.
        Assert.Equal(1f, Runs(u));
    }

    // Self hp, target hp, attack, and the last view call (BattleView's functions are recorders here; energy is 50).
    [Theory]
    [InlineData("3, 3, 5", "50 80 25 ")]
    [InlineData("4, 3, 7, 10", "50 80 10 ")]
    [InlineData("7, 50", "60 80 20 ")]
    [InlineData("21, 1, nil, 10", "60 80 20 ")]
    [InlineData("21, 3, -5", "50 75 20 ")]
    [InlineData("26, 3, nil, 90, '9091'", "60 80 20 ")]
    [InlineData("28, -1, 7, nil, '9091'", "60 80 20 ")]
    [InlineData("29, 10, 40, nil, '9091'", "60 80 20 HingeEnergy")]
    [InlineData("29, nil, -60, nil, '9091'", "60 80 20 HingeEnergy")]
    [InlineData("27, 0, 0, -2, '9091'", "60 80 20 ")]
    [InlineData("2, 9001", "50 65 30 ")]
    [InlineData("23, 3, 2, 1.5, 'hi'", "50 80 20 ShowText skm 2 1.5 hi")]
    [InlineData("19, 100, 2", "50 80 20 CutDownSkill 2.0")]
    [InlineData("20, 100, 0.5, 3, 'x'", "50 80 20 EnergySkillCost 0.5 3 x")]
    [InlineData("30, 100, 1, 2, 3", "50 80 20 ReduceEnergy 1 2 3")]
    public void EffectDoesItsWork(string row, string expected)
    {
        var u = Unit(9501, 0, 50);
        var target = Unit(9502, 1, 80);
        u.addmAttacker(new List<Transform> { target.transform });
        u.skillTargetCount = 1;
        u.damages.Add(-20);
        // The five BattleView functions become recorders that save "name arg arg..." in skCall and
        // return 50; userdata arguments show by name, so the target appears as skm. The originals
        // are restored in finally.
        const string names = "{'ShowText', 'CutDownSkill', 'EnergySkillCost', 'ReduceEnergy', 'HingeEnergy'}";
        World.Lua($@"SkR(9099, {row}) BattleView = BattleView or {{}} skOld, skCall = {{}}, ''
for _, n in ipairs{names} do
  skOld[n], BattleView[n] = BattleView[n], function(...)
    local o = {{n}}
    for _, v in pairs{{...}} do o[#o + 1] = type(v) == 'userdata' and v.name or tostring(v) end
    skCall = table.concat(o, ' ') return 50
  end
end");
        try { Effect(u, 9099).Start(); }
        finally { World.Lua($"for _, n in ipairs{names} do BattleView[n] = skOld[n] end"); }
        // With "2, 9001" the effect casts skill 9001 from u: the target takes 20 × 50% + 5 = 15
        // (80 → 65) and the skill's 9092 raises attack to 30. With "21, 3, -5" the target loses 5
        // (80 → 75).
        Assert.Equal(expected, $"{u.Hp} {target.Hp} {u.towerInfo.DicAttribute[3]} {World.Lua("return skCall")[0]}");
    }

    [Fact]
    public void EffectsSpawnMoveChangeLooksAndDestroy()
    {
        // Tagged MainCamera; its y must leave 0 once the effects start.
        var camera = Made(new GameObject("BattleCamera", typeof(Camera)) { tag = "MainCamera" });
        var u = Unit(9501, 0);
        var mate = Unit(9501, 3);
        u.addmAttacker(new List<Transform> { mate.transform });
        World.Lua(@"SkR(9051, 6, 9701, 9502) SkR(9052, 12, 3, 9701) SkR(9053, 8, 1, nil, nil, 'res/skin2')
SkR(9054, 13, 1, nil, nil, 'skfx') SkR(9055, 22, 0.5, 1) SkR(9056, 12, 3, nil, 0) SkR(9057, 15, 3, 100)");
        // 9051 spawns npc 9502 at range 9701, two tiles ahead; 9052 moves the target; 9053 swaps
        // the skin to skin2; 9054 attaches skfx.
        foreach (var id in new[] { 9051, 9052, 9053, 9054, 9055 }) Effect(u, id).Start();
        Engine.Step(0.05f);
        // Made registers the spawned unit for cleanup.
        var spawned = Made(bc.players.Values.Single(p => p.towerInfo.prefabID == 9502).gameObject);
        Assert.Equal(new Vector3(2.5f, 0.5f), spawned.transform.position);
        Assert.Equal("skin2", u.skeletonAnimation.skeletonDataAsset.name);
        Assert.Equal("IdleAction", u.skeletonAnimation.AnimationName);
        Assert.NotNull(u.transform.Find("skfx"));
        Assert.NotEqual(0f, camera.transform.position.y);
        // After 0.6 s the teammate has moved two tiles, 3.5 → 5.5.
        for (int i = 0; i < 6; i++) Engine.Step(0.1f);
        Assert.Equal(new Vector3(5.5f, 0.5f), mate.transform.position);
        Effect(u, 9056).Start();
        // 9056 moves it three more tiles to 8.5 with no frame in between; 9057 takes its hp to 0.
        Effect(u, 9057).Start();
        Assert.Equal(new Vector3(8.5f, 0.5f), mate.transform.position);
        Assert.Equal(0, mate.Hp);
    }

    [Fact]
    public void NearestCountTakesTheFiveNearestInItsArea()
    {
        World.Lua("BattleControl.skills[9008] = {skillCondition = 2, skillEffectType = 1, EffAreas = '1,0|2,0|3,0|4,0|5,0|6,0'}");
        var tower = Unit(9501, 0, skills: "9008");
        var monsters = new[] { 6, 5, 4, 3, 2, 1 }.Select(x => Unit(9502, x).transform).ToList();
        var skill = tower.towerInfo.skillInfo[0];
        skill.player = tower;
        skill.GetObjs(tower.transform.position, 1);
        // Six monsters stand on tiles 6 down to 1; the five nearest are tiles 1 to 5, nearest
        // first: Skip(1) drops tile 6 and Reverse turns 5..1 into 1..5.
        Assert.Equal(monsters.Skip(1).Reverse(), skill.currentObj);
    }

    [Fact]
    public void EffectsWithAnEmptyIdListRunNoSubEffects()
    {
        World.Lua("SkR(9034, 25, 1, 5) SkR(9035, 26, 1, nil, 90) SkR(9036, 27, 0, 0, 1)");
        var u = Unit(9501, 0, 50);
        AddBuff(u, 9025, "{ActiveType = 2, team = 5}");
        u.skillTargetCount = 1;
        // Each row leaves its effect id list empty, so hp stays 50 even with a team-5 buff
        // present.
        foreach (var id in new[] { 9034, 9035, 9036 }) Effect(u, id).Start();
        Assert.Equal(50, u.Hp);
    }

    // A shot's effects have no unit: those that need one skip it, the rest act from the shot.
    [Fact]
    public void EffectsOfAShotWithNoUnitActFromTheShot()
    {
        World.Lua(@"BattleControl.skills[9007] = {skillObjTyep = 2, skillCondition = 3, skillEffectType = 1, EffAreas = '1,0',
  AttributesType = 3, percent = 50, BaseValue = 5, BeAttackSoundPath = ''}
SkR(9061, 15, 2, 100) SkR(9062, 12, 2) SkR(9063, 25, 2, 5) SkR(9064, 26, 2, nil, 90) SkR(9065, 12, 1) SkR(9066, 12, 3, 9701)
SkR(9067, 2, 9007)");
        var monster = Unit(9502, 4);
        var tower = Unit(9501, 3);
        var immune = Unit(9501, 2);
        immune.towerInfo.controlswitch = 2;
        var shot = Made(new GameObject("shot")).AddComponent<Shooting>();
        (shot.transform.position, shot.camp, shot.Tinfo) = (monster.transform.position, 2, monster.towerInfo);
        // Targets come from the shot's mAttacker; immune has controlswitch 2.
        shot.mAttacker.AddRange(new[] { tower, immune });
        foreach (var e in bc.GetSkillEffectInfo(new List<int> { 9061, 9062, 9063, 9064, 9065, 9066, 9067 }, null, shot)) e.Start();
        // With neither unit nor shot, 9092 must start without throwing.
        Effect(null, 9092).Start();
        for (int i = 0; i < 6; i++) Engine.Step(0.1f);
        Assert.Equal(85, tower.Hp);
        Assert.Equal(new Vector3(1.5f, 0.5f), tower.transform.position);
        // The tower is moved two tiles back (3.5 → 1.5) while the immune unit stays on its tile.
        Assert.Equal(new Vector3(2.5f, 0.5f), immune.transform.position);
    }

    [Fact]
    public void AddBufferTakesItsBuffBackFromEveryTarget()
    {
        World.Lua("BattleControl.buffs[9026] = {ActiveType = 2, effectIds = '9090'} SkR(9037, 1, 3, 9026)");
        var u = Unit(9501, 0);
        var targets = new[] { Unit(9502, 1), Unit(9502, 2) };
        u.addmAttacker(targets.Select(t => t.transform).ToList());
        // 9037 gives buff 9026 to each unit in u's mAttacker; Destory must take it off all of
        // them.
        var add = Effect(u, 9037);
        add.Start();
        add.Destory();
        Assert.All(targets, t => Assert.Empty(t.buffers[ActiveEventType.BeAttack]));
    }

    // A radar buff (built from Lua with its effect ids) is a halo buff: it gives its start effects and takes them back.
    [Fact]
    public void RadarBuffGivesItsHaloAndTakesItBackOnce()
    {
        World.Lua("SkR(9038, 5, 0, 1, 1) SkR(9039, 3, 17, nil, 0.5)");
        var tower = Unit(9501, 0);
        var mate = Unit(9501, 1);
        // Built directly from the tower with start effects 9092, 9039 and 9038 and end effect
        // 9090, then given to the teammate.
        new SkillBuffer((Player)tower, null, "9092,9039,9038", "9090", null).AddHaloEffect(mate, 7);
        // 9092 raises attack to 30, 9038 stops normal attacks, and attribute 17 reads 1.
        Assert.Equal((30f, 1f, false), (mate.towerInfo.DicAttribute[3], mate.towerInfo.DicAttribute[17], mate.doNormalAttack));
        mate.buffers[ActiveEventType.Halo].Single().RemoveHaloEffect(mate);
        // Removal undoes the start effects and runs 9090 once, counted on the tower.
        Assert.Equal((20f, 1f, true, 1f), (mate.towerInfo.DicAttribute[3], mate.towerInfo.DicAttribute[17], mate.doNormalAttack, Runs(tower)));
        Assert.Empty(mate.buffers[ActiveEventType.Halo]);
    }

    [Fact]
    public void RandomSkillTakesBackWhatItsEffectsLeftSet()
    {
        // 9068 is effect type 17 with sub effect 9069, which sets Rebullet.
        World.Lua("SkR(9068, 17, 100, nil, nil, '9069') SkR(9069, 24, 1)");
        var u = Unit(9501, 0);
        var roll = Effect(u, 9068);
        roll.Start();
        Assert.True(u.Rebullet);
        roll.Destory();
        Assert.False(u.Rebullet);
    }

    [Fact]
    public void PooledHitEffectPlaysInFullWhenReused()
    {
        World.Lua(@"BattleControl.skills[9009] = {skillObjTyep = 2, skillCondition = 3, skillEffectType = 1, EffAreas = '1,0', AttributesType = 3,
  BeAttackEffectName = 'skfx', BeAttackEffectPrefabPath = 'Res/Effect/skfx/skfx.prefab', BeAttackSoundPath = ''}");
        // The pool is made before the cast so the hit effect has a pool to go back to.
        bc.objFactory.PoolManager.CreatePool("skfx", 0, 5, null);
        var tower = Unit(9501, 0, skills: "9009");
        Unit(9502, 1);
        Cast(tower);
        // The effect loads on the asset loader's worker, plays its 0.3 s and goes back to its pool.
        var pool = bc.objFactory.PoolManager.GetPool("skfx").objs;
        // Up to 100 frames of 0.1 s with short sleeps, until the effect has loaded, played and
        // come back.
        for (int i = 0; i < 100 && pool.Count == 0; i++) { Engine.Step(0.1f); System.Threading.Thread.Sleep(10); }
        var fx = pool.Single();
        tower.towerInfo.skillInfo[0].DoSkill(tower.transform.position, 1);
        Engine.Step(0.1f);
        Engine.Step(0.1f);
        // The second cast reuses the pooled object; 0.2 s into its 0.3 s animation it must still
        // be active.
        Assert.True(fx.activeSelf);
    }

    [Fact]
    public void EffectsReadTheirDecimalsInAnyLocale()
    {
        World.Lua("SkR(9059, 23, 1, 2, 1.5, 'hi')");
        var u = Unit(9501, 0);
        var culture = CultureInfo.CurrentCulture;
        // de-DE writes decimals with a comma, so a culture-dependent parse of 0.5 or 1.5 would
        // read them differently.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            Effect(u, 9092).Start();
            Effect(u, 9059).Start();
        }
        finally { CultureInfo.CurrentCulture = culture; }
        // 9092 gives 30 and ShowText's third argument arrives as 1.5; the culture was restored in
        // finally.
        Assert.Equal((30f, 1.5), (u.towerInfo.DicAttribute[3], World.Lua("return BattleView.calls.ShowText[3]")[0]));
    }
}
