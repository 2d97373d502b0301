using System;
using System.IO;
using System.Linq;
using LuaFramework;
using Spine.Unity;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// A 9x5 map of 1x1 tiles from (0,0); units come from test bundles and BattleControl.npcs rows.
public class BattleTests : IDisposable
{
    /// <summary>
    /// Static, so the bundles and Lua rows below are written once per test run, while xUnit builds
    /// a new instance, and runs this constructor, for every test.
    /// </summary>
    static bool made;
    readonly GameObject plane, cam, map;
    readonly BattleControl bc = BattleControl.Instance;
    static MapManager Map => MapManager.Instance;
    /// <summary>
    /// Loads the shared Spine data bundle written in the constructor; Hub assigns it to the hinge's
    /// body by hand, since the hinge is not made from a prefab.
    /// </summary>
    static SkeletonDataAsset Skeleton => AppFacade.resourceManager.LoadAsset<SkeletonDataAsset>("res/spine");

    public BattleTests()
    {
        World.Start();
        // Main.lua runs once the manifest is in, which may take longer than World.Start runs.
        for (int i = 0; i < 300 && World.Lua("return BattleControl == nil")[0] is true; i++) Engine.Step(1f / 30);
        if (!made)
        {
            made = true;
            // A unit or bullet bundle holds its prefab, whose text sets its trigger and Spine data, and that data.
            const string spine = "BirthAction 0.2\nIdleAction 1\nAtkOneAction 0.5\nDieAction 0.3\nMoveAction 1\nanimation 1";
            // Bundle files sit under the world's streaming data/res folder, named by the
            // lower-cased form of the Res/... asset paths that Spawn and the npc rows use, plus
            // .unity3d.
            string Res(string path) => Path.Combine(World.Root, "streaming", "data", "res", path + ".unity3d");
            // Each bundle holds the asset under its own file name and, beside it, the shared Spine
            // text under the name spine.
            void Bundle(string path, string text) => World.Bundle(Res(path), (Path.GetFileName(path), text), ("spine", spine));
            // The monster m1 and the tower t1 get a trigger collider and AttackArea, UI and Spine
            // Body children; m2 below leaves out Body, so the npc 8754 built from it has no
            // skeleton.
            foreach (var n in new[] { "m1", "t1" }) Bundle(n + ".prefab", ".: BoxCollider2D isTrigger=true\nAttackArea\nUI\nBody: SkeletonAnimation skeletonDataAsset=spine MeshRenderer");
            Bundle("m2.prefab", ".: BoxCollider2D isTrigger=true\nAttackArea\nUI");
            // The bullet carries its Spine animation on its root object, with no children.
            Bundle("b1.prefab", ".: BoxCollider2D isTrigger=true SkeletonAnimation skeletonDataAsset=spine MeshRenderer");
            // The green and red children are the free and taken markers that the drag test checks
            // under a tower's UI.
            Bundle("other/buildbg.prefab", ".: SpriteRenderer\ngreen\nred");
            // One copy of this prefab is expected under a dragged tower for each of its
            // attack-area cells, as the drag test counts them.
            Bundle("other/attackarea.prefab", ".");
            World.Bundle(Res("spine"), ("spine", spine));
            // with copies a row and then overrides keys, shallowly, so each entry lists only what
            // differs from its base: skill s, bullet b, monster m (camp 2) and tower t (camp 1,
            // one footprint cell). Skill 8703 shoots bullet 8711 unless a test swaps it; 8704
            // carries buff 8721, whose effect is result 8731; bullets 8712 and 8713 end in result
            // 8732, whose last parameter 'bullet' the tests read back from
            // BattleView.calls.EnergySkillCost. Row 8740 has 100 Hp and skill 8705, whose area
            // reaches 10000 cells; 8741 costs 20 energy.
            World.Lua(@"local B = BattleControl
local function with(t, u) local r = {} for k, v in pairs(t) do r[k] = v end for k, v in pairs(u) do r[k] = v end return r end
local attr = {[1] = 1, [3] = 10, [6] = 2, [7] = 30, [10] = -1, [17] = 1}
for k = 11, 16 do attr[k] = 0 end
local s = {actionName = 'AtkOneAction', skillType = 1, skillObjTyep = 2, skillEffectType = 1, EffAreas = '1,0', EffFrame = 3,
  AttributesType = 3, percent = 100, BeAttackSoundPath = ''}
for id, t in pairs {[8701] = {}, [8702] = {skillEffectType = 0, skillObjTyep = 1, EffAreas = '0,1'},
  [8703] = {EffAreas = '1,0|2,0|3,0', bullets = '8711'}, [8704] = {skillType = 3, skillObjTyep = 3, buffs = '8721'},
  [8705] = {skillType = 0, skillCondition = 3, EffAreas = '10000,0', EffFrame = 2}} do B.skills[id] = with(s, t) end
local b = {Name = 'b1', Figure = 'Res/b1.prefab', VSL = 10, Precent = 100}
for id, t in pairs {[8711] = {Trace = 1}, [8712] = {Range = '1,0', Penetrate = 2, Condition = 4, TriggerResult = '8732'},
  [8713] = {Range = '2,0', Height = 2, Condition = 3, TriggerResult = '8732'}, [8714] = {Height = 2}, [8715] = {Range = '0,1'}} do B.bullets[id] = with(b, t) end
B.buffs[8721] = {ActiveType = 2, effectIds = '8731'}
B.results[8731] = {bufferId = 24, param1 = '1'}
B.results[8732] = {bufferId = 20, param1 = '100', param2 = '1', param3 = '2', param4 = 'bullet'}
local m = {towerNmae = 'm1', TowerPrefabPath = 'Res/m1.prefab', Camp = 2, originCamp = 2, buildingType = 1, DicAttribute = attr}
local t = with(m, {towerNmae = 't1', TowerPrefabPath = 'Res/t1.prefab', Camp = 1, originCamp = 1, gridType = 1, PosAreas = '0,0'})
B.npcs[8740] = with(t, {MaxHp = 100, Hp = 100, skills = '8705'})
B.npcs[8741] = with(t, {useEnergy = 20, AttackAreas = '1,0|2,0', skills = '8701'})
B.npcs[8742] = with(t, {skills = '8702'})
B.npcs[8743] = with(t, {skills = '8703'})
B.npcs[8751] = with(m, {skills = '8701'})
B.npcs[8753] = with(m, {DicAttribute = with(attr, {[6] = 0}), skills = '8701'})
B.npcs[8752] = with(B.npcs[8753], {skills = '8704'})
B.npcs[8754] = with(B.npcs[8753], {towerNmae = 'm2', TowerPrefabPath = 'Res/m2.prefab'})
B.npcs[8755] = with(B.npcs[8751], {walkFrame = '0,30'})");
        }
        plane = new GameObject("Plane");
        plane.transform.position = new Vector3(4.5f, 2.5f);
        // Tagged MainCamera so that the battle code can find it; the Hp display test reads this
        // camera's culling mask.
        cam = new GameObject("BattleCamera", typeof(Camera)) { tag = "MainCamera" };
        map = new GameObject("Map");
        // Left inactive while MapManager is added, so that its Awake runs only at SetActive(true),
        // after the fields below are set.
        map.SetActive(false);
        var mm = map.AddComponent<MapManager>();
        (mm.Origin, mm.PerHorizontal, mm.PerVertical) = (map.transform, 9, 5); // as the scene gives them before Awake
        map.SetActive(true);
        // Each test counts monsters from zero, as the asserts of 1 and 2 expect.
        bc.ReSetMonsterCount();
        // Loaded up front, so that a spawn takes its prefab from the cache within a frame.
        foreach (var path in new[] { "Res/m1.prefab", "Res/m2.prefab", "Res/t1.prefab", "Res/b1.prefab" }) AppFacade.resourceManager.LoadAsset<GameObject>(path);
    }

    public void Dispose()
    {
        // Units come from factories and pools as well as Spawn, so they are found by type rather
        // than from a list kept by the test.
        foreach (var p in Object.FindObjectsOfType<PlayerBase>()) Object.Destroy(p.gameObject);
        foreach (var o in new[] { plane, cam, map }) Object.Destroy(o);
        bc.players.Clear();
        (bc.sp, bc.DeleteStatus) = (100, false);
        // Destroy takes effect on a step, so this step clears the objects before the next test
        // builds its own map.
        Engine.Step(0.01f);
    }

    // Spawns npc id through the factory as a level does.
    PlayerBase Spawn(int id, float x, float y, bool place = true)
    {
        var info = new TowerInfo();
        // GetNpcInfoKey fills info in place from the BattleControl.npcs row, the same way a Lua
        // function writes into a TowerInfo in LuaTests.
        Util.CallFunction("BattleControl.GetNpcInfoKey", id, info);
        PlayerBase unit = null;
        // The factory may hand the object over on a later frame, so the callback records it and
        // the loop below steps up to 10 frames (a third of a second) waiting for it.
        bc.objFactory.CreateObjFactory(info, obj =>
        {
            obj.transform.position = new Vector3(x, y);
            (unit = obj.GetComponent<PlayerBase>()).Initialize(info);
        });
        for (int i = 0; i < 10 && unit == null; i++) Engine.Step(1f / 30);
        // Only towers (camp 1) go on the grid here, and only when place is true; otherwise a test
        // drags and builds them itself. CreateBuildInMap marks the tower's cell Building, e.g.
        // (2.5, 2.5) falls in cell [2, 2].
        if (place && info.Camp == 1)
        {
            Map.playerBase = unit;
            Map.CreateBuildInMap(new Vector2(x, y));
        }
        return unit;
    }

    /// <summary>
    /// Evaluates one Lua expression with arg passed as ... and returns its first result.
    /// </summary>
    static object Lua(string expr, object arg = null) => World.Lua("return " + expr, arg)[0];
    /// <summary>
    /// Lua numbers come back as double, so they are converted before being compared with ints.
    /// </summary>
    static int N(object o) => Convert.ToInt32(o);
    /// <summary>
    /// BattleView.hp is keyed by a unit's transform and, as the tests read it, holds the Hp last
    /// shown for that unit, or null once its bar is hidden.
    /// </summary>
    static object Hp(PlayerBase p) => Lua("BattleView.hp[...]", p.transform);

    // The scene's hub: "Hinge" on layer 13 with a Spine body; prefab id 0 (no table unit).
    Hinge Hub()
    {
        var go = new GameObject("Hinge", typeof(BoxCollider2D)) { layer = 13 };
        new GameObject("Body", typeof(SkeletonAnimation), typeof(MeshRenderer)).transform.SetParent(go.transform, false);
        go.GetComponentInChildren<SkeletonAnimation>().skeletonDataAsset = Skeleton;
        var hub = go.AddComponent<Hinge>();
        var info = new TowerInfo();
        // Uses the 8740 row, with 100 Hp and skill 8705, for the hinge.
        Util.CallFunction("BattleControl.GetNpcInfoKey", 8740, info);
        info.prefabID = 0;
        hub.Initialize(info);
        Engine.Step(0.01f);
        return hub;
    }

    [Fact]
    public void UnitsAreBornFightAndTheLastMonsterDeathWins()
    {
        // Starts on cell (8, 2) and walks left along the middle row, toward the end cell (0, 2)
        // that the walking test asserts.
        var m = Spawn(8751, 8.5f, 2.5f);
        Assert.Equal(1, bc.MonsterCount);
        Engine.Run(0.5f);
        Assert.True(m.birth);
        var t = Spawn(8741, 2.5f, 2.5f);
        Assert.Equal(GridType.Building, Map.grids[2, 2].type);
        // Five seconds let the monster reach the tower's attack area, cells (3, 2) and (4, 2) from
        // AttackAreas 1,0 and 2,0, and fight it out: the tower drops from 30 to 10, two hits of
        // 10, and the monster is killed.
        Engine.Run(5f);
        Assert.Equal(10, t.Hp);
        Assert.Equal(10, N(Hp(t)));
        Assert.False(m.gameObject.activeSelf);
        Assert.Equal(0, bc.MonsterCount);
        // The last monster's death, with the count back at 0, sets the win flag.
        Assert.Equal(true, Lua("LevelControl.win"));
    }

    [Fact]
    public void SlowFramesSkipNoSkillEffectFrame()
    {
        var hub = Hub();
        // Cell (3, 2) is already inside the tower's attack area. Row 8753 differs from 8751 only
        // in attribute 6 being 0.
        var m = Spawn(8753, 3.5f, 2.5f);
        Spawn(8741, 2.5f, 2.5f);
        // At 8 updates a second an animation moves on 3.75 of its 30 frames a second at a time, past the effect frames 3 and 2.
        Engine.Run(0.9f, 1f / 8);
        // 30 to 20: the tower's skill 8701 took effect although no update landed exactly on its
        // effect frame 3.
        Assert.Equal(20, m.Hp);
        // Starts the hub's skill 8705, whose effect frame is 2, which gives the second hit of 10.
        hub.GetSkillTargetCount(0);
        Engine.Run(0.5f, 1f / 8);
        Assert.Equal(10, m.Hp);
    }

    [Fact]
    public void MonsterWithNoSkeletonDiesInItsBirthState()
    {
        var m = Spawn(8754, 6.5f, 2.5f);
        Engine.Run(0.3f);
        m.Hp = 0;
        // Killed during birth, one short step is enough to deactivate the monster and bring the
        // count to 0.
        Engine.Step(0.01f);
        Assert.False(m.gameObject.activeSelf);
        Assert.Equal(0, bc.MonsterCount);
    }

    [Fact]
    public void FactoryPoolsReleasedUnitsAndHandsThemToLua()
    {
        // The last lines show that this m1 pool keeps one released object and destroys the one
        // released after it.
        bc.objFactory.CreatePool("Res/m1.prefab", "m1", 1, 1);
        var m = Spawn(8751, 8.5f, 2.5f);
        // A spawned unit is listed in LevelControl.units, and releasing it to the pool takes it
        // out of that list.
        Assert.Equal(true, Lua("LevelControl.units[...]", m.gameObject));
        bc.objFactory.Release("m1", m.gameObject);
        Assert.Null(Lua("LevelControl.units[...]", m.gameObject));
        var lua = (LuaInterface.LuaFunction)Lua("function(obj, fresh) got = {obj, fresh} end");
        // Asking for m1 again hands the pooled object to a Lua callback with false as its second
        // argument (fresh), and counts it as a monster again, which makes 2.
        bc.objFactory.CreateObjFactory(new TowerInfo { towerNmae = "m1", Camp = 2 }, lua);
        Assert.Equal(new object[] { m.gameObject, false }, World.Lua("return got[1], got[2]"));
        Assert.Equal(2, bc.MonsterCount);
        var second = Spawn(8751, 7.5f, 2.5f);
        // Released in turn into the full pool: the first stays pooled and is what Get returns, and
        // the second is destroyed, which Assert.False checks through Unity's null comparison.
        bc.objFactory.Release("m1", m.gameObject);
        bc.objFactory.Release("m1", second.gameObject);
        Engine.Step(0.01f);
        Assert.False(second);
        Assert.Same(m.gameObject, bc.objFactory.PoolManager.Get("m1"));
    }

    [Fact]
    public void IntKeyedPoolHandsEachObjectOutOnceReactivatedAndDestroysPastItsSize()
    {
        var pools = ObjPoolManager.Instance;
        Assert.Null(pools.GetObj(-5));
        // One object more than objCount, so the last one overflows the pool.
        var objs = Enumerable.Range(0, pools.objCount + 1).Select(i => new GameObject("p" + i)).ToList();
        objs.ForEach(o => pools.AddObj(-5, o));
        // An inactive object is still handed out, and it comes back active.
        objs[0].SetActive(false);
        // The first objCount objects come out in the order they were added.
        Assert.Equal(objs.Take(pools.objCount), objs.Take(pools.objCount).Select(_ => pools.GetObj(-5)).ToList());
        Assert.True(objs[0].activeSelf);
        // Each object is handed out once, so after objCount gets the pool gives null.
        Assert.Null(pools.GetObj(-5));
        Engine.Step(0.01f);
        // The overflowing object was destroyed when it was added, which shows after a step.
        Assert.False(objs.Last());
        objs.ForEach(Object.Destroy);
        // Removes key -5 so that later tests see no pool under it.
        pools.pools.Remove(-5);
    }

    [Fact]
    public void HealerTopsUpAHurtNeighbourToItsMaximumOnly()
    {
        // Cell (2, 3) sits at offset (0, 1) from the healer, which is skill 8702's area.
        var hurt = Spawn(8741, 2.5f, 3.5f);
        var healer = Spawn(8742, 2.5f, 2.5f);
        Engine.Run(0.5f);
        hurt.Hp = 5;
        Engine.Run(3f);
        // Healed back to 30 and not beyond, and the healer ends with no target.
        Assert.Equal(30, hurt.Hp);
        Assert.Empty(healer.targets);
    }

    [Theory]
    [InlineData("8711")]
    [InlineData("8713")]
    public void LineAndParabolaBulletsHitByTrigger(string bullet)
    {
        // Swaps skill 8703's bullet for this case and clears any recorded EnergySkillCost call, so
        // the last assert sees only what this run does.
        World.Lua("BattleControl.skills[8703].bullets = ... BattleView.calls.EnergySkillCost = nil", bullet);
        // Cell (4, 2) lies within 8703's area, cells (3, 2) to (5, 2).
        var m = Spawn(8753, 4.5f, 2.5f);
        Spawn(8743, 2.5f, 2.5f);
        Engine.Run(1.25f);
        // One hit, 30 to 20.
        Assert.Equal(20, m.Hp);
        Assert.Null(Lua("BattleView.calls.EnergySkillCost")); // a hit runs no disappearance event (8713's)
    }

    [Fact]
    public void ShotsWithNoTargetLandOnTheAttackAreaOrRunOut()
    {
        var m = Spawn(8753, 4.5f, 2.5f);
        // This tower is not placed, and its row has no attack area; adding (2, 0) makes the
        // monster's cell (4, 2) its area.
        var t = Spawn(8742, 2.5f, 2.5f, false);
        t.towerInfo.AttackAreas.Add(new Vector2(2, 0));
        Engine.Run(0.5f);
        // Fired as a bullet event fires one: from the unit, at the target of a shot that has none.
        Shooting Fire(int id)
        {
            var info = (BulletInfo)Lua("BattleControl.GetBulletInfo(...)", id);
            Shooting shot = null;
            // The target passed is null, which is the case under test.
            bc.objFactory.CreateShootFactory(info, obj => (shot = obj.AddComponent<Shooting>()).Initialize(t.towerInfo, info, t.transform.position, t, null, 3, -1, _ => { }));
            for (int i = 0; i < 10 && shot == null; i++) Engine.Step(1f / 30);
            return shot;
        }
        Fire(8714); // a parabola with no range of its own, which takes the tower's attack area
        Engine.Run(1f);
        Assert.Equal(20, m.Hp);
        // 8715 flies up along its (0, 1) range with nothing to hit. After ten seconds it is either
        // destroyed or inactive, and the check covers both.
        var up = Fire(8715);
        Engine.Run(10.2f);
        Assert.False(up && up.gameObject.activeSelf);
    }

    [Fact]
    public void FreeBulletPiercesTwoMonstersThenItsDestroyEventRuns()
    {
        World.Lua("BattleControl.skills[8703].bullets = '8712' BattleView.calls.EnergySkillCost = nil");
        // Monsters on cells (4, 2), (6, 2) and (8, 2), all in the bullet's line.
        var ms = new[] { 4.5f, 6.5f, 8.5f }.Select(x => Spawn(8753, x, 2.5f)).ToArray();
        Spawn(8743, 2.5f, 2.5f);
        Engine.Run(0.9f);
        // Penetrate 2: the first two monsters lose 10, and the third keeps 30.
        Assert.Equal(new[] { 20, 20, 30 }, ms.Select(m => m.Hp));
        // Once spent, the bullet runs result 8732, seen as an EnergySkillCost call whose third
        // argument is 'bullet', and the b1 object is gone.
        Assert.Equal("bullet", Lua("BattleView.calls.EnergySkillCost[3]"));
        Assert.Null(GameObject.Find("b1"));
    }

    [Fact]
    public void ReflectingMonsterSendsTheBulletBackAtTheShooter()
    {
        World.Lua("BattleControl.skills[8703].bullets = '8711'");
        var m = Spawn(8752, 4.5f, 2.5f);
        var t = Spawn(8743, 2.5f, 2.5f);
        Engine.Run(0.8f);
        // The bullet comes back from the 8704 monster: the monster keeps 30, and the tower loses
        // 10.
        Assert.Equal(30, m.Hp);
        Assert.Equal(20, t.Hp);
        Assert.Same(m, t.attacker[0]); // the bounced hit is reported as the monster's
    }

    [Fact]
    public void MonsterWalksAroundObstaclesToTheEndCell()
    {
        // Column 4 is blocked in rows 0 to 3, which leaves only (4, 4) open.
        for (int y = 0; y < 4; y++) Map.grids[4, y].type = GridType.Obstacle;
        var m = Spawn(8751, 8.5f, 2.5f);
        for (int i = 0; i < 300; i++)
        {
            Engine.Step(1f / 30);
            var p = m.transform.position;
            // While in column 4 (x from 4 to 5) the monster must be in the top row, with y above
            // 4.
            Assert.True(p.x < 4 || p.x > 5 || p.y > 4, p.ToString());
        }
        // After 300 frames, ten seconds, it stands on the end cell (0, 2).
        Assert.Equal(new Vector2(0, 2), Map.GetMatrixIndex(m.transform.position));
    }

    [Fact]
    public void StoppedMonsterWalksOnAtOnceWhenFreed()
    {
        var m = Spawn(8755, 8.5f, 2.5f);
        Engine.Run(1.5f); // over a loop of its move animation, whose frames 0 to 30 are its steps
        m.doMove = false;
        Engine.Run(0.5f);
        float x = m.transform.position.x;
        m.doMove = true;
        Engine.Run(0.5f);
        // After being freed it is at least half a cell further left than where it stopped, and not
        // past x = 0.
        Assert.InRange(m.transform.position.x, 0, x - 0.5f);
    }

    [Fact]
    public void DraggedTowerShowsFreeAndTakenCellsAndIsBuiltOnDrop()
    {
        Hub();
        var t = Spawn(8741, 2.5f, 2.5f, false);
        t.InitPosArea();
        // InitPosArea puts the buildbg copy under UI as that object's first child.
        var bg = t.transform.Find("UI").GetChild(0);
        Func<int> areas = () => t.GetComponentsInChildren<Transform>().Count(c => c.name == "attackarea(Clone)");
        Map.currentPlayer = t;
        // Cell (3, 2) is taken, so dragging onto it must show the spot as not free.
        Map.grids[3, 2].type = GridType.Building;
        Map.OnItemDragEvnt(new Vector2(3.5f, 2.5f));
        Assert.False(Map.enablePos || bg.Find("green").gameObject.activeSelf);
        Map.OnItemDragEvnt(new Vector2(2.5f, 2.5f));
        Assert.False(bg.Find("red").gameObject.activeSelf);
        // One attackarea copy for each of 8741's two attack-area cells.
        Assert.Equal(2, areas());
        // Dropping builds the tower: after its birth, energy is 100 less its useEnergy of 20, and
        // the background and the markers are destroyed.
        Map.OnItemDragDownEvnt();
        Engine.Run(0.3f);
        Assert.True(t.birth);
        Assert.Equal(80, bc.sp);
        Assert.False(bg);
        Assert.Equal(0, areas());
        var next = Spawn(8741, 5.5f, 2.5f, false);
        next.InitPosArea();
        // A later tower gets a single background of its own.
        Assert.Equal(1, next.transform.Find("UI").childCount);
    }

    [Fact]
    public void OnAMapOfLargerTilesDragAndBuildKeepToTheGrid()
    {
        (Map.PerHorizontal, Map.PerVertical) = (18, 10); // the same 9x5 grid in tiles of 2
        // (17, 9) lies in cell (8, 4), the top-right one: 17/2 = 8.5 and 9/2 = 4.5 both round
        // down.
        var t = Spawn(8741, 17f, 9f, false);
        t.towerInfo.PosAreas.Add(new Vector2(0, 1)); // a footprint reaching above the top row
        t.InitPosArea();
        Map.currentPlayer = Map.playerBase = t;
        // First dragged to (17, 11), a row past the map, then back onto its own cell, which must
        // show as free again.
        Map.OnItemDragEvnt(new Vector2(17f, 11f));
        Map.OnItemDragEvnt(new Vector2(17f, 9f));
        Assert.True(Map.enablePos);
        // Selects the cell and builds; the footprint cell above the top row is off the map and
        // must not stop cell [8, 4] being marked.
        Map.GetSelectBuildingInMap(new Vector2(17f, 9f));
        Map.CreateBuildInMap(t);
        Map.CreateBuildInMap(new Vector2(17f, 9f));
        Assert.Equal(GridType.Building, Map.grids[8, 4].type);
    }

    [Fact]
    public void DeleteModeClickRemovesABuiltTowerAndGivesItsEnergyBack()
    {
        var t = Spawn(8741, 2.5f, 2.5f);
        Engine.Run(0.3f);
        // Set to 0 so that the 20 asserted below is only what the removal gives back.
        World.Lua("BattleView.energy = 0");
        Input.mousePosition = new Vector3(2.5f, 2.5f);
        // The same click, first with delete mode off, which leaves the tower at 30, then on, which
        // takes it to 0.
        foreach (var on in new[] { false, true })
        {
            bc.DeleteStatus = on;
            Input.SetMouseButton(0, true);
            Engine.Step(1f / 30);
            Assert.Equal(on ? 0 : 30, t.Hp);
        }
        Engine.Run(0.5f);
        Assert.False(t && t.gameObject.activeSelf);
        Assert.Equal(20, N(Lua("BattleView.energy")));
        // The removed tower's cell is free again.
        Assert.Equal(GridType.Normal, Map.grids[2, 2].type);
    }

    [Fact]
    public void GuideLocksAllButOneCellAndRandomCellsSkipTakenOnes()
    {
        Map.grids[5, 1].type = GridType.Building;
        // GuideMapSet(3, 2) marks the other cells Building while the guide runs.
        Map.GuideMapSet(3, 2);
        Func<string> built = () => string.Join(" ", Map.grids.Cast<Grid>().Where(g => g.type == GridType.Building).Select(g => g.x + "," + g.y));
        Assert.Equal(69, built().Split(' ').Length);
        Map.ClearGuideMapSet(3, 2);
        Assert.Equal("3,2 5,1", built());
        Map.grids[1, 2].type = GridType.Obstacle;
        Map.grids[2, 2].type = GridType.Building;
        // As the asserted centres show, these offsets count from cell (0, 2): (1, 0) is the
        // obstacle at (1, 2), (2, 0) is the building at (2, 2), and (-3, 0) is off the map. With
        // taken cells skipped, no cell is left and zero is returned, and adding (3, 1) gives the
        // free cell (3, 3), centre (3.5, 3.5).
        var cells = new[] { new Vector2(1, 0), new Vector2(2, 0), new Vector2(-3, 0) }.ToList();
        Assert.Equal(new Vector3(1.5f, 2.5f), Map.RandomPos(cells, false));
        Assert.Equal(Vector3.zero, Map.RandomPos(cells, true));
        cells.Add(new Vector2(3, 1));
        Assert.Equal(new Vector3(3.5f, 3.5f), Map.RandomPos(cells, true));
    }

    [Fact]
    public void HubSkillHitsEveryMonsterOnTheMapAndItsDeathLosesTheBattle()
    {
        var hub = Hub();
        // Monsters on cells (6, 0) and (8, 4), far apart, both reached by 8705's area.
        var ms = new[] { Spawn(8753, 6.5f, 0.5f), Spawn(8753, 8.5f, 4.5f) };
        Engine.Run(0.3f);
        // Finding targets starts the skill and puts the hinge in state 7, which refuses a switch
        // to state 1 until the skill ends.
        Assert.True(hub.GetSkillTargetCount(0));
        Assert.Equal(7, hub.mstateControl.CurrentStateID);
        Assert.False(hub.mstateControl.SwitchState(1));
        Engine.Run(0.6f);
        Assert.All(ms, m => Assert.Equal(20, m.Hp));
        // Once both monsters have taken 10, the hinge is back in state 1 and the cut-down call was
        // recorded.
        Assert.Equal(1, hub.mstateControl.CurrentStateID);
        Assert.NotNull(Lua("BattleView.calls.ZDSkillAnimationCutDown"));
        // 100 damage takes the hub's 100 Hp to 0, which ends the battle as a loss.
        hub.TakeDamePhysic(100);
        Assert.Equal(0, N(Lua("BattleView.hubHp")));
        Assert.Equal("fail", Lua("BattleView.result"));
    }

    [Fact]
    public void HpDisplayTogglesUnitBarsHideAndPrefsRefreshTheMainFlags()
    {
        var bar = new GameObject("Bar");
        var image = new GameObject("Image");
        image.transform.SetParent(bar.transform);
        image.SetActive(false);
        Func<bool> shown = () => image.activeSelf && BattleControl.HP_SHOW && (cam.GetComponent<Camera>().cullingMask & 1 << 22) != 0;
        // The first ShowHp turns bars on; the second, below, turns them all off again.
        bc.ShowHp(bar, 1);
        Assert.True(shown());
        var m = Spawn(8753, 6.5f, 2.5f);
        Engine.Step(0.01f);
        // A hit unit's bar shows its Hp at once and is hidden again within 1.1 seconds.
        m.Hp = 12;
        Assert.Equal(12, N(Hp(m)));
        Engine.Run(1.1f);
        Assert.Null(Hp(m));
        bc.ShowHp(bar, 1);
        Assert.False(shown() || image.activeSelf);
        Object.Destroy(bar);
        var main = GameObject.Find("GameManager").GetComponent<Main>();
        // WriteInPlayerprefs stores the string and refreshes doguide and showHp from Main's flags,
        // which are set true here and put back afterwards.
        main.DoGuide = main.showHp = true;
        bc.WriteInPlayerprefs("3,4");
        Assert.Equal("3,4", bc.ReadPlayerprefs());
        Assert.True(bc.doguide && bc.showHp);
        main.DoGuide = main.showHp = false;
    }

    // ObjFactory effects.
    [Fact]
    public void AnEffectWithNoPoolYetIsMadeOnceAndLeavesAPooledCopy()
    {
        // The bundle for Res/Effect/j27fx/j27fx.prefab, under its lower-cased path.
        World.Bundle(Path.Combine(World.Root, "streaming", "data", "res", "effect", "j27fx", "j27fx.prefab.unity3d"), ("j27fx.prefab", ""));
        var made = new System.Collections.Generic.List<GameObject>();
        // No pool for j27fx exists yet when the effect is asked for.
        bc.objFactory.CreateEffectFactory(new SkillInfo { EffectPrefabPath = "Res/Effect/j27fx/j27fx.prefab", PrefabName = "j27fx" }, made.Add);
        // The prefab loads on the asset loader's worker: step until it is in, then a few frames more.
        for (int i = 0; i < 100 && made.Count == 0; i++) { Engine.Step(1f / 30); System.Threading.Thread.Sleep(10); }
        for (int i = 0; i < 10; i++) Engine.Step(1f / 30);
        Assert.Single(made);
        // One object reaches the callback, and a second copy waits in the pool under the prefab
        // name.
        var pooled = bc.objFactory.PoolManager.Get("j27fx");
        Assert.NotNull(pooled);
        Object.Destroy(made[0]);
        Object.Destroy(pooled);
    }
}
