/*
 * Exercises the framework's request queue, asset bundle loader, object caches, UI settings table
 * and helper utilities against local servers and temporary files. Site starts one HttpListener
 * whose requests go through Answer and Reply. Raw starts bare TCP listeners that close or keep
 * each connection. Both count arrivals per path in hits, so tests can check how many downloads or
 * retries reached the wire. Until advances the engine frame by frame until a condition holds or a
 * simulated time runs out, and every shutdown action registered in stops runs in Dispose.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Framework.Asset;
using Framework.CachePool;
using Framework.Helper;
using Framework.Request;
using Framework.Setting;
using Framework.UI;
using UnityEngine;
using Xunit;

public class ServiceTests : IDisposable
{
    /// <summary>
    /// Arrivals per request path (query included) or per raw-listener path, incremented from server
    /// threads; a key is absent until its first arrival, so reading a path that was never hit
    /// throws.
    /// </summary>
    readonly ConcurrentDictionary<string, int> hits = new ConcurrentDictionary<string, int>();
    /// <summary>
    /// Shutdown actions for the listeners this instance started, added from test code and each run
    /// once in Dispose.
    /// </summary>
    readonly ConcurrentBag<Action> stops = new ConcurrentBag<Action>();
    /// <summary>
    /// Starts at zero, so each drip response blocks before its second, third and fourth part until
    /// the test calls Release once per part.
    /// </summary>
    readonly SemaphoreSlim drip = new SemaphoreSlim(0);
    /// <summary>
    /// Base address of the lazily started HttpListener, null until the first Site call.
    /// </summary>
    string site;

    public ServiceTests()
    {
        World.Start();
        // The UI table as the package ships it; written before UISettings first parses it.
        string table = Path.Combine(Application.streamingAssetsPath, "data", "ui.tsv");
        // An existing file is left as it is. The first row names the columns and the second gives
        // their types. loginPanel appears twice with different values, which lets the settings
        // test show which row is kept.
        if (!File.Exists(table))
            File.WriteAllText(table, "uiName\tneedUpdate\tneedMask\tpreAction\tuiLayer\nstring\tbool\tbool\tstring\tint\n" +
                "loginPanel\t0\t1\tfade\t2\nmainPanel\ttrue\tfalse\t\t1\nloginPanel\t1\t0\tnone\t9\n");
    }

    public void Dispose()
    {
        // Stopping the listeners makes the blocked accept calls throw, which ends each background
        // loop inside Loop's catch.
        foreach (var stop in stops) stop();
    }

    /// <summary>
    /// Runs accept over and over on a background thread until it throws; as a background thread it
    /// never keeps the process alive.
    /// </summary>
    static void Loop(Action accept) => new Thread(() => { try { while (true) accept(); } catch (Exception) { } }) { IsBackground = true }.Start();

    // A web server on a free local port, warmed up: "missing..." answers 404, "echo..." sends the body back, "slow..." is late,
    // "drip..." sends 40 bytes in four parts, each part after the first when the test releases drip.
    string Site(string path)
    {
        if (site == null)
        {
            // Port 0 lets the system pick a free port; the probe is stopped right away so the
            // HttpListener can bind the same number.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            site = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            var server = new HttpListener();
            server.Prefixes.Add(site);
            server.Start();
            stops.Add(server.Close);
            // Each accepted context is handed to the thread pool, so a slow or dripping reply does
            // not hold up later requests.
            Loop(() => ThreadPool.QueueUserWorkItem(Answer, server.GetContext()));
            // The warm-up request is also counted, under "warm" in hits.
            new WebClient().DownloadString(site + "warm"); // the first request of a process takes about a second
        }
        return site + path;
    }

    // A raw server on a free local port that closes ("drop") or holds ("hold") every connection unanswered.
    string Raw(string path)
    {
        // Each call opens its own listener on a new port; path is only the hits key and the URL
        // tail, since the server never reads the request.
        var l = new TcpListener(IPAddress.Loopback, 0);
        var held = new ConcurrentBag<TcpClient>();
        l.Start();
        // On Dispose the listener stops and any connections kept by "hold" are closed.
        stops.Add(() => { l.Stop(); foreach (var c in held) c.Close(); });
        Loop(() =>
        {
            var c = l.AcceptTcpClient();
            hits.AddOrUpdate(path, 1, (k, n) => n + 1);
            // Any path but "hold" is closed straight after accept, so the client sees a dropped
            // connection.
            if (path == "hold") held.Add(c); else c.Close();
        });
        return "http://127.0.0.1:" + ((IPEndPoint)l.LocalEndpoint).Port + "/" + path;
    }

    void Answer(object state)
    {
        // Exceptions from a client that hung up or from the closed listener are swallowed so they
        // do not end a pool thread.
        try
        {
            Reply((HttpListenerContext)state);
        }
        catch (Exception) { }
    }

    void Reply(HttpListenerContext c)
    {
        // A request for "/hello?a" is counted under "hello?a", so URLs that differ only in their
        // query are counted apart.
        string path = c.Request.Url.PathAndQuery.TrimStart('/');
        hits.AddOrUpdate(path, 1, (k, n) => n + 1);
        byte[] body = Encoding.UTF8.GetBytes("hello");
        if (path.StartsWith("missing")) c.Response.StatusCode = 404;
        // Echo reads exactly Content-Length bytes of the request body and sends them back as the
        // reply.
        if (path.StartsWith("echo")) body = new BinaryReader(c.Request.InputStream).ReadBytes((int)c.Request.ContentLength64);
        if (path.StartsWith("slow")) Thread.Sleep(300);
        if (path.StartsWith("drip"))
        {
            // The full 40 bytes are declared up front, so the client knows the total while only
            // some 10-byte parts have arrived.
            c.Response.ContentLength64 = 40;
            for (int i = 0; i < 4; i++)
            {
                // The first part goes out at once; parts two to four each wait for one
                // drip.Release.
                if (i > 0) drip.Wait();
                c.Response.OutputStream.Write(new byte[10], 0, 10);
            }
            body = new byte[0];
        }
        // Sends "hello" unless echo replaced it or drip emptied it; a 404 still carries the
        // "hello" body.
        c.Response.OutputStream.Write(body, 0, body.Length);
        c.Response.Close();
    }

    // Frames at about real speed, so the requests' stall timers do not run ahead of the worker threads.
    static void Until(Func<bool> done, float seconds = 15)
    {
        // done is checked before each frame, so a condition already true takes no frames; the
        // default 15 seconds at 1/30 s per frame is at most 450 frames, about nine seconds of wall
        // time from the 20 ms sleeps.
        for (float t = 0; t < seconds && !done(); t += 1f / 30)
        {
            Engine.Step(1f / 30);
            Thread.Sleep(20);
        }
    }

    /// <summary>
    /// Three GETs share a URL and tag and must reach the server once, every caller with a success
    /// callback getting the text; the second has no callbacks at all. The two POSTs to echo carry
    /// different bodies and each gets its own body back.
    /// </summary>
    [Fact]
    public void HttpRequestsAnswerDuplicatesFromOneDownload()
    {
        string get = Site("hello?a");
        string a = null, b = null, c = null, d = null, w = null;
        RequestManager.instance.AddHttpGetRequest(get, "svc", r => a = r.text, null);
        RequestManager.instance.AddHttpGetRequest(get, "svc", null, null);
        RequestManager.instance.AddHttpGetRequest(get, "svc", r => b = r.text, () => b = "failed");
        RequestManager.instance.AddHttpPostRequest(Site("echo"), "svc", r => c = r.text, null, Encoding.UTF8.GetBytes("k=v"));
        RequestManager.instance.AddHttpPostRequest(Site("echo"), "svc", r => d = r.text, null, Encoding.UTF8.GetBytes("k=w"));
        RequestManager.instance.AddWWWRequest(Site("hello?w"), "svc", r => w = Encoding.UTF8.GetString(r.bytes), null);
        Until(() => a != null && b != null && c != null && d != null && w != null);
        Assert.Equal(("hello", "hello", "k=v", "k=w", "hello"), (a, b, c, d, w));
        Assert.Equal(1, hits["hello?a"]);
        RequestManager.instance.Dispose("svc");
    }

    /// <summary>
    /// Expected arrivals: HTTP GET and POST give up on a 404 after one try, while a WWW request and
    /// a dropped connection are tried four times, the first try plus three retries.
    /// </summary>
    [Theory]
    [InlineData("missing?get", 1)]
    [InlineData("missing?post", 1)]
    [InlineData("missing?www", 4)]
    [InlineData("drop", 4)]
    public void HttpRetriesOnlyNetworkErrorsWwwEveryErrorThreeTimes(string path, int tries)
    {
        string url = path == "drop" ? Raw(path) : Site(path);
        bool failed = false, done = false;
        if (path.EndsWith("post")) RequestManager.instance.AddHttpPostRequest(url, path, r => done = true, () => failed = true, new byte[1]);
        else if (path.EndsWith("www")) RequestManager.instance.AddWWWRequest(url, path, r => done = true, () => failed = true);
        else RequestManager.instance.AddHttpGetRequest(url, path, r => done = true, () => failed = true);
        Until(() => failed || done);
        Assert.True(failed && !done);
        Assert.Equal(tries, hits[path]);
    }

    /// <summary>
    /// Three duplicates of a 404 URL; the middle one has no failure callback, so a count of exactly
    /// 2 shows that each parked duplicate with a callback is told.
    /// </summary>
    [Fact]
    public void FailedRequestAnswersEveryParkedDuplicate()
    {
        string url = Site("missing?dup");
        int failed = 0;
        RequestManager.instance.AddHttpGetRequest(url, "dup", r => { }, () => failed++);
        RequestManager.instance.AddHttpGetRequest(url, "dup", r => { }, null);
        RequestManager.instance.AddHttpGetRequest(url, "dup", r => { }, () => failed++);
        Until(() => failed == 2);
        Assert.Equal(2, failed);
    }

    // Three pauses of three seconds with progress in between: none reaches the five-second stall limit.
    [Theory]
    [InlineData("drip?get")]
    [InlineData("drip?post")]
    [InlineData("drip?www")]
    public void StallTimeStartsOverWhenProgressMoves(string path)
    {
        string url = Site(path);
        bool done = false;
        if (path.EndsWith("post")) RequestManager.instance.AddHttpPostRequest(url, path, r => done = true, null, new byte[1]);
        else if (path.EndsWith("www")) RequestManager.instance.AddWWWRequest(url, path, r => done = true, null);
        else RequestManager.instance.AddHttpGetRequest(url, path, r => done = true, null);
        // Each round waits three seconds of engine time with no data, releases one part, gives the
        // worker 300 ms to read it and steps one frame so the request sees the progress; three
        // releases let the remaining 30 bytes through.
        for (int i = 0; i < 3; i++)
        {
            Engine.Run(3);
            drip.Release();
            Thread.Sleep(300);
            Engine.Step(1f / 30);
        }
        Until(() => done);
        Assert.True(done);
        // A single arrival shows no retry was started during the pauses.
        Assert.Equal(1, hits[path]);
    }

    [Fact]
    public void StalledRequestIsRetriedAfterFiveQuietSecondsThenFails()
    {
        bool failed = false;
        RequestManager.instance.AddHttpGetRequest(Raw("hold"), "hold", r => { }, () => failed = true);
        // The held connection never answers. Failure must appear only after 40 half-second frames,
        // 20 seconds, which fits four five-second stalls: the first try and three retries. The
        // check before each step shows it is not reported a frame early.
        for (int i = 0; i < 48; i++)
        {
            Assert.Equal(i >= 40, failed);
            Engine.Step(0.5f);
        }
    }

    [Fact]
    public void DisposeByTagDropsRunningAndParkedRequests()
    {
        string slow = Site("slow");
        int answers = 0;
        // One frame starts the first request; the second, with the same URL and tag, is parked
        // behind it before both are disposed by tag.
        RequestManager.instance.AddHttpGetRequest(slow, "cancel", r => answers++, () => answers += 10);
        Engine.Step(1f / 30);
        RequestManager.instance.AddHttpGetRequest(slow, "cancel", r => answers++, () => answers += 10);
        RequestManager.instance.Dispose("cancel");
        // The slow server answers after 300 ms, so 400 ms plus half a second of frames gives a
        // dropped request time to call back if it were still live.
        Thread.Sleep(400);
        Until(() => false, 0.5f);
        Assert.Equal(0, answers);
        // A new tag for the same URL must download afresh and answer exactly once.
        RequestManager.instance.AddHttpGetRequest(slow, "again", r => answers++, null);
        Until(() => answers > 0);
        Assert.Equal(1, answers);
    }

    [Theory]
    [InlineData(RequestType.SyncLoad)]
    [InlineData(RequestType.ThreadLoad)]
    public void FileLoadsGiveTheFileBytes(RequestType type)
    {
        string file = Path.Combine(World.Root, "load-" + type);
        File.WriteAllBytes(file, new byte[] { 1, 2, 3 });
        byte[] got = null;
        if (type == RequestType.SyncLoad) RequestManager.instance.AddSyncLoadRequest(file, "file", r => got = r.bytes, null);
        else RequestManager.instance.AddThreadLoadRequest(file, "file", r => got = r.bytes, null);
        Until(() => got != null);
        Assert.Equal(new byte[] { 1, 2, 3 }, got);
    }

    [Theory]
    [InlineData(RequestType.SyncLoad)]
    [InlineData(RequestType.ThreadLoad)]
    public void FileLoadOfAMissingFileFails(RequestType type)
    {
        bool failed = false;
        string file = Path.Combine(World.Root, "none-" + type);
        if (type == RequestType.SyncLoad) RequestManager.instance.AddSyncLoadRequest(file, "file", r => { }, () => failed = true);
        else RequestManager.instance.AddThreadLoadRequest(file, "file", r => { }, () => failed = true);
        // A SyncLoad failure must show within one 1/30 s frame, or before any frame if it fails
        // during the Add call; the threaded load gets the usual 15 seconds.
        Until(() => failed, type == RequestType.SyncLoad ? 1f / 30 : 15);
        Assert.True(failed);
    }

    [Fact]
    public void BundlesLoadedUnderTagsStayUntilEveryTagIsDisposed()
    {
        World.Bundle(AssetBundleLoader.instance.platformRoot + "svc.ab", ("icon.txt", "x"));
        AssetBundle a = null, b = null;
        AssetBundleLoader.instance.Load("svc-a", "svc.ab", x => a = x);
        AssetBundleLoader.instance.Load("svc-b", "svc.ab", x => b = x);
        Assert.NotNull(a);
        // Both tags receive the same loaded AssetBundle object.
        Assert.Same(a, b);
        AssetBundleLoader.instance.Dispose("svc-a");
        // Still usable while svc-b holds it.
        Assert.NotNull(a.LoadAsset("icon.txt", typeof(TextAsset)));
        AssetBundleLoader.instance.Dispose("svc-b");
        // Unity's bool conversion is false for a destroyed or unloaded object, so the bundle is
        // gone once its last tag is disposed.
        Assert.False(a);
        Assert.False(AssetBundleCache.Instance.Contains("svc.ab"));
    }

    [Fact]
    public void GameObjectCacheGivesIdleObjectsAndPoolsDestroyTheirs()
    {
        var busy = new GameObject("busy");
        var idle = new GameObject("idle");
        idle.SetActive(false);
        // The keys differ only in case ("Svc", "SVC", "svc", "sVc") and are treated as one name;
        // GetCanUse returns the inactive object, not the active one.
        GameObjectCache.Instance.Add("Svc", busy);
        GameObjectCache.Instance.Add("SVC", idle);
        Assert.Same(idle, GameObjectCache.Instance.GetCanUse("svc"));
        GameObjectCache.Instance.Remove("sVc");
        var pooled = new GameObject("pooled");
        CachePoolFactory.GetPool("svc").Add(pooled);
        Assert.Same(CachePoolFactory.GetPool("svc"), CachePoolFactory.GetPool("svc"));
        CachePoolFactory.Dispose();
        // Unity destroys objects at the end of a frame, so one Step is needed before all three
        // objects read as false.
        Engine.Step(1f / 30);
        Assert.False(busy || idle || pooled);
    }

    [Fact]
    public void UiSettingsReadTheTableByLayoutName()
    {
        var login = UISettings.instance.Get(LayoutName.loginPanel);
        // Values come from the first loginPanel row, with "0" and "1" read as false and true.
        Assert.Equal((false, true, "fade", 2), (login.needUpdate, login.needMask, login.preAction, login.uiLayer));
        // "true" in a bool column is read as true as well.
        Assert.True(UISettings.instance.Get(LayoutName.mainPanel).needUpdate);
        // A layout with no row gives null.
        Assert.Null(UISettings.instance.Get(LayoutName.gamePanel));
        // Two entries for three data rows: the second loginPanel row is not added.
        Assert.Equal(2, UISettings.instance.data.Count);
    }

    [Fact]
    public void InternalHelperCopiesFoldersWithAFilterMovesThemAndHashes()
    {
        string src = Path.Combine(World.Root, "svc-src"), des = Path.Combine(World.Root, "svc-des");
        Directory.CreateDirectory(Path.Combine(src, "sub"));
        File.WriteAllText(Path.Combine(src, "sub", "a.txt"), "abc");
        File.WriteAllText(Path.Combine(src, "b.meta"), "skip");
        // The destination comes first; the filter returns true for files to skip, so b.meta is
        // left out.
        InternalHelper.CopyFolder(des, src, f => f.EndsWith(".meta"));
        Assert.False(File.Exists(Path.Combine(des, "b.meta")));
        // ShearFolder moves des to des + "2", leaving no des behind.
        InternalHelper.ShearFolder(des + "2", des);
        Assert.False(Directory.Exists(des));
        byte[] copied = InternalHelper.LoadFile(Path.Combine(des + "2", "sub", "a.txt"));
        // The expected value is the uppercase hex digest of the three bytes "abc".
        Assert.Equal("A9993E364706816ABA3E25717850C26C9CD0D89D", InternalHelper.GenerateHash(copied));
        // Relative folders, the source with a trailing separator.
        string cwd = Directory.GetCurrentDirectory();
        // The current directory is process-wide, so it is restored in finally even if the copy
        // throws.
        Directory.SetCurrentDirectory(World.Root);
        try
        {
            // Copies the moved folder svc-des2, given with a trailing separator, to svc-rel, both
            // relative to World.Root.
            InternalHelper.CopyFolder("svc-rel", "svc-des2" + Path.DirectorySeparatorChar);
        }
        finally
        {
            Directory.SetCurrentDirectory(cwd);
        }
        Assert.Equal("abc", File.ReadAllText(Path.Combine(World.Root, "svc-rel", "sub", "a.txt")));
    }

    [Theory]
    [InlineData("y:m:d", "1970.1.2")]
    [InlineData("m:d h:m", "1/2 01:02")]
    [InlineData("m:s", "02:03")]
    public void TimeStampsShowInUtcPlusEight(string format, string shown)
    {
        // 61323 seconds is 17:02:03 on 1 January 1970 UTC; eight hours later is 01:02:03 on 2
        // January, giving 1970.1.2, 1/2 01:02 and 02:03 (minutes and seconds).
        Assert.Equal(shown, TimeStampHelper.TimeStampToDateString(17 * 3600 + 2 * 60 + 3, format));
        // Read before UtcNow, the helper's current Unix time may trail it by up to a second but
        // never lead.
        Assert.InRange(TimeStampHelper.GetTimeSpanLocalTime() - DateTimeOffset.UtcNow.ToUnixTimeSeconds(), -1, 0);
    }

    [Fact]
    public void BezierHelpersAgreeOnTheCurve()
    {
        Vector2 p0 = new Vector2(0, 0), p1 = new Vector2(2, 4), p2 = new Vector2(4, 0);
        // Four points at t = 1/4, 1/2, 3/4 and 1, without p0: at t = 1/4 the curve is 0.375·p1 +
        // 0.0625·p2 = (1, 1.5), and at t = 1/2 it is 0.5·p1 + 0.25·p2 = (2, 2).
        Vector3[] path = BezierUtils.GetBeizerList(p0, p1, p2, 4);
        Assert.Equal(new Vector3[] { new Vector3(1, 1.5f, 0), new Vector3(2, 2, 0), new Vector3(3, 1.5f, 0), new Vector3(4, 0, 0) }, path);
        // MathHelper.Bezier with the same control points at t = 0.5 must land on the second list
        // point.
        Assert.Equal(path[1], MathHelper.Bezier(new Vector3[] { p0, p1, p2 }, 0.5f));
    }
}
