/*
 * Exercises the bridge between C# and the Lua state started by World.Start: calling Lua functions
 * by name through Util, Lua writing into and returning C# objects, Lua errors surfacing as
 * LuaException, the registered wrap types, enums and delegate types, and the LuaBehaviour,
 * ListBehaviour, LuaUtil and LuaHelper helpers that pass clicks, focus and data to Lua. Tests run
 * chunks with World.Lua and get its results back as an object array, with Lua numbers as double.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using LuaFramework;
using LuaInterface;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class LuaTests
{
    public LuaTests() { World.Start(); }

    /// <summary>
    /// Wraps body in a vararg function and returns it as a LuaFunction that the C# APIs can take.
    /// </summary>
    static LuaFunction Fn(string body) => (LuaFunction)World.Lua("return function(...) " + body + " end")[0];

    [Fact]
    public void CSharpCallsLuaByNameAndLuaFillsTowerInfoInPlace()
    {
        // Fill writes fields through the TowerInfo passed in, adds to its collections, and returns
        // a number and that same object.
        World.Lua(@"LuaJ4 = {}
            function LuaJ4.Fill(id, info)
                info.prefabID, info.Camp, info.towerNmae = id, 2, 'tower' .. id
                info.buildingType, info.gridType = BuildingType.Taunt, 1
                info.DicAttribute:Add(7, 150.5)
                info.walkFrame:Add(3)
                return info.Camp + 1, info
            end");
        var a = new TowerInfo();
        var r = Util.CallFunctionObj("LuaJ4.Fill", 42, a);
        // gridType 1, set from Lua, arrives as GridType.Building.
        Assert.Equal((42, 2, "tower42", BuildingType.Taunt, GridType.Building), (a.prefabID, a.Camp, a.towerNmae, a.buildingType, a.gridType));
        Assert.Equal(150.5f, a.GetDicAttribute(7));
        Assert.Equal(3, a.walkFrame.Single());
        // Camp + 1 = 3 comes back as the double 3.0, and the object comes back as the very
        // instance that was passed in.
        Assert.Equal(3.0, r[0]);
        Assert.Same(a, r[1]);
        var b = new TowerInfo();
        Util.CallFunction("LuaJ4.Fill", 5, b);
        Assert.Equal("tower5", b.towerNmae);
        var c = new TowerInfo();
        // CallMethod("LuaJ4", "Fill") calls the function Fill in the table LuaJ4.
        Assert.Same(c, Util.CallMethod("LuaJ4", "Fill", 6, c)[1]);
        Assert.Equal(6, c.prefabID);
    }

    [Fact]
    public void MissingFunctionGivesNullAndLuaErrorReachesTheCallerWithoutBreakingLaterCalls()
    {
        // Neither a missing table nor a missing function throws; both calls give null.
        Assert.Null(Util.CallFunctionObj("LuaJ4Missing.Nothing"));
        Assert.Null(Util.CallMethod("LuaJ4Missing", "Nothing"));
        World.Lua("function LuaJ4Fail(x) if x then error('bad unit ' .. x) end return 'ok' end");
        // A Lua error becomes a LuaException carrying Lua's message, and the next call to the same
        // function still returns 'ok'.
        var e = Assert.Throws<LuaException>(() => Util.CallFunction("LuaJ4Fail", 9));
        Assert.Contains("bad unit 9", e.Message);
        Assert.Equal("ok", Util.CallFunctionObj("LuaJ4Fail")[0]);
    }

    [Fact]
    public void EveryWrapIsRegisteredAndWorksFromLua()
    {
        var r = World.Lua(@"local t = {}
            for _, e in ipairs{BuffRule.ByCount, BuffType.DeBuff, BuildingType.Taunt, SkillCondition.HpLeast,
                SkillEffectType.Damage, SkillObjType.Enemy, SkillType.RangeSkill, SkillType.IntToEnum(3)} do
                t[#t + 1] = tostring(e)
            end
            local H = LuaFramework.LuaHelper
            local s = SoundInfoBase.New('bgm', 3)
            s.grounp = s.grounp + 1
            s.FinishCallBack = function() j5finished = (j5finished or 0) + 1 end
            local b = SkillBuffer.New()
            b.buffType, b.buffRule, b.id = BuffType.Buff, BuffRule.Instead, 12
            return table.concat(t, ','), s, b, H.GetResManager():IsShowResourceView(), H.GetSoundManager():CanPlayBackSound(),
                LuaFramework.LuaUtil.New(), Creator.CreateObjFactory ~= nil, b.buffType == BuffType.Buff");
        Assert.Equal("ByCount,DeBuff,Taunt,HpLeast,Damage,Enemy,RangeSkill,ConditionSkill", r[0]);
        var sound = (SoundInfoBase)r[1];
        Assert.Equal(("bgm", 4), (sound.soundName, sound.grounp));
        // FinishCallBack, set from Lua, is a C# delegate; calling it runs the Lua function once.
        sound.FinishCallBack();
        Assert.Equal(1.0, World.Lua("return j5finished")[0]);
        var buff = (SkillBuffer)r[2];
        Assert.Equal((BuffType.Buff, BuffRule.Instead, 12), (buff.buffType, buff.buffRule, buff.id));
        Assert.Equal(AppFacade.soundManager.CanPlayBackSound(), r[4]);
        Assert.IsType<LuaUtil>(r[5]);
        Assert.Equal(true, r[6]);
        Assert.Equal(true, r[7]);

        // Port 0 lets the system pick a free loopback port, which is passed to Lua as ....
        var server = new TcpListener(IPAddress.Loopback, 0);
        server.Start();
        try
        {
            // 2, 1 and 6 are the .NET values of AddressFamily.InterNetwork, SocketType.Stream and
            // ProtocolType.Tcp.
            var sock = World.Lua(@"local s = System.Net.Sockets.Socket.New(2, 1, 6)
                s:Connect('127.0.0.1', ...)
                return s, s:Send('ping'), s.Connected", ((IPEndPoint)server.LocalEndpoint).Port);
            using (var peer = server.AcceptSocket())
            {
                var buf = new byte[8];
                Assert.Equal("ping", Encoding.ASCII.GetString(buf, 0, peer.Receive(buf)));
            }
            // Send returns the 4 bytes of 'ping' as a Lua number.
            Assert.Equal(4.0, sock[1]);
            Assert.Equal(true, sock[2]);
            ((Socket)sock[0]).Close();
        }
        finally { server.Stop(); }
    }

    [Fact]
    public void DelegateFactoryTurnsLuaFunctionsIntoEveryRegisteredDelegateType()
    {
        var self = (LuaTable)World.Lua("return {}")[0];
        foreach (var t in DelegateFactory.dict.Keys.ToList())
        {
            var ps = t.GetMethod("Invoke").GetParameters();
            // Placeholder arguments: a zeroed instance for value types and null for the rest.
            var args = ps.Select(p => p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null).ToArray();
            foreach (var withSelf in new[] { false, true })
            {
                var f = Fn("j5n = select('#', ...)");
                // The Lua function counts its arguments; with a self table bound, self is passed
                // first, so the count is one more than the delegate's parameters.
                var d = withSelf ? DelegateFactory.CreateDelegate(t, f, self) : DelegateFactory.CreateDelegate(t, f);
                World.Lua("j5n = nil");
                d.DynamicInvoke(args);
                Assert.Equal((double)ps.Length + (withSelf ? 1 : 0), World.Lua("return j5n")[0]);
            }
            // A delegate made from a null function must still be callable with the same arguments
            // without throwing.
            DelegateFactory.CreateDelegate(t, null).DynamicInvoke(args);
        }
        var twice = (Func<int, int>)DelegateFactory.CreateDelegate(typeof(Func<int, int>), Fn("return ... * 2"));
        Assert.Equal(42, twice(21));
        var big = (Predicate<int>)DelegateFactory.CreateDelegate(typeof(Predicate<int>), Fn("return ... > 2"));
        Assert.True(big(3) && !big(1));
        var hit = Fn("j5hits = (j5hits or 0) + 1");
        Action chain = () => { };
        chain += (Action)DelegateFactory.CreateDelegate(typeof(Action), hit);
        // RemoveDelegate finds the delegate made from the same Lua function, so running the chain
        // afterwards leaves j5hits unset.
        chain = (Action)DelegateFactory.RemoveDelegate(chain, hit);
        chain();
        Assert.Null(World.Lua("return j5hits")[0]);
    }

    [Fact]
    public void LuaBehaviourSendsButtonClicksToLuaUntilRemovedAndReleasesItsPrefabOnDestroy()
    {
        var dir = Path.Combine(Application.streamingAssetsPath, "data");
        // A bundle holding LuaJ6View.prefab and a manifest listing it; Initialize loads that
        // manifest, and the global one is put back afterwards.
        World.Bundle(Path.Combine(dir, "j6/luaj6view.prefab.unity3d"), ("LuaJ6View.prefab", ""));
        World.Bundle(Path.Combine(dir, "j6m.unity3d"), ("AssetBundleManifest", "j6/luaj6view.prefab.unity3d\n"));
        var old = BundleManager.manifest;
        try { AppFacade.resourceManager.Initialize("j6m"); }
        finally { BundleManager.manifest = old; }
        Assert.NotNull(AppFacade.resourceManager.LoadAsset("luaj6view.prefab", "LuaJ6View"));
        // refs is the bundle task's reference count after loading; destroying the LuaBehaviour's
        // object must lower it by one.
        var task = AssetManager.FindTask("j6/luaj6view.prefab.unity3d", "LuaJ6View");
        int refs = task.refCount;

        var go = new GameObject("LuaJ6View", typeof(Button));
        var b = go.AddComponent<LuaBehaviour>();
        void Lua(string chunk) => World.Lua("local b, go = ... " + chunk, b, go);
        // The second AddClick for the same object is ignored: after a click, j6 holds the clicked
        // object and j6.again stays nil.
        Lua("j6 = {} b:AddClick(go, function(g) j6[#j6 + 1] = g end) b:AddClick(go, function() j6.again = true end)");
        HostInput.Click(go);
        Assert.Same(go, World.Lua("return j6[1]")[0]);
        Assert.Null(World.Lua("return j6.again")[0]);
        // RemoveClick, and then ClearClick, each stop clicks from reaching Lua, so j6 still holds
        // one entry.
        Lua("b:RemoveClick(go)");
        HostInput.Click(go);
        Lua("b:AddClick(go, function() j6.again = true end) b:ClearClick()");
        HostInput.Click(go);
        Assert.Equal(1.0, World.Lua("return #j6")[0]);
        Assert.Null(World.Lua("return j6.again")[0]);
        Lua("b:AddClick(go, function() j6.again = true end)");
        var button = go.GetComponent<Button>();
        UnityEngine.Object.Destroy(go);
        Engine.Step(0.01f);
        Assert.Equal(refs - 1, task.refCount);
        // After the object is destroyed, invoking the kept Button's onClick no longer reaches the
        // handler added last.
        button.onClick.Invoke();
        Assert.Null(World.Lua("return j6.again")[0]);
    }

    [Fact]
    public void ListBehaviourPassesFocusToItsOneLuaFunction()
    {
        var go = new GameObject("LuaJ6List");
        var l = go.AddComponent<ListBehaviour>();
        // The second AddCallBackFunc replaces the first, whose function never runs.
        World.Lua("local l = ... l:AddCallBackFunc(function(f) j6old = f end) l:AddCallBackFunc(function(f) j6focus = f end)", l);
        // Engine.Focus passes focus changes to the Lua function as a bool.
        Engine.Focus(false);
        Assert.Equal(false, World.Lua("return j6focus")[0]);
        Engine.Focus(true);
        Assert.Equal(true, World.Lua("return j6focus")[0]);
        Assert.Null(World.Lua("return j6old")[0]);
        var f = l.luafunc;
        // Destroying the object clears luafunc and frees the function, so a kept reference throws
        // when called.
        UnityEngine.Object.Destroy(go);
        Engine.Step(0.01f);
        Assert.Null(l.luafunc);
        Assert.Throws<LuaException>(() => f.Call(true));
    }

    [Fact]
    public void LuaUtilSetsObjectsAndLuaHelperHandsDataToLua()
    {
        var go = new GameObject("LuaJ7", typeof(RectTransform), typeof(Image));
        try
        {
            var png = Path.Combine(World.Root, "j7.png");
            var bytes = new byte[33];
            new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 0, 0, 0, 13, 0x49, 0x48, 0x44, 0x52, 0, 0, 0, 64, 0, 0, 0, 32 }.CopyTo(bytes, 0);
            // SetTexture reads this file, and the asserts expect a 64 by 32 texture from it.
            File.WriteAllBytes(png, bytes);
            var r = World.Lua(@"local go, png = ...
                local U, H = LuaFramework.LuaUtil, LuaFramework.LuaHelper
                U.SetPosition(go, 1, 2, 3) U.SetScale(go, 2, 2, 1) U.SetSize(go, 100.5, 40) U.SetTexture(go, png, 1)
                H.OnCallLuaFunc('ab\0c', function(d) j7bin = d end)
                H.OnJsonCallFunc('{""id"":1}', function(d) j7json = d end)
                return U.GetSize(go), j7bin, j7json", go, png);
            Assert.Equal(new Vector3(1, 2, 3), go.transform.localPosition);
            Assert.Equal(new Vector3(2, 2, 1), go.transform.localScale);
            // GetSize returns width and height joined by a comma and keeps the fraction.
            Assert.Equal("100.5,40", r[0]);
            var sprite = go.GetComponent<Image>().sprite;
            Assert.Equal((64, 32), (sprite.texture.width, sprite.texture.height));
            Assert.Equal("ab\0c", r[1]);
            Assert.Equal("{\"id\":1}", r[2]);
        }
        finally { UnityEngine.Object.Destroy(go); }
    }

    [Theory]
    [InlineData("SoundInfoBase.New()", "invalid arguments to ctor method: SoundInfoBase.New")]
    public void WrongArgumentsFromLuaRaiseLuaErrors(string call, string message)
    {
        var go = new GameObject("LuaJ7Bad", typeof(RectTransform));
        // pcall turns the wrong-argument error into false plus its message instead of throwing
        // into C#.
        var r = World.Lua("local go = ... local U = LuaFramework.LuaUtil return pcall(function() " + call + " end)", go);
        UnityEngine.Object.Destroy(go);
        Assert.Equal(false, r[0]);
        Assert.Contains(message, (string)r[1]);
    }
}
