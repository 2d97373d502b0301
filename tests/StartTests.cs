using System.Collections.Generic;
using LuaFramework;
using UnityEngine;
using Xunit;

public class StartTests
{
    public StartTests() { World.Start(); }

    [Fact]
    public void StartAddsTheManagersUnderTheirNamesAndStartsLua()
    {
        var go = GameObject.Find("GameManager");
        Assert.Same(go.GetComponent<GameManager>(), AppFacade.gameManager);
        Assert.Same(go.GetComponent<LuaManager>(), AppFacade.luaManager);
        Assert.Same(go.GetComponent<ResourceManager>(), AppFacade.Instance.GetManager<ResourceManager>(ManagerName.Resource));
        Assert.Same(go.GetComponent<SoundManager>(), AppFacade.soundManager);
        Assert.Equal("function", World.Lua("return type(Main)")[0]);
    }

    [Fact]
    public void LuaHelperGivesTheSameManagersToLua()
    {
        var r = World.Lua("local H = LuaFramework.LuaHelper return H.GetResManager(), H.GetSoundManager(), H.GetGameManager()");
        Assert.Same(AppFacade.resourceManager, r[0]);
        Assert.Same(AppFacade.soundManager, r[1]);
        Assert.Same(AppFacade.gameManager, r[2]);
    }

    [Fact]
    public void DispatchedSocketMessageReachesNetworkOnSocket()
    {
        World.Lua("Network.OnSocket = function(cmd, buf) lastCmd, lastBuf = cmd, buf end");
        var buffer = new ByteBuffer();
        AppFacade.Instance.SendMessageCommand(NotiConst.DISPATCH_MESSAGE, new KeyValuePair<int, ByteBuffer>(101, buffer));
        var r = World.Lua("return lastCmd, lastBuf");
        Assert.Equal(101.0, System.Convert.ToDouble(r[0]));
        Assert.Same(buffer, r[1]);
    }

    [Fact]
    public void RemovedCommandNoLongerRuns()
    {
        AppFacade.Instance.RegisterCommand("Probe", typeof(SocketCommand));
        AppFacade.Instance.RemoveMultiCommand(new[] { "Probe" });
        World.Lua("lastCmd = nil");
        AppFacade.Instance.SendMessageCommand("Probe", new KeyValuePair<int, ByteBuffer>(7, new ByteBuffer()));
        Assert.Null(World.Lua("return lastCmd")[0]);
    }
}
