/*
 * Drives UI and battle scripts one component at a time. The helpers build objects, inactive when
 * fields must be set before Awake. They also record Lua calls, make battle units, wait for
 * bundle-loaded objects and destroy whole hierarchies. Each test sets public fields, feeds clicks,
 * pointer events, GUI presses or game time through HostInput, Input and Engine, then checks
 * transforms, texts, Lua call logs and unit hit points. Time.timeScale is shared with every other
 * test, so tests that change it restore it in a finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DG.Tweening;
using LuaFramework;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class UiTests
{
    /// <summary>
    /// One frame at 30 frames per second, used for every single step.
    /// </summary>
    const float F = 1f / 30;
    public UiTests() { World.Start(); }

    // A new object under parent with the components; made inactive when asked, so fields can be set before Awake.
    static GameObject Go(string name, Transform parent = null, bool active = true, params Type[] types)
    {
        var go = new GameObject(name);
        // Deactivated before any component is added, so each added component's Awake waits until
        // the object is activated.
        go.SetActive(active);
        // worldPositionStays false keeps the local values, placing the child at its parent's
        // origin.
        if (parent != null) go.transform.SetParent(parent, false);
        foreach (var t in types) go.AddComponent(t);
        return go;
    }

    static T Add<T>(string name, Component parent = null) where T : Component => Go(name, parent?.transform, true, typeof(T)).GetComponent<T>();

    // Wraps the named Lua functions (unless wrapped already; the wrapper calls the original) to record each call in uiLog;
    // Log gives the calls since the last Probe or Log, "name arg ..." each (objects by name), joined by '|'.
    static void Probe(params string[] names) => World.Lua(@"uiLog, uiOrig = {}, uiOrig or {}
for _, n in ipairs({...}) do
    local m, f = n:match('(%w+)%.(%w+)')
    _G[m] = _G[m] or {}
    local old = _G[m][f]
    if not old or old ~= uiOrig[n] then uiOrig[n] = function(...)
        local a = {n}
        for i = 1, select('#', ...) do a[i + 1] = tostring((select(i, ...))) end
        uiLog[#uiLog + 1] = table.concat(a, ' '):gsub(' %(UnityEngine%.%w+%)', ''):gsub(' nil', '')
        if old then return old(...) end
    end end
    _G[m][f] = uiOrig[n]
end", names);

    /// <summary>
    /// Returns the recorded calls and empties the log, so each call covers one stretch of a test.
    /// </summary>
    static string Log() => (string)World.Lua("local s = table.concat(uiLog, '|') uiLog = {} return s")[0];

    static PlayerBase Unit(string name, int prefabId, Vector3 at)
    {
        // A root object with a 2D box collider, on layer 8, holding 10 of 10 hit points.
        var p = Go(name, null, true, typeof(BoxCollider2D), typeof(PlayerBase)).GetComponent<PlayerBase>();
        p.gameObject.layer = 8;
        p.transform.position = at;
        p.towerInfo = new TowerInfo { prefabID = prefabId, towerNmae = name, MaxHp = 10, Hp = 10 };
        p.activeEvent = p.DoActiveEvent;
        return p;
    }

    // Steps frames until the object (its bundle read by a worker thread) shows up.
    static T Wait<T>(string name)
    {
        // Polls by name for up to 5 s of real time, stepping one frame per 5 ms. On timeout
        // GameObject.Find returns null and GetComponent throws.
        for (var end = DateTime.Now.AddSeconds(5); GameObject.Find(name) == null && DateTime.Now < end; System.Threading.Thread.Sleep(5)) Engine.Step(F);
        return GameObject.Find(name).GetComponent<T>();
    }

    /// <summary>
    /// Destroys each component's root object at once, taking everything below it.
    /// </summary>
    static void Kill(params Component[] cs) { foreach (var c in cs) GameObject.DestroyImmediate(c.transform.root.gameObject); }

    [Fact]
    public void BackpackShowsACellPerItemFiltersByTabAndShowsTips()
    {
        // Built inactive so every panel field is set before the panel starts, when it is activated
        // below.
        var root = Go("Backpack", null, false);
        // The item template, also inactive, holds a button and its icon, count and chip parts.
        var info = Go("Item", root.transform, false, typeof(Button), typeof(BackpackItemInfo)).GetComponent<BackpackItemInfo>();
        (info.BgIcon, info.Icon, info.Count, info.IsChip) = (Add<Image>("Bg", info), Add<Image>("Icon", info), Add<Text>("Count", info), Go("Chip", info.transform, false));
        var tips = Add<ItemTipsInfo>("Tips", root.transform);
        (tips.HideObj, tips.ItemName, tips.ItemDesc) = (tips.gameObject, Add<Text>("Name", tips), Add<Text>("Desc", tips));
        var panel = root.AddComponent<BackpackPanel>();
        (panel.ItemTemp, panel.ItemScrollRect, panel.ItemTips) = (info.transform, Add<ScrollRect>("Scroll", root.transform), tips);
        panel.ItemScrollRect.content = Add<RectTransform>("Content", panel.ItemScrollRect);
        root.SetActive(true);

        var cells = panel.ItemScrollRect.content.Cast<Transform>().Select(t => t.gameObject).ToList();
        // 60 active cells, one for each item.
        Assert.Equal(60, cells.Count(c => c.activeSelf));
        var item = panel.ListItemDatas[7];
        var cell = panel.DicItemsObj[7].GetComponent<BackpackItemInfo>();
        // Item 7 shows count "7" and the chip marker; cells are keyed by item ID.
        Assert.Equal(("7", true), (cell.Count.text, cell.IsChip.activeSelf));
        // Background colour comes from quality: 1 white, 2 blue, 3 red.
        Assert.Equal(new[] { Color.white, Color.blue, Color.red }[item.ItemQua - 1], cell.BgIcon.color);
        Assert.False(tips.gameObject.activeSelf);
        // Clicking a cell opens the tips with that item's name and description.
        HostInput.Click(cell.gameObject);
        Assert.Equal((true, item.ItemName, item.ItemDesc), (tips.gameObject.activeSelf, tips.ItemName.text, tips.ItemDesc.text));

        var tab = Add<Toggle>("Tab", root.transform);
        // While the toggle is off, nothing changes; once it is on, only Equip items stay shown, in
        // list order, and the tips close.
        panel.WeaponTabClicked(tab);
        Assert.Equal(60, cells.Count(c => c.activeSelf));
        tab.isOn = true;
        panel.WeaponTabClicked(tab);
        var shown = panel.DicItemsObj.Where(p => p.Value.activeSelf).Select(p => p.Key).ToList();
        Assert.NotEmpty(shown);
        Assert.Equal(panel.ListItemDatas.Where(i => i.EType == ItemType.Equip).Select(i => i.ItemID), shown);
        Assert.False(tips.gameObject.activeSelf);
        Kill(root.transform);
    }

    [Fact]
    public void ConfirmDialogClosesThenRunsTheChosenAction()
    {
        var d = Add<ConfirmDialog>("Confirm");
        // The dialog stays hidden until Show, which is static and reaches this instance.
        Assert.False(d.visible);
        (d.textMessage, d.buttonOK, d.buttonCancel, d.buttonClose) = (Add<Text>("Text", d), Add<Button>("OK", d), Add<Button>("Cancel", d), Add<Button>("Close", d));
        var log = new List<string>();
        ConfirmDialog.Show("Quit?", () => log.Add("ok"), () => log.Add("cancel"));
        // When a cancel action is given, both buttons show and OK sits at x -100.
        Assert.Equal((true, "Quit?", -100f), (d.visible, d.textMessage.text, d.buttonOK.transform.localPosition.x));
        // Close runs the cancel action here, and for "Saved", which has none, it runs the OK
        // action; the log ends as cancel, ok.
        HostInput.Click(d.buttonClose.gameObject);
        ConfirmDialog.Show("Saved", () => log.Add("ok"));
        // Without a cancel action, the cancel button hides and OK is centred at x 0.
        Assert.Equal((false, 0f), (d.buttonCancel.gameObject.activeSelf, d.buttonOK.transform.localPosition.x));
        HostInput.Click(d.buttonClose.gameObject);
        Assert.False(d.visible);
        // The dialog closes before the OK action runs, so the dialog opened by that action stays
        // visible.
        ConfirmDialog.Show("Next", () => ConfirmDialog.Show("Again"));
        HostInput.Click(d.buttonOK.gameObject);
        Assert.Equal((true, "Again"), (d.visible, d.textMessage.text));
        Assert.Equal(new[] { "cancel", "ok" }, log);
        // After Destroy, Show does not revive the instance, and a frame later it compares as
        // destroyed.
        ConfirmDialog.Destroy();
        ConfirmDialog.Show("Gone");
        Engine.Step(F);
        Assert.False(d);
    }

    [Fact]
    public void UITweenDrivesTheLuaSetterUntilKilledOrDestroyed()
    {
        var ut = Add<UITween>("Tween");
        var setter = (LuaInterface.LuaFunction)World.Lua("return function(x) uiValue = x end")[0];
        double Value() => Convert.ToDouble(World.Lua("return uiValue")[0]);
        // Tweens from 0 to 10 over 1 s through the Lua setter; halfway through, the value lies
        // between 1 and 9.
        ut.To(setter, 0, 10, 1);
        Engine.Run(0.5f);
        Assert.InRange(Value(), 1, 9);
        ut.To(setter, 100, 200, 1);
        Engine.Step(F);
        // Killcomplete(true) jumps the current tween to its end value, 200.
        ut.Killcomplete(true);
        Assert.Equal(200, Value());
        ut.To(setter, 0, 10, 1);
        Engine.Run(0.2f);
        // Destroying the object stops its tween, so the value no longer changes.
        Kill(ut);
        double left = Value();
        Engine.Run(1);
        Assert.Equal(left, Value());
    }

    [Fact]
    public void UIRotationTiltsWithTheDragWithinLimitsAndSettles()
    {
        var r = Add<UIRotation>("Card");
        // Compares rotations by the absolute dot product, so q and -q count as equal, within 1e-4.
        void Is(Quaternion a) { var b = r.transform.localRotation; Assert.True(Math.Abs(a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w) > 0.9999f, b.eulerAngles.ToString()); }
        r.OnPointerDown(new PointerEventData { position = new Vector2(200, 100) });
        // Dragging 100 left and 8 down from the press point tilts the card to 15° about y and 2°
        // about x within 0.2 s.
        r.OnDrag(new PointerEventData { position = new Vector2(100, 92) });
        Engine.Run(0.2f);
        Is(Quaternion.Euler(2, 15, 0));
        // Once the drag ends, the card eases back to identity within 0.6 s.
        r.OnEndDrag(null);
        Engine.Run(0.6f);
        Is(Quaternion.identity);
        Kill(r);
    }

    [Fact]
    public void GradualChangeColoursEachGlyphTopToBottomWhileActive()
    {
        var g = Add<GradualChange>("Title");
        var vh = new VertexHelper();
        // Two glyph quads make 12 vertices in six triangles.
        vh.AddUIVertexTriangleStream(Enumerable.Repeat(new UIVertex(), 12).ToList());
        List<Color32> Colours() { var v = new List<UIVertex>(); vh.GetUIVertexStream(v); return v.Select(x => x.color).ToList(); }
        g.ModifyMesh(vh);
        Color32 t = g.colorTop, b = g.colorBottom;
        // Each quad's six vertices take top, top, bottom, bottom, bottom, top.
        Assert.Equal(new[] { t, t, b, b, b, t, t, t, b, b, b, t }, Colours());
        // While disabled, the component leaves the mesh untouched, so the old top colour stays.
        g.enabled = false;
        g.colorTop = new Color(0, 0, 0);
        g.ModifyMesh(vh);
        Assert.Equal(t, Colours()[0]);
        Kill(g);
    }

    [Fact]
    public void ClocksCountInRealTimeAndShowLoadingAtZero()
    {
        // Each clock's static InitTime takes the start seconds, a string (empty here) and the
        // count-up flag.
        var clocks = new (Type type, Action<float, string, bool> init)[] { (typeof(IsClock_1), IsClock_1.InitTime), (typeof(IsClock_2), IsClock_2.InitTime), (typeof(IsClock_3), IsClock_3.InitTime) };
        foreach (var (type, init) in clocks)
        {
            var text = Go("Clock", null, true, typeof(Text), type).GetComponent<Text>();
            var seen = new List<string>();
            // Game time is frozen, so the clocks can only move on unscaled time.
            Time.timeScale = 0;
            try
            {
                // 3725.5 s is 1 h 2 min 5.5 s and shows as 02:05, then 02:04 after a second. 1.5
                // counting up shows 00:01, then 00:02. 0.5 counting down shows 00:00, then Loading
                // once it runs out.
                foreach (var (from, up) in new[] { (3725.5f, false), (1.5f, true), (0.5f, false) })
                {
                    init(from, "", up);
                    seen.Add(text.text);
                    Engine.Run(1);
                    seen.Add(text.text);
                }
            }
            finally { Time.timeScale = 1; Kill(text); }
            Assert.Equal(new[] { "02:05", "02:04", "00:01", "00:02", "00:00", "Loading" }, seen);
        }
    }

    [Fact]
    public void EffectsShakeTheCameraShowTextPlayTheSkillAndDestroy()
    {
        var cam = Add<Camera>("UiCamera");
        // Tagged so that Camera.main returns it.
        cam.tag = "MainCamera";
        var (main, start) = (Camera.main.transform, Camera.main.transform.localPosition);
        new CameraShake("0.4", "1").Start();
        float most = 0;
        // The shake moves only y: within 9 frames the offset passes 0.3 while x stays put, and 0.3
        // s later the camera is back at its start.
        for (int i = 0; i < 9; i++) { Engine.Step(F); most = Math.Max(most, Math.Abs(main.localPosition.y - start.y)); Assert.Equal(start.x, main.localPosition.x); }
        Assert.True(most > 0.3f);
        Engine.Run(0.3f);
        Assert.Equal(start, main.localPosition);

        Probe("BattleView.ShowText");
        var unit = Unit("Hero", 1, Vector3.zero);
        var foe = Unit("Foe", 2, Vector3.one);
        unit.attacker[5] = foe;
        unit.mAttacker.Add(foe);
        // Kind 1 shows text on the unit itself; kinds 2 and 3 reach the foe, which is set in
        // attacker slot 5 and in mAttacker.
        foreach (var kind in new[] { "1", "2", "3" }) new ShowText(unit, kind, "4", "1.5", "+9").Start();
        Assert.Equal("BattleView.ShowText Hero 4 1.5 +9|BattleView.ShowText Foe 4 1.5 +9|BattleView.ShowText Foe 4 1.5 +9", Log());

        var skel = unit.skeletonAnimation = Add<Spine.Unity.SkeletonAnimation>("Spine", unit);
        World.Bundle(Path.Combine(World.Root, "streaming", "data", "ui", "hero.unity3d"), ("hero.txt", "skill1 0.5"));
        // The skeleton data is loaded by the resource manager from the ui/hero bundle written
        // above, with no wait.
        skel.skeletonDataAsset = AppFacade.resourceManager.LoadAsset<Spine.Unity.SkeletonDataAsset>("ui/hero");
        unit.mstateControl.RegisterState(new TriggerSkill(unit));
        new playAnimation(unit, "skill1").Start();
        // Playing skill1 switches the state control to state 6 and the skeleton to that animation.
        Assert.Equal((6, "skill1"), (unit.mstateControl.CurrentStateID, skel.AnimationName));

        World.Bundle(Path.Combine(World.Root, "streaming", "data", "res", "effect", "fx", "fx.prefab.unity3d"), ("fx.prefab", ""));
        new playEffect(unit, null, "1", "fx").Start();
        // The effect bundle loads on a worker thread; the effect appears parented to the unit at
        // its origin.
        var fx = Wait<ReleaseEffect>("fx");
        Assert.Equal((unit.transform, Vector3.zero), (fx.transform.parent, fx.transform.localPosition));

        // Kind 3 takes 100 from the foe, clamped to 0, and leaves the unit untouched; kind 1 then
        // hits the unit itself.
        new playDestory(unit, null, "3", "100", "").Start();
        Assert.Equal((10, 0), (unit.Hp, foe.Hp));
        new playDestory(unit, null, "1", "100", "").Start();
        Assert.Equal(0, unit.Hp);
        Kill(cam, unit, foe);
    }

    [Fact]
    public void PointerBehavioursShowTipsPlaceholdersAndAttributes()
    {
        Probe("MainView.SkillItem", "MainView.DisableSkillBtn", "BattleView.CSCallshowAttribute", "BattleView.HideAttribute", "MainView.ShowScenesContent", "MainView.HideScenesContent");
        var canvas = Add<Canvas>("Canvas");
        // The tip image sits inactive at MainView/ShuNiuSkill/Tip/TipBg under the canvas, until a
        // long press shows it.
        var tip = Go("TipBg", Go("Tip", Go("ShuNiuSkill", Go("MainView", canvas.transform).transform).transform).transform, false, typeof(Image));
        var point = Go("Btn", Go("SkillPoint1", canvas.transform).transform, true, typeof(Image), typeof(Button), typeof(PointOnclick)).GetComponent<PointOnclick>();
        point.transform.localPosition = new Vector3(400, -200);
        string item = "MainView.SkillItem Btn|", done = "MainView.DisableSkillBtn ";
        // A 0.2 s press logs one SkillItem call and, after release, DisableSkillBtn 0; the tip
        // stays hidden.
        point.OnPointerDown(null);
        Engine.Run(0.2f);
        point.OnPointerUp(null);
        Engine.Run(0.4f);
        Assert.Equal((false, item + done + 0), (tip.activeSelf, Log()));
        point.OnPointerDown(null);
        // Held 0.4 s, the press shows the tip and sets Btn to 1, logging SkillItem four times and
        // DisableSkillBtn 1. The tip sits 100/1.5 to the left of the button at (400, -200) and 100
        // below it.
        Engine.Run(0.4f);
        Assert.Equal((true, 1, new Vector3(400 - 100 / 1.5f, -300)), (tip.activeSelf, PointOnclick.Btn, tip.transform.localPosition));
        Assert.Equal(item + item + item + item + done + 1, Log());
        // Release hides the tip, resets Btn to 0 and logs DisableSkillBtn 0.
        point.OnPointerUp(null);
        Engine.Run(0.4f);
        Assert.Equal((false, 0, item + done + 0), (tip.activeSelf, PointOnclick.Btn, Log()));

        var login = Go("LoginView", canvas.transform);
        GameObject Placeholder(string name) => Go("Placeholder", Go("InputField", Go(name, login.transform).transform, true, typeof(InputField), typeof(InputOnClick)).transform, false);
        // Both placeholders start inactive; clicking the account field keeps its own hidden and
        // shows the password one.
        var (account, pwd) = (Placeholder("Accound"), Placeholder("Pwd"));
        HostInput.Click(account.transform.parent.gameObject);
        Assert.Equal((false, true), (account.activeSelf, pwd.activeSelf));

        Add<Camera>("UiCamera", canvas).tag = "MainCamera";
        var unit = Unit("Hero", 1, new Vector3(50, 60));
        var show = Add<ShowAttribute>("Attribute", canvas);
        // A mouse click over the unit's position, one frame down and one frame up, comes before
        // the attribute panel's pointer events.
        Input.mousePosition = new Vector3(50, 60);
        Input.SetMouseButton(0, true);
        Engine.Step(F);
        Input.SetMouseButton(0, false);
        Engine.Step(F);
        show.OnPointerDown(null);
        show.OnPointerDown(null);
        show.OnPointerUp(null);
        string on = "BattleView.CSCallshowAttribute TowerInfo|", off = "BattleView.HideAttribute";
        // Two presses and one release log show, hide, show, hide, and each show passes the unit's
        // TowerInfo.
        Assert.Equal(on + off + "|" + on + off, Log());

        var follow = Add<FollowNpc>("Name", canvas);
        follow.npc = unit.transform;
        unit.transform.position = new Vector3(960, 360);
        Engine.Step(F);
        // The unit at world (960, 360) puts the label at local (320, 180) on the next frame.
        Assert.Equal(new Vector3(320, 180), follow.transform.localPosition);

        // The stand-in has 2D physics only: the 3D trigger messages are sent by name, as the engine would.
        var person = Add<PersonCollision>("Person", canvas);
        foreach (var m in new[] { "OnTriggerEnter", "OnTriggerExit" })
            typeof(PersonCollision).GetMethod(m, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(person, new object[] { Add<Collider>("Door", canvas) });
        // Entering and then leaving the door shows and then hides the scene content for it.
        Assert.Equal("MainView.ShowScenesContent Door|MainView.HideScenesContent Door", Log());
        Kill(canvas, unit);
    }

    [Fact]
    public void IsSameOrSubclassOfTakesTheTypeItselfAndItsSubclasses()
    {
        // Monster derives from PlayerBase: the check is true for a subclass and for the same type,
        // and false the other way round.
        Assert.Equal((true, true, false), (typeof(Monster).IsSameOrSubclassOf(typeof(PlayerBase)), typeof(Monster).IsSameOrSubclassOf(typeof(Monster)), typeof(PlayerBase).IsSameOrSubclassOf(typeof(Monster))));
    }

    [Fact]
    public void GmPanelRunsEachCommand()
    {
        Probe("BattleView.testPower", "BattleControl.AddBuildings", "LevelControl.PauseCreateMonster", "LevelControl.StartCreateMonster",
            "BattleView.ReStartForEditor", "BattleView.GameFail", "BattleView.GameWin", "LevelControl.GameResult");
        var plane = Go("Plane");
        // Created inactive so the origin and the 9 by 5 grid are set before Awake.
        var map = Go("Map", null, false, typeof(MapManager)).GetComponent<MapManager>();
        (map.Origin, map.PerHorizontal, map.PerVertical) = (Go("Origin").transform, 9, 5);
        map.gameObject.SetActive(true);
        // A, B (off-centre) and C fall in cell 2,3 and D in cell 4,3; A, B and D use prefab 7 and
        // C uses prefab 8.
        var units = new[] { Unit("A", 7, new Vector3(2.5f, 3.5f)), Unit("B", 7, new Vector3(2.4f, 3.6f)), Unit("C", 8, new Vector3(2.5f, 3.5f)), Unit("D", 7, new Vector3(4.5f, 3.5f)) };
        units[2].skeletonAnimation = Add<Spine.Unity.SkeletonAnimation>("Spine", units[2]);
        var gm = Add<GM>("GM");
        // Text fields are numbered in drawing order (0 the first field of section 1 ... 14 the level id), as are the "确定" buttons.
        void Press(string label, int index = 0, params string[] fields)
        {
            // Fields come as index and text pairs, all typed before the button at the given index
            // is pressed.
            for (int i = 0; i + 1 < fields.Length; i += 2) HostInput.TypeGui(fields[i + 1], int.Parse(fields[i]));
            HostInput.PressGui(label, index);
            Engine.Step(F);
        }
        Press("GM控制台");
        // Cell 2,3 with prefab 7 kills A and B only; C has another prefab and D stands in another
        // cell.
        Press("确定", 0, "0", "2,3", "1", "7");
        Assert.Equal(new[] { 0, 0, 10, 10 }, units.Select(u => u.Hp));
        // The third button sets C's max and current hit points to the typed 25.
        Press("确定", 2, "5", "2,3", "6", "8", "7", "25");
        Assert.Equal((25, 25), (units[2].maxHp, units[2].Hp));
        // With field 6 set to 0, the same button sets sp to 40 instead and logs testPower 40.
        Press("确定", 2, "6", "0", "7", "40");
        Assert.Equal(40, BattleControl.Instance.sp);

        void Npc(string name, int id, int camp, string prefab)
        {
            World.Bundle(Path.Combine(World.Root, "streaming", "data", "res", "npc", name.ToLower() + ".prefab.unity3d"), ("x.prefab", prefab));
            // Writes the prefab bundle under res/npc and a Lua npcs entry that points at it, with
            // its camp and attribute table.
            World.Lua($"BattleControl.npcs[{id}] = {{towerNmae = '{name}', TowerPrefabPath = 'Res/Npc/{name}.prefab', Camp = {camp}, DicAttribute = {{[1] = 1, [6] = 1, [7] = 30}}}}");
        }
        Npc("Knight", 9, 1, ": BoxCollider2D");
        // Cell 2,3, prefab 8 and id 9 replace C with a Knight at its position, and C is
        // deactivated.
        Press("确定", 3, "8", "2,3", "9", "8", "10", "9");
        var knight = Wait<PlayerBase>("Knight");
        Assert.Equal((9, units[2].transform.position, false), (knight.towerInfo.prefabID, knight.transform.position, units[2].gameObject.activeSelf));
        Npc("Slime", 10, 2, ": BoxCollider2D\nAttackArea: BoxCollider2D");
        // The Slime spawned at cell 1,1 lands at y 4.5, with x somewhere between 0.25 and 0.75.
        Press("确定", 1, "3", "1,1", "4", "10");
        var slime = Wait<Monster>("Slime");
        Assert.Equal((10, 4.5f), (slime.towerInfo.prefabID, slime.transform.position.y));
        Assert.InRange(slime.transform.position.x, 0.25f, 0.75f);

        Press("确定", 4, "11", "3", "12", "2");
        Press("停止");
        Press("开启");
        Press("确定", 6, "14", "12");
        Press("失败");
        Press("胜利");
        // The calls since Probe, in the order they ran; the Knight step also logged GameResult for
        // C.
        Assert.Equal("BattleView.testPower 40|LevelControl.GameResult C|BattleControl.AddBuildings 3 2|LevelControl.PauseCreateMonster|"
            + "LevelControl.StartCreateMonster|BattleView.ReStartForEditor 12|BattleView.GameFail|BattleView.GameWin", Log());
        try
        {
            // Start gives time scale 1 and the fifth button sets the typed 2. Pressing pause twice
            // leaves 0, and start then brings back 2.
            Press("开始");
            float unpaused = Time.timeScale;
            Press("确定", 5, "13", "2");
            float set = Time.timeScale;
            Press("暂停");
            Press("暂停");
            float paused = Time.timeScale;
            Press("开始");
            Assert.Equal((1f, 2f, 0f, 2f), (unpaused, set, paused, Time.timeScale));
        }
        finally { Time.timeScale = 1; }
        Press("GM控制台");
        Kill(gm, plane.transform, map, map.Origin, knight, slime);
        Kill(units);
    }
}
