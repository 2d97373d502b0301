// The start: does the engine's part and no more. Points the Application folders at the options, registers the
// scenes the code names, opens the boot scene (GameObject "GameManager" with Main), runs the frame loop for the
// given time and feeds the input script's timed lines to the stand-in engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

static class Program
{
    static int Main(string[] args)
    {
        var opt = new Dictionary<string, string>();
        for (int i = 0; i + 1 < args.Length; i += 2) opt[args[i].TrimStart('-')] = args[i + 1];
        string Get(string key, string fallback) => opt.TryGetValue(key, out var v) ? Path.GetFullPath(v) : fallback;
        string root = Get("root", FindRoot());
        Application.dataPath = root;
        Application.streamingAssetsPath = Get("data", Path.Combine(root, "data"));
        Application.persistentDataPath = Get("persistent", Path.Combine(Path.GetTempPath(), "game-persistent"));
        Application.temporaryCachePath = Path.Combine(Application.persistentDataPath, "cache");
        Directory.CreateDirectory(Application.temporaryCachePath);
        // The server addresses are settings: by default they point at this machine.
        ServerManager.CONFIG_WEB_URL = opt.TryGetValue("config-url", out var c) ? c : "http://127.0.0.1:9092/ServerConfig.txt";
        ServerManager.WEB_URL = opt.TryGetValue("servers-url", out var s) ? s : "http://127.0.0.1:9092/download/Common.xml";
        float seconds = opt.TryGetValue("time", out var t) ? float.Parse(t) : 5f;
        var input = opt.TryGetValue("input", out var f) ? ReadInput(f) : new List<(float, string[])>();

        Scenes.Register();
        new GameObject("GameManager").AddComponent<LuaFramework.Main>();
        const float dt = 1f / 30;
        var clock = System.Diagnostics.Stopwatch.StartNew();
        for (float now = 0; now < seconds; now += dt)
        {
            while (input.Count > 0 && input[0].Item1 <= now) { Feed(input[0].Item2); input.RemoveAt(0); }
            Engine.Step(dt);
            // Frames keep to the clock, as the engine's do, so loads on worker threads finish in game time.
            int ahead = (int)((now + dt) * 1000 - clock.ElapsedMilliseconds);
            if (ahead > 0) System.Threading.Thread.Sleep(ahead);
        }
        // As Unity's player quits: the objects get OnApplicationQuit and OnDestroy, then the process ends, whatever
        // game threads still run.
        Engine.Quit();
        Environment.Exit(0);
        return 0;
    }

    static string FindRoot()
    {
        for (var d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); d != null; d = d.Parent)
            if (Directory.Exists(Path.Combine(d.FullName, "lua"))) return d.FullName;
        return Directory.GetCurrentDirectory();
    }

    // One line a step: "<seconds> click <object path>", "<seconds> type <object path> <text>", "<seconds> gui <label>",
    // "<seconds> guitype <n> <text>" (the n-th IMGUI text field drawn, from 0), "<seconds> guipress <n> <label>" (the
    // n-th IMGUI button with that label, from 0), "<seconds> mousedown|mouseup <x> <y>" (at that world point).
    static List<(float, string[])> ReadInput(string file) =>
        File.ReadAllLines(file).Where(l => l.Trim().Length > 0 && !l.StartsWith("#"))
            .Select(l => l.Trim().Split(new[] { ' ' }, 4)).Select(p => (float.Parse(p[0]), p.Skip(1).ToArray())).ToList();

    static void Feed(string[] line)
    {
        Console.WriteLine("input: " + string.Join(" ", line));
        switch (line[0])
        {
            case "click": HostInput.Click(GameObject.Find(line[1])); break;
            case "type": HostInput.Type(GameObject.Find(line[1]), line.Length > 2 ? line[2] : ""); break;
            case "gui": HostInput.PressGui(string.Join(" ", line.Skip(1))); break;
            case "guitype": HostInput.TypeGui(line.Length > 2 ? line[2] : "", int.Parse(line[1])); break;
            case "guipress": HostInput.PressGui(line[2], int.Parse(line[1])); break;
            case "mousedown":
            case "mouseup":
                // The stand-in camera's screen and world points are the same.
                Input.mousePosition = new Vector3(float.Parse(line[1]), float.Parse(line[2]));
                Input.SetMouseButton(0, line[0] == "mousedown");
                break;
            default: Debug.LogWarning("unknown input line: " + line[0]); break;
        }
    }
}
