/*
 * Exercises the resource loading stack in the simulated engine. Sources are asset bundles built by
 * World.Bundle under streaming assets, raw files in the package and data folders, and loads over
 * HTTP. Tests request assets through ResourceManager from C# or Lua and advance frames with Until
 * or Engine.Run. They then inspect the AssetManager and BundleManager caches and reference counts
 * to see when assets and bundles are released. Other tests cover queue priority, shared and
 * reentrant load tasks, retry counts, sprites built from image bytes, delayed callbacks, scene
 * changes and the resource view's GUI buttons.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using LuaFramework;
using Spine.Unity;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class ResourceTests
{
    public ResourceTests() { World.Start(); }

    static ResourceManager Rm => AppFacade.resourceManager;
    /// <summary>
    /// Package files sit under streamingAssetsPath/data and writable ones under
    /// persistentDataPath/data. Tests place the same relative path in both to check which source
    /// wins.
    /// </summary>
    static string Pkg(string p) => Path.Combine(Application.streamingAssetsPath, "data", p);
    static string Data(string p) => Path.Combine(Application.persistentDataPath, "data", p);

    /// <summary>
    /// Creates the folder, writes bytes or text depending on the content's type, and returns path
    /// so that one call can feed another.
    /// </summary>
    static string Write(string path, object content)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        if (content is byte[] b) File.WriteAllBytes(path, b); else File.WriteAllText(path, (string)content);
        return path;
    }

    /// <summary>
    /// Builds 33 bytes from a fixed 16-byte lead, with width and height as big-endian 16-bit values
    /// at offsets 18-19 and 22-23. All other bytes stay zero, so sizes are limited to 65535.
    /// </summary>
    static byte[] Png(int w, int h)
    {
        var b = new byte[33];
        new byte[] { 0x89, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82 }.CopyTo(b, 0);
        b[18] = (byte)(w >> 8); b[19] = (byte)w; b[22] = (byte)(h >> 8); b[23] = (byte)h;
        return b;
    }

    // Steps frames (with a little real time for worker threads) until done holds.
    static void Until(Func<bool> done)
    {
        var clock = System.Diagnostics.Stopwatch.StartNew();
        while (!done() && clock.ElapsedMilliseconds < 10000) { Engine.Step(1f / 30); Thread.Sleep(2); }
        Assert.True(done());
    }

    [Fact]
    public void LuaLoadsPrefabsAndSpritesFromBundlesWithDependencies()
    {
        // The manifest bundle declares that j8ui depends on j8common, so loading from j8ui must
        // also load and cache j8common.
        World.Bundle(Pkg("j8/m.unity3d"), ("AssetBundleManifest", "j8/j8ui.unity3d: j8/j8common.unity3d\nj8/j8common.unity3d:"));
        World.Bundle(Pkg("j8/j8ui.unity3d"), ("panel.prefab", "Ok: Button"), ("icon.png", Png(4, 2)));
        World.Bundle(Pkg("j8/j8common.unity3d"), ("font.txt", "f"));
        // Initialize points the static manifest at this test's bundle, so the previous manifest is
        // put back in finally.
        var old = BundleManager.manifest;
        try
        {
            World.Lua(@"local rm = LuaFramework.LuaHelper.GetResManager()
                rm:Initialize('j8/m')
                rm:LoadPrefab('j8ui', 'panel', function(go) j8go = go end)
                rm:LoadSprite('j8ui', 'icon', function(s) j8icon = s end)");
            // Both Lua callbacks must have run before the synchronous LoadAsset, which then
            // returns the same GameObject that the async prefab load delivered. TBLoadPrefab calls
            // back before returning, since got is read straight after.
            Until(() => World.Lua("return j8go and j8icon")[0] != null);
            var r = World.Lua("local rm = LuaFramework.LuaHelper.GetResManager() return j8go, j8icon, rm:LoadAsset('j8ui', 'panel')");
            Assert.NotNull(((GameObject)r[0]).transform.Find("Ok").GetComponent<Button>());
            Assert.Equal(4, ((Sprite)r[1]).texture.width);
            Assert.Same(r[0], r[2]);
            Assert.NotNull(BundleManager.FindCache("j8/j8common.unity3d"));
            Object[] got = null;
            Rm.TBLoadPrefab("j8ui", new[] { "panel" }, a => got = a);
            Assert.Same(r[0], got[0]);
        }
        finally { BundleManager.manifest = old; }
    }

    [Fact]
    public void SharedPendingAssetIsReleasedOnceEveryHolderUnloads()
    {
        World.Bundle(Pkg("j8r/a.unity3d"), ("a.txt", "A"));
        int calls = 0;
        // Two async loads of one path share one task, while each keeps its own handle and
        // callback.
        var t1 = Rm.LoadAssetAsync<TextAsset>("j8r/a", null, a => calls++);
        var t2 = Rm.LoadAssetAsync<TextAsset>("j8r/a", null, a => calls++);
        Assert.Same(t1.task, t2.task);
        Until(() => calls == 2);
        // Both handles are released, then a sync load and its UnloadAsset. UpdateCache(false)
        // still leaves the asset cached, while UpdateCache(true) on both managers removes the
        // asset and its bundle.
        t1.Unload();
        t2.Unload();
        var sync = Rm.LoadAsset<TextAsset>("j8r/a");
        Assert.Equal("A", sync.text);
        Assert.True(Rm.UnloadAsset("j8r/a"));
        AssetManager.UpdateCache(false);
        Assert.NotNull(AssetManager.FindCache("j8r/a.unity3d", null));
        AssetManager.UpdateCache(true);
        BundleManager.UpdateCache(true);
        Assert.Null(AssetManager.FindCache("j8r/a.unity3d", null));
        Assert.Null(BundleManager.FindCache("j8r/a.unity3d"));
    }

    [Fact]
    public void SyncLoadOfAPendingAssetServesItsCallbackAndFreesItsBundlesOnceEveryHolderUnloads()
    {
        World.Bundle(Pkg("j8d/m.unity3d"), ("AssetBundleManifest", "j8d/a.unity3d: j8d/dep.unity3d\nj8d/dep.unity3d:"));
        World.Bundle(Pkg("j8d/a.unity3d"), ("a.txt", "A"));
        World.Bundle(Pkg("j8d/dep.unity3d"), ("d.txt", "D"));
        var old = BundleManager.manifest;
        try
        {
            Rm.Initialize("j8d/m");
            TextAsset got = null;
            var pending = Rm.LoadAssetAsync<TextAsset>("j8d/a", null, a => got = a);
            // Arguments are evaluated left to right, so got is read only after the synchronous
            // load returns. By then the pending callback has already received the same asset.
            Assert.Same(Rm.LoadAsset<TextAsset>("j8d/a"), got);
            // Releasing both holders and flushing the caches frees the asset's bundle and the
            // dependency bundle it pulled in.
            pending.Unload();
            Rm.UnloadAsset("j8d/a");
            AssetManager.UpdateCache(true);
            BundleManager.UpdateCache(true);
            Assert.Null(BundleManager.FindCache("j8d/a.unity3d"));
            Assert.Null(BundleManager.FindCache("j8d/dep.unity3d"));
        }
        finally { BundleManager.manifest = old; }
    }

    [Fact]
    public void ShortCacheKeepsAnAssetForAMinuteAfterItsLastUse()
    {
        World.Bundle(Pkg("j8s/a.unity3d"), ("a.txt", "A"));
        // Load happens at t, unload at t+30, the asset is still cached at t+80 and gone by t+95.
        // That makes 50 s and 65 s after the unload, so the minute counts from the unload; counted
        // from the load, it would already have expired at t+80.
        Engine.Run(61, 0.5f);
        Rm.LoadAsset<TextAsset>("j8s/a");
        Engine.Run(30, 0.5f);
        Rm.UnloadAsset("j8s/a");
        Engine.Run(50, 0.5f);
        Assert.NotNull(AssetManager.FindCache("j8s/a.unity3d", null));
        Engine.Run(15, 0.5f);
        Assert.Null(AssetManager.FindCache("j8s/a.unity3d", null));
    }

    [Fact]
    public void RawLoadsPreferTheDataFolderAndReadEachSource()
    {
        // a.txt exists in both folders and b.txt only in the package. The package copies start
        // with a BOM, which LoadText strips.
        Write(Pkg("j9/a.txt"), "\uFEFFpackage");
        Write(Data("j9/a.txt"), "data");
        var b = Write(Pkg("j9/b.txt"), "\uFEFFpkg");
        Assert.Equal("data", Rm.LoadText("j9/a.txt"));
        Assert.Equal("package", Rm.LoadText("j9/a.txt", LoadSource.Package));
        Assert.Equal("pkg", Rm.LoadText("j9/b.txt"));
        Assert.True(Rm.FileExists("j9/b.txt"));
        Assert.False(Rm.FileExists("j9/b.txt", LoadSource.Data));
        Assert.False(Rm.FileExists("j9/a.txt", LoadSource.Server));
        // Sizes are the raw bytes of the chosen file: the data copy of a.txt is 4 bytes, while
        // b.txt is 3 BOM bytes plus pkg, 6 in all. LoadFromCacheDirect and an absolute path with
        // LoadSource.None also give 6.
        Assert.Equal(4, Rm.GetFileSize("j9/a.txt"));
        Assert.Equal(6, Rm.GetFileSize("j9/b.txt"));
        Assert.Null(Rm.LoadData("j9/a.txt", LoadSource.Server));
        Assert.Equal(6, Rm.LoadFromCacheDirect("j9/b.txt").Length);
        Assert.Equal(6, Rm.LoadData(b, LoadSource.None).Length);
        string got = null;
        // The async load makes the same data-first choice.
        Rm.LoadDataAsync<string>("j9/a.txt", s => got = s);
        Until(() => got != null);
        Assert.Equal("data", got);
    }

    [Fact]
    public void QueuedLoadsStartByPriorityAndASharedPathCallsEachCallbackOnce()
    {
        foreach (var n in new[] { "low", "normal", "now" }) Write(Pkg("j9p/" + n), n);
        var order = new List<string>();
        int max = LoadManager.maxLoadingTaskes;
        // With a single loading slot, queued loads start by priority rather than by request order:
        // Realtime, then Normal, then Low.
        LoadManager.maxLoadingTaskes = 1;
        try
        {
            Rm.LoadDataAsync<string>("j9p/low", s => order.Add(s), 0, LoadSource.Auto, LoadPriority.Low);
            // The second request for j9p/low joins the first load, and both callbacks run in the
            // order they were added.
            Rm.LoadDataAsync<string>("j9p/low", s => order.Add(s + "2"), 0, LoadSource.Auto, LoadPriority.Low);
            Rm.LoadDataAsync<string>("j9p/normal", s => order.Add(s), 0, LoadSource.Auto, LoadPriority.Normal);
            Rm.LoadDataAsync<string>("j9p/now", s => order.Add(s), 0, LoadSource.Auto, LoadPriority.Realtime);
            Until(() => order.Count >= 4);
            // The extra 0.2 s lets any repeated callback show up, which the exact four-item
            // assertion would then catch.
            Engine.Run(0.2f);
        }
        finally { LoadManager.maxLoadingTaskes = max; }
        Assert.Equal(new[] { "now", "normal", "low", "low2" }, order);
    }

    [Fact]
    public void SyncReadOfAPathStillLoadingAsTextLeavesThatLoadItsText()
    {
        Write(Pkg("j9t/a.txt"), "text");
        string got = null;
        Rm.LoadDataAsync<string>("j9t/a.txt", s => got = s);
        // A synchronous LoadText issued while the async text load is in flight returns the text,
        // and that load's callback still gets its string.
        Assert.Equal("text", Rm.LoadText("j9t/a.txt"));
        Until(() => got != null);
        Assert.Equal("text", got);
    }

    [Fact]
    public void FinishCallbacksMayUnloadTheirTaskOrLoadItsPathAgain()
    {
        Write(Pkg("j9c/a.txt"), "a");
        var calls = new List<string>();
        // All four requests share one load of j9c/a.txt. The first unloads its own task through
        // LoadTaskR.current, the second starts a new load of the same path, and the Lua one
        // unloads its task inside its callback; the last callback still runs. The new load
        // finishes after the shared one, so its callback comes last.
        Rm.LoadDataAsync<string>("j9c/a.txt", s => { calls.Add("unload"); LoadTaskR.current.Unload(); });
        Rm.LoadDataAsync<string>("j9c/a.txt", s => { calls.Add("again"); Rm.LoadDataAsync<string>("j9c/a.txt", t => calls.Add("reloaded " + t)); });
        // Rm is passed in as the chunk's vararg, and the global j9c records that the Lua callback
        // ran.
        World.Lua("local rm = ... local t t = rm:LoadDataAsync('j9c/a.txt', rm:GetType(), function() j9c = true t:Unload() end)", Rm);
        Rm.LoadDataAsync<string>("j9c/a.txt", s => calls.Add("last " + s));
        Until(() => calls.Count == 4);
        Assert.Equal(new[] { "unload", "again", "last a", "reloaded a" }, calls);
        Assert.Equal(true, World.Lua("return j9c")[0]);
    }

    [Fact]
    public void ServerLoadsRetryFailedRequestsUpToTheRetryCount()
    {
        var hits = new Dictionary<string, int>();
        var free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        var port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        var http = new HttpListener();
        http.Prefixes.Add("http://127.0.0.1:" + port + "/");
        http.Start();
        // Counts hits per path and answers 500 while the count is at most the number after the
        // first four characters, so failN fails its first N requests. After that it returns a
        // single byte, 7.
        new Thread(() =>
        {
            while (http.IsListening)
            {
                HttpListenerContext c;
                try { c = http.GetContext(); } catch (Exception) { return; }
                var p = c.Request.Url.AbsolutePath.Trim('/');
                int n;
                lock (hits) hits[p] = n = hits.TryGetValue(p, out var h) ? h + 1 : 1;
                c.Response.StatusCode = n <= int.Parse(p.Substring(4)) ? 500 : 200;
                c.Response.OutputStream.Write(new byte[] { 7 }, 0, 1);
                c.Response.Close();
            }
        }) { IsBackground = true }.Start();
        float timeOut = WWWTask.TIME_OUT;
        WWWTask.TIME_OUT = 600;
        try
        {
            LoadManager.serverUrl = "http://127.0.0.1:" + port;
            // four starts as a marker string so that a null result can be told apart from no
            // callback yet.
            object two = null, four = "unset";
            Rm.LoadDataAsync("fail2", typeof(byte[]), (Action<object>)(o => two = o), 0, LoadSource.Server);
            Rm.LoadDataAsync("fail4", typeof(byte[]), (Action<object>)(o => four = o), 0, LoadSource.Server);
            Until(() => two != null && four as string != "unset");
            Assert.Equal(new byte[] { 7 }, two);
            Assert.Null(four);
            // fail2 succeeds on its third request, after two retries. fail4 gives up and returns
            // null after maxRetryCount + 1 requests, which also shows that the retry count is at
            // least 2 and below 4.
            Assert.Equal(3, hits["fail2"]);
            Assert.Equal(LoadManager.maxRetryCount + 1, hits["fail4"]);
        }
        finally { http.Close(); WWWTask.TIME_OUT = timeOut; }
    }

    [Fact]
    public void BytesBecomeSpritesAndSkeletonDataLandsOnTheUiObject()
    {
        var png = Write(Data("j10/face.png"), Png(6, 3));
        // LoadTexture builds a sprite whose rect matches the image height, and returns the same
        // sprite when the path is loaded again.
        var s = Rm.LoadTexture("j10/face.png");
        Assert.Equal(6, s.texture.width);
        Assert.Equal(3, s.rect.height);
        Assert.Same(s, Rm.LoadTexture("j10/face.png"));
        var go = new GameObject("j10", typeof(Image), typeof(SkeletonGraphic));
        var remote = new GameObject("j10b", typeof(Image)).GetComponent<Image>();
        try
        {
            // With true the sprite is set before the call returns; with false it arrives on a
            // later frame.
            Rm.LoadPhotoTexture(png, go.GetComponent<Image>(), true);
            Assert.Equal(6, go.GetComponent<Image>().sprite.texture.width);
            Rm.LoadPhotoTexture(Write(Data("j10/far.png"), Png(5, 5)), remote, false);
            Until(() => remote.sprite != null);
            Assert.Equal(5, remote.sprite.rect.width);
            World.Bundle(Pkg("j10/hero.unity3d"), ("hero.txt", "IdleAction 1\nRun 0.5"));
            // Without an animation name the component ends up on IdleAction; passing Run sets that
            // animation instead.
            Rm.LoadSkeletonDataAsset("j10/hero", go);
            Assert.Equal("IdleAction", go.GetComponent<SkeletonGraphic>().AnimationName);
            Rm.LoadSkeletonDataAsset("j10/hero", go, "Run", false);
            Assert.Equal("Run", go.GetComponent<SkeletonGraphic>().AnimationName);
        }
        finally { Object.Destroy(go); Object.Destroy(remote.gameObject); }
    }

    [Fact]
    public void LoaderHoldsOneAssetAutoUnloadReleasesAndCallbacksWait()
    {
        World.Bundle(Pkg("j11/a.unity3d"), ("a.txt", "A"), ("b.txt", "B"));
        var loader = new AssetLoader();
        TextAsset got = null;
        // After one load the cache entry counts two references. Loading b through the same loader
        // drops a to one, and Unload then leaves b's entry at one.
        loader.Load<TextAsset>("j11/a", "a", t => got = t);
        Until(() => got != null);
        var first = AssetManager.FindCache("j11/a.unity3d", "a");
        Assert.Equal(2, first.refCount);
        loader.Load<TextAsset>("j11/a", "b", t => got = t);
        Until(() => got.text == "B");
        Assert.Equal(1, first.refCount);
        loader.Unload();
        Assert.Equal(1, AssetManager.FindCache("j11/a.unity3d", "b").refCount);

        // The sync load raises a to two references. The AutoUnloadTask naming it releases one when
        // its GameObject is destroyed, which takes effect only after a step because Destroy is
        // deferred to the end of the frame.
        Rm.LoadAsset<TextAsset>("j11/a", "a");
        var go = new GameObject("j11");
        var auto = go.AddComponent<AutoUnloadTask>();
        auto.assetPath = "j11/a";
        auto.assetName = "a";
        Assert.Equal(2, first.refCount);
        Object.Destroy(go);
        Engine.Step(0.01f);
        Assert.Equal(1, first.refCount);

        float at = -1, start = Time.time;
        // The 0.5 argument delays the callback: nothing has fired at 0.3 s, and it fires between
        // 0.5 and 0.6 s after the request.
        Rm.LoadAssetAsync("j11/a", "b", typeof(TextAsset), (Action<Object>)(o => at = Time.time), 0.5f);
        Engine.Run(0.3f);
        Assert.Equal(-1, at);
        Until(() => at >= 0);
        Assert.InRange(at - start, 0.5f, 0.6f);
    }

    [Fact]
    public void ChangeLevelQueuesScenesLoadsTheBundleAndCallsBack()
    {
        World.Bundle(Pkg("j12/level.unity3d"), ("level.txt", "x"));
        SceneManager.Register("j12", () => new GameObject("J12Level"));
        SceneManager.Register("main", () => new GameObject("J12Main"));
        var done = new List<string>();
        // AppChangeLevel turns loadingEnable on, and the two scenes run in request order: j12's
        // callback sees J12Level, and main's sees it gone.
        GameManager.loadingEnable = false;
        AppSceneManager.Instance.AppChangeLevel("j12", () => done.Add("j12:" + (GameObject.Find("J12Level") != null)), "j12/level.unity3d");
        AppSceneManager.Instance.AppChangeLevel("main", () => done.Add("main:" + (GameObject.Find("J12Level") != null)));
        Assert.True(GameManager.loadingEnable);
        Until(() => done.Count == 2);
        Assert.Equal(new[] { "j12:True", "main:False" }, done);
        // The bundle passed with j12 stays cached and GameManager survives both changes. The
        // leftover object and the flag are then reset for other tests.
        Assert.NotNull(BundleManager.FindCache("j12/level.unity3d"));
        Assert.NotNull(GameObject.Find("GameManager"));
        Object.Destroy(GameObject.Find("J12Main"));
        GameManager.loadingEnable = false;
    }

    [Fact]
    public void ResourceViewClearButtonDropsUnusedCachedAssets()
    {
        World.Bundle(Pkg("j13/a.unity3d"), ("a.txt", "A"));
        // The view is opened from Lua. After the unload the asset stays cached; the first GUI
        // button does not drop it and the second does, each taking effect after a step.
        World.Lua("LuaFramework.LuaHelper.GetResManager():ShowResourceView(true)");
        try
        {
            Assert.True(Rm.IsShowResourceView());
            Rm.LoadAsset<TextAsset>("j13/a");
            Rm.UnloadAsset("j13/a");
            HostInput.PressGui("显示详细信息");
            Engine.Step(0.01f);
            Assert.NotNull(AssetManager.FindCache("j13/a.unity3d", null));
            HostInput.PressGui("清理资源缓存");
            Engine.Step(0.01f);
            Assert.Null(AssetManager.FindCache("j13/a.unity3d", null));
        }
        finally { Rm.ShowResourceView(false); }
    }
}
