/*
 * Checks start-up wiring. The managers are looked up on the GameManager object, through the facade
 * and through LuaHelper, and compared by reference. The command system is driven with a socket
 * dispatch and with a removed command. One test runs Host.exe under mono against a local server,
 * then reads its output to check the order of config fetch, patching and Lua start, and the
 * version written to the persistent folder.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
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
        // Each manager is a component on the single GameManager object, and the facade hands back
        // that same instance.
        Assert.Same(go.GetComponent<GameManager>(), AppFacade.gameManager);
        Assert.Same(go.GetComponent<LuaManager>(), AppFacade.luaManager);
        Assert.Same(go.GetComponent<ResourceManager>(), AppFacade.Instance.GetManager<ResourceManager>(ManagerName.Resource));
        Assert.Same(go.GetComponent<SoundManager>(), AppFacade.soundManager);
        // A defined global Main shows that Lua was started.
        Assert.Equal("function", World.Lua("return type(Main)")[0]);
    }

    [Fact]
    public void HostReadsTheServerConfigBringsTheDataToTheServerPatchThenStartsLua()
    {
        using (var s = new UpdateTests.Server())
        {
            var zip = UpdateTests.Zip(("notes.txt", "patched"));
            // The config reports resource version 102 and points resPath at this server, so the
            // version info and patch are fetched from res/.
            s.Files["ServerConfig.txt"] = Encoding.UTF8.GetBytes("{\"statusCode\":200,\"appVersion\":\"1.1.1\",\"resVersion\":\"102\",\"resPath\":\"" + s.Url + "res\"}");
            // An empty server list; the log is expected to show ServerManager: NoServer.
            s.Files["Common.xml"] = Encoding.UTF8.GetBytes("{\"statusCode\":200,\"versionConfig\":\"c\",\"result\":[]}");
            // The target version, then the patch file name with its byte length after '='.
            s.Files["res/versioninfo.txt"] = Encoding.UTF8.GetBytes("102|1.1.1.101to1.1.1.102.zip=" + zip.Length);
            s.Files["res/1.1.1.101to1.1.1.102.zip"] = zip;
            string root = Path.Combine(World.Root, "host"), persistent = Path.Combine(root, "persistent");
            Directory.CreateDirectory(Path.Combine(root, "lua"));
            // Main prints the first 7 characters of notes.txt, which read 'patched' only once the
            // zip has been applied.
            File.WriteAllText(Path.Combine(root, "lua", "Main.lua"), "function Main() print('lua read ' .. LuaFramework.LuaHelper.GetResManager():LoadText('notes.txt'):sub(1, 7)) end");
            // The host gets its root, the repository data folder and a persistent folder, with
            // --time 4, and reads both URLs from this server.
            var host = Process.Start(new ProcessStartInfo("mono", string.Join(" ", Path.Combine(Path.GetDirectoryName(typeof(World).Assembly.Location), "Host.exe"),
                "--root", root, "--data", Path.Combine(World.Repo, "data"), "--persistent", persistent, "--time", "4",
                "--config-url", s.Url + "ServerConfig.txt", "--servers-url", s.Url + "Common.xml")) { RedirectStandardOutput = true, UseShellExecute = false });
            // Stdout is read to the end before WaitForExit, so the child cannot stall on a full
            // pipe.
            string log = host.StandardOutput.ReadToEnd();
            host.WaitForExit();
            // Asserts that the line is present, then returns its position for the ordering checks.
            int At(string line) { Assert.Contains(line, log); return log.IndexOf(line); }
            Assert.True(At("ServerManager: GetConfigSuccess") < At("VersionManager: Finish"));
            // Lua must run after the server check and after the version step, so that it reads the
            // patched file.
            Assert.True(At("ServerManager: NoServer") < At("lua read patched") && At("VersionManager: Finish") < At("lua read patched"), log);
            // The persistent version now matches the patch target, 102.
            Assert.Equal("102", File.ReadAllText(Path.Combine(persistent, "data", "version.txt")));
        }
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
        // The key 101 and the buffer travel as a KeyValuePair; the Lua handler receives them as
        // cmd and buf.
        AppFacade.Instance.SendMessageCommand(NotiConst.DISPATCH_MESSAGE, new KeyValuePair<int, ByteBuffer>(101, buffer));
        var r = World.Lua("return lastCmd, lastBuf");
        // Lua numbers come back as double.
        Assert.Equal(101.0, System.Convert.ToDouble(r[0]));
        Assert.Same(buffer, r[1]);
    }

    [Fact]
    public void RemovedCommandNoLongerRuns()
    {
        AppFacade.Instance.RegisterCommand("Probe", typeof(SocketCommand));
        AppFacade.Instance.RemoveMultiCommand(new[] { "Probe" });
        // lastCmd is cleared, so any run of the removed command through Network.OnSocket would
        // leave a value here.
        World.Lua("lastCmd = nil");
        AppFacade.Instance.SendMessageCommand("Probe", new KeyValuePair<int, ByteBuffer>(7, new ByteBuffer()));
        Assert.Null(World.Lua("return lastCmd")[0]);
    }
}
