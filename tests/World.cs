using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using LuaFramework;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One started game a test run: the start runs once a process (AppFacade drops its StartUp command after use), so
// every test that needs the framework shares it. Folders are a fresh temp tree; lua/ holds the shipped scripts.
public static class World
{
    public static readonly string Root = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
    static bool started;

    public static string Repo
    {
        get
        {
            var d = new DirectoryInfo(Path.GetDirectoryName(typeof(World).Assembly.Location));
            while (!Directory.Exists(Path.Combine(d.FullName, "lua"))) d = d.Parent;
            return d.FullName;
        }
    }

    // Kept apart from the callers: mono runs LoadManager's static setup when it compiles a method touching it.
    public static void SetFolders()
    {
        if (Application.dataPath == Root) return;
        Application.dataPath = Root;
        Application.streamingAssetsPath = Path.Combine(Root, "streaming");
        Application.persistentDataPath = Path.Combine(Root, "persistent");
        Application.temporaryCachePath = Path.Combine(Root, "cache");
        foreach (var d in new[] { "lua", "streaming", "persistent", "cache" }) Directory.CreateDirectory(Path.Combine(Root, d));
        foreach (var f in Directory.GetFiles(Path.Combine(Repo, "lua"))) File.Copy(f, Path.Combine(Root, "lua", Path.GetFileName(f)));
        Directory.CreateDirectory(Path.Combine(Root, "streaming", "data"));
        File.Copy(Path.Combine(Repo, "data", "data", "data"), Path.Combine(Root, "streaming", "data", "data"));
    }

    public static void Start()
    {
        SetFolders();
        if (started) return;
        started = true;
        // No server here: the start reads the config from a closed port on this machine and goes on offline.
        ServerManager.CONFIG_WEB_URL = ServerManager.WEB_URL = "http://127.0.0.1:1/";
        new GameObject("GameManager").AddComponent<Main>();
        // The bundle manifest loads on a worker thread: step frames (in real time) until Lua's Main has run.
        for (int i = 0; i < 600 && !(Util.CallFunctionObj("load", "return Main ~= nil") is object[] && Lua("return Main ~= nil")[0] is true); i++)
        {
            Engine.Step(1f / 30);
            System.Threading.Thread.Sleep(30);
        }
    }

    // Runs a Lua chunk in the started game's state, through Lua's own load().
    public static object[] Lua(string chunk, params object[] args)
    {
        var f = (LuaInterface.LuaFunction)Util.CallFunctionObj("load", chunk)[0];
        return f.LazyCall(args);
    }

    // Writes a bundle as the stand-in engine reads it: a zip whose entries are the assets (text entries as UTF-8).
    public static string Bundle(string path, params (string entry, object content)[] assets)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        using (var zip = ZipFile.Open(path, ZipArchiveMode.Create))
            foreach (var (entry, content) in assets)
                using (var s = zip.CreateEntry(entry).Open())
                {
                    var bytes = content as byte[] ?? Encoding.UTF8.GetBytes((string)content);
                    s.Write(bytes, 0, bytes.Length);
                }
        return path;
    }
}
