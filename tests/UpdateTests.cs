/*
 * Tests the hot-update and app-update download flows, version comparison, and the LZMA and UPK
 * packers. Each update test starts its own local Server with in-memory files and points the
 * manager at the server's Url. It then starts the manager's coroutine on the shared game manager
 * and uses Drive to step frames and pump the manager's Update until the expected message arrives.
 * The managers keep their settings and results in statics shared by every test in the one started
 * World, so each test restores the retry settings, patch numbers and files it changed. The
 * compression tests round-trip data through files and streams in folders under World.Root.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Framework.Helper;
using LuaFramework;
using UnityEngine;
using Xunit;

public class UpdateTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test calls World.Start; its started flag
    /// makes the game start only once per process.
    /// </summary>
    public UpdateTests() { World.Start(); }

    // A local file server on 127.0.0.1 (free port) that answers "Range: bytes=N-" with the rest of the file.
    internal sealed class Server : IDisposable
    {
        readonly HttpListener http = new HttpListener();
        /// <summary>
        /// Keys are request paths without the leading slash; tests swap entries while the server
        /// runs, and each request sees whatever array is stored at that moment.
        /// </summary>
        public readonly Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>();
        /// <summary>
        /// Holds the Range header of every request in arrival order, null when the request had
        /// none, so tests can check where each download resumed.
        /// </summary>
        public readonly List<string> Ranges = new List<string>();
        public readonly string Url;

        public Server()
        {
            // Binding to port 0 makes the OS pick a free port, which is read and then released so
            // HttpListener can claim it.
            var t = new TcpListener(IPAddress.Loopback, 0);
            t.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)t.LocalEndpoint).Port + "/";
            t.Stop();
            http.Prefixes.Add(Url);
            http.Start();
            // Requests are served one at a time on a background thread, so the thread does not
            // keep the test process alive.
            new Thread(() =>
            {
                while (true)
                    try
                    {
                        HttpListenerContext c;
                        // Once Dispose closes the listener, GetContext throws, and the thread
                        // exits.
                        try { c = http.GetContext(); } catch { return; }
                        string range = c.Request.Headers["Range"];
                        lock (Ranges) Ranges.Add(range);
                        // A path not in Files gets a 404 with an empty body, which is how tests
                        // make a list or package missing.
                        if (!Files.TryGetValue(c.Request.Url.AbsolutePath.TrimStart('/'), out var d)) c.Response.StatusCode = 404;
                        else
                        {
                            // Substring(6) skips "bytes=" and the text before '-' is the start
                            // offset; for example, "bytes=1000-" sends bytes 1000 to the end with
                            // status 206, while no header sends the whole file with 200.
                            int from = range == null ? 0 : int.Parse(range.Substring(6).Split('-')[0]);
                            if (range != null) c.Response.StatusCode = 206;
                            c.Response.OutputStream.Write(d, from, d.Length - from);
                        }
                        c.Response.Close();
                    }
                    catch { }
            }) { IsBackground = true }.Start();
        }

        public void Dispose() => http.Close();
    }

    /// <summary>
    /// Builds a zip in memory; every entry is its text plus 300 'x' characters, which the unzip
    /// assertion expects. The archive must be disposed before ToArray so its directory is written,
    /// and leaveOpen keeps the stream readable afterwards.
    /// </summary>
    internal static byte[] Zip(params (string entry, string text)[] files)
    {
        var m = new MemoryStream();
        using (var z = new ZipArchive(m, ZipArchiveMode.Create, true))
            foreach (var (entry, text) in files)
                using (var w = new StreamWriter(z.CreateEntry(entry).Open())) w.Write(text + new string('x', 300));
        return m.ToArray();
    }

    // Runs frames (and the manager's message pump) until done, at most about 8 s of real time.
    static void Drive(Func<bool> done, Action pump)
    {
        // Each pass advances one 1/30 s frame, pumps messages and sleeps 10 ms, so 800 passes give
        // about 8 s. A timeout returns quietly, and the assertions that follow report the failure.
        for (int i = 0; i < 800 && !done(); i++) { Engine.Step(1f / 30); pump(); Thread.Sleep(10); }
    }

    /// <summary>
    /// Downloaded packages are written here under their file name, which tests use to plant partial
    /// files and to check cleanup.
    /// </summary>
    static string Persistent(string name) => Path.Combine(Application.persistentDataPath, name);

    [Theory]
    [InlineData(true, 0)]
    [InlineData(true, 60)]
    [InlineData(false, 0)]
    public void HotUpdateDownloadsThePackageUnzipsItAndWritesTheVersion(bool patchListed, int alreadyHave)
    {
        using (var s = new Server())
        {
            var zip = Zip(("ui/a.txt", "new"), ("b.txt", "bee"));
            string patch = "1.1.1.101to1.1.1.102.zip", full = "full1.1.1.102.zip", name = patchListed ? patch : full;
            s.Files["versioninfo.txt"] = Encoding.UTF8.GetBytes("102|" + (patchListed ? patch + "=" + zip.Length + "&" : "") + full + "=" + zip.Length);
            s.Files[name] = zip;
            // With no version.txt in dataPath, the local version comes from the streaming copy,
            // 101.
            File.WriteAllText(Path.Combine(Application.streamingAssetsPath, "data", "version.txt"), "101");
            Directory.CreateDirectory(LoadManager.dataPath);
            File.Delete(Path.Combine(LoadManager.dataPath, "version.txt"));
            // old.txt shows whether the data folder was cleared: a patch leaves it in place, and
            // the full package removes it.
            File.WriteAllText(Path.Combine(LoadManager.dataPath, "old.txt"), "old");
            // A partial file makes the download resume, so the server should see "bytes=60-"
            // instead of "bytes=0-".
            if (alreadyHave > 0) File.WriteAllBytes(Persistent(name), zip.Take(alreadyHave).ToArray());
            VersionManager.CheckLocalVersion();
            Assert.Equal(101, VersionInfo.localPatch);

            LoadManager.serverUrl = s.Url;
            var got = new List<VersionManager.Message>();
            VersionManager.onMessage = got.Add;
            AppFacade.gameManager.StartCoroutine(VersionManager.UpdateVersion());
            // Finish alone is not enough; waiting for running to drop ensures the version write
            // and cleanup are done before the assertions.
            Drive(() => got.Contains(VersionManager.Message.Finish) && !VersionManager.running, VersionManager.Update);
            VersionManager.onMessage = null;

            Assert.Contains(VersionManager.Message.Download, got);
            Assert.Equal("new" + new string('x', 300), File.ReadAllText(Path.Combine(LoadManager.dataPath, "ui", "a.txt")));
            Assert.Equal(102, VersionInfo.localPatch);
            // Zeroing the patch number and reading it again proves 102 was saved to disk, not just
            // held in memory.
            VersionInfo.localPatch = 0;
            VersionManager.CheckLocalVersion();
            Assert.Equal(102, VersionInfo.localPatch);
            Assert.False(File.Exists(Persistent(name)));
            Assert.Equal(patchListed, File.Exists(Path.Combine(LoadManager.dataPath, "old.txt")));
            Assert.Contains("bytes=" + alreadyHave + "-", s.Ranges);
            // Resets the statics and files so later tests start again from version 101.
            VersionInfo.localPatch = VersionInfo.onlinePatch = 101;
            foreach (var f in new[] { "ui/a.txt", "b.txt", "old.txt", "version.txt" }) File.Delete(Path.Combine(LoadManager.dataPath, f));
        }
    }

    // A package shorter than listed stalls each attempt with empty reads; the retry stalls and fails as well.
    [Theory]
    [InlineData(false, 0, VersionManager.Message.CheckVersionFailed)]
    [InlineData(true, 0, VersionManager.Message.DownloadFailed)]
    [InlineData(true, 100, VersionManager.Message.DownloadFailed)]
    public void HotUpdateReportsAMissingVersionListOrAMissingOrShortPackage(bool listServed, int served, VersionManager.Message expected)
    {
        using (var s = new Server())
        {
            // The list claims a 500-byte package. Case two serves no package, so it gets a 404,
            // and case three serves only 100 zero bytes.
            if (listServed) s.Files["versioninfo.txt"] = Encoding.UTF8.GetBytes("103|1.1.1.101to1.1.1.103.zip=500");
            if (served > 0) s.Files["1.1.1.101to1.1.1.103.zip"] = new byte[served];
            VersionInfo.localPatch = 101;
            int retries = VersionManager.maxDownloadRetryTime, interval = VersionManager.downloadRetryInterval;
            (VersionManager.maxDownloadRetryTime, VersionManager.downloadRetryInterval) = (served > 0 ? 1 : 0, 10);
            LoadManager.serverUrl = s.Url;
            var got = new List<VersionManager.Message>();
            VersionManager.onMessage = got.Add;
            AppFacade.gameManager.StartCoroutine(VersionManager.UpdateVersion());
            Drive(() => got.Contains(expected) && !VersionManager.running, VersionManager.Update);
            VersionManager.onMessage = null;
            (VersionManager.maxDownloadRetryTime, VersionManager.downloadRetryInterval) = (retries, interval);
            Assert.Contains(expected, got);
            Assert.DoesNotContain(VersionManager.Message.Finish, got);
            // A failed update must leave the local patch number at 101.
            Assert.Equal(101, VersionInfo.localPatch);
            File.Delete(Persistent("1.1.1.101to1.1.1.103.zip"));
            VersionInfo.onlinePatch = 101;
        }
    }

    [Theory]
    [InlineData("2.0.0", "1.9.9", true)]
    [InlineData("1.2.0", "1.1.9", true)]
    [InlineData("1.1.2", "1.1.1", true)]
    [InlineData("1.1.1", "1.1.1", false)]
    [InlineData("1.0.9", "1.1.0", false)]
    public void VersionComparesMajorThenMinorThenPatch(string package, string local, bool greater)
    {
        // The major number decides first: 1.0.9 against 1.1.0 is false because the minor 0 is less
        // than 1, even though the patch 9 is greater than 0.
        Assert.Equal(greater, VersionManager.IsGreaterThanVersion(package, local));
    }

    /// <summary>
    /// Yielding the inner enumerator makes the runner finish it before next runs, so the flag marks
    /// the end of the whole check.
    /// </summary>
    static IEnumerator Then(IEnumerator first, Action next) { yield return first; next(); }

    [Fact]
    public void AppUpdateReadsTheVersionJsonAndResumesThePatchDownloadAfterAStall()
    {
        using (var s = new Server())
        {
            // The bytes follow (i*7) mod 256 rather than a constant, so a resume at the wrong
            // offset would fail the final comparison.
            var data = Enumerable.Range(0, 50000).Select(i => (byte)(i * 7)).ToArray();
            s.Files["patch.zip"] = data;
            // The info string is '|'-separated and carries the patch.zip URL and name that
            // DownloadPatch uses later.
            s.Files["check"] = Encoding.UTF8.GetBytes("{\"statusCode\":200,\"info\":\"1|" + s.Url + "app.apk|app.apk|md5|" + s.Url + "patch.zip|patch.zip\"}");
            AppUpdateManager.WEB_URL = s.Url + "check";
            var got = new List<AppUpdateManager.Message>();
            AppUpdateManager.onMessage = got.Add;
            bool checkedVersion = false;
            AppFacade.gameManager.StartCoroutine(Then(AppUpdateManager.UpdateTestVersion(), () => checkedVersion = true));
            Drive(() => checkedVersion, AppUpdateManager.Update);
            Assert.True(checkedVersion);

            // 1000 bytes are here; the first answer stops at 3000 and stalls, the retry gets the rest.
            File.WriteAllBytes(Persistent("patch.zip"), data.Take(1000).ToArray());
            s.Files["patch.zip"] = data.Take(3000).ToArray();
            int interval = AppUpdateManager.downloadRetryInterval;
            AppUpdateManager.downloadRetryInterval = 10;
            // DownloadPatch is called first, then totalDownloadSize is forced to the full 50000
            // bytes, so the 3000-byte answer counts as incomplete and stalls.
            AppUpdateManager.DownloadPatch();
            AppUpdateManager.totalDownloadSize = data.Length;
            AppUpdateManager.DownloadFile();
            // Reaching 3000 means the first answer has run out; only then is the full file served,
            // so the retry is the request that gets the rest.
            Drive(() => AppUpdateManager.currentDownloadSize == 3000, AppUpdateManager.Update);
            s.Files["patch.zip"] = data;
            Drive(() => got.Contains(AppUpdateManager.Message.DownloadFinish), AppUpdateManager.Update);
            AppUpdateManager.onMessage = null;
            AppUpdateManager.downloadRetryInterval = interval;
            Assert.Contains(AppUpdateManager.Message.DownloadFinish, got);
            Assert.Equal(data, File.ReadAllBytes(Persistent("patch.zip")));
            // Skip(1) drops the check request, which had no Range header. The first download
            // resumes at 1000 from the file on disk, and the retry resumes at 3000.
            Assert.Equal(new[] { "bytes=1000-", "bytes=3000-" }, s.Ranges.Skip(1));
            File.Delete(Persistent("patch.zip"));
        }
    }

    // short.zip is shorter than the size set: each attempt stalls with empty reads, the retry as well.
    [Theory]
    [InlineData("{\"statusCode\":200,\"info\":\"|a|b|c|d|e\"}", AppUpdateManager.Message.NoPatch)]
    [InlineData(null, AppUpdateManager.Message.CheckVersionFailed)]
    [InlineData("{\"statusCode\":200,\"info\":\"1|a|b|c|{0}gone.zip|gone.zip\"}", AppUpdateManager.Message.DownloadFailed)]
    [InlineData("{\"statusCode\":200,\"info\":\"1|a|b|c|{0}short.zip|short.zip\"}", AppUpdateManager.Message.DownloadFailed)]
    public void AppUpdateReportsNoPatchAFailedCheckAndAFailedOrStalledDownload(string json, AppUpdateManager.Message expected)
    {
        using (var s = new Server())
        {
            // {0} becomes the server Url, so the package links point at this server.
            if (json != null) s.Files["check"] = Encoding.UTF8.GetBytes(json.Replace("{0}", s.Url));
            s.Files["short.zip"] = new byte[100];
            AppUpdateManager.WEB_URL = s.Url + "check";
            var got = new List<AppUpdateManager.Message>();
            AppUpdateManager.onMessage = got.Add;
            bool done = false;
            AppFacade.gameManager.StartCoroutine(Then(AppUpdateManager.UpdateTestVersion(), () => done = true));
            // The wait ends when the check coroutine finishes or reports its first message.
            Drive(() => done || got.Count > 0, AppUpdateManager.Update);
            if (expected == AppUpdateManager.Message.DownloadFailed)
            {
                int retries = AppUpdateManager.maxDownloadRetryTime, interval = AppUpdateManager.downloadRetryInterval;
                (AppUpdateManager.maxDownloadRetryTime, AppUpdateManager.downloadRetryInterval) = (1, 10);
                AppUpdateManager.DownloadPatch();
                // 5000 is more than short.zip's 100 bytes, so that download can never complete.
                AppUpdateManager.totalDownloadSize = 5000;
                AppUpdateManager.DownloadFile();
                Drive(() => got.Contains(expected) && !AppUpdateManager.running, AppUpdateManager.Update);
                (AppUpdateManager.maxDownloadRetryTime, AppUpdateManager.downloadRetryInterval) = (retries, interval);
                File.Delete(Persistent("gone.zip"));
                File.Delete(Persistent("short.zip"));
            }
            AppUpdateManager.onMessage = null;
            Assert.Contains(expected, got);
            Assert.DoesNotContain(AppUpdateManager.Message.DownloadFinish, got);
        }
    }

    [Fact]
    public void LzmaRoundTripsFilesAndStreams()
    {
        string dir = Path.Combine(World.Root, "lzma");
        Directory.CreateDirectory(dir);
        // The data is 5000 lines cycling through 97 distinct texts; this repetition is what lets
        // the compressed file come in under a quarter of the size.
        var data = Encoding.UTF8.GetBytes(string.Concat(Enumerable.Range(0, 5000).Select(i => "line " + (i % 97) + "\n")));
        File.WriteAllBytes(Path.Combine(dir, "in.txt"), data);
        var p = new CodeProgress();
        LZMAHelper.Compress(Path.Combine(dir, "in.txt"), Path.Combine(dir, "in.lz"), p);
        Assert.True(new FileInfo(Path.Combine(dir, "in.lz")).Length < data.Length / 4);
        Assert.Equal(1f, p.progress);
        LZMAHelper.Decompress(Path.Combine(dir, "in.lz"), Path.Combine(dir, "out.txt"), p = new CodeProgress());
        Assert.Equal(data, File.ReadAllBytes(Path.Combine(dir, "out.txt")));
        var m = new MemoryStream();
        // Decompresses again through the stream overload, which must give the same bytes as the
        // file path.
        LZMAHelper.Decompress(new FileStream(Path.Combine(dir, "in.lz"), FileMode.Open), m, new CodeProgress());
        Assert.Equal(data, m.ToArray());
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void UpkPacksAFolderAndUnpacksItWithProgress(bool fromStream)
    {
        // outDir ends in '/' because the assertions join paths onto it by plain concatenation.
        string dir = Path.Combine(World.Root, "upk" + fromStream), src = Path.Combine(dir, "src"), outDir = Path.Combine(dir, "out") + "/";
        Directory.CreateDirectory(Path.Combine(src, "sub"));
        var big = Enumerable.Range(0, 2500).Select(i => (byte)i).ToArray();
        File.WriteAllBytes(Path.Combine(src, "sub", "big.bin"), big);
        File.WriteAllText(Path.Combine(src, "a.txt"), "alpha");
        // The empty file checks that a zero-length entry still unpacks to a file.
        File.WriteAllText(Path.Combine(src, "empty.txt"), "");
        var seen = new List<float>();
        LZMAHelper.UPKEncode(src, Path.Combine(dir, "all.upk"), new CodeProgress());
        if (fromStream) LZMAHelper.UPKDecode(new MemoryStream(File.ReadAllBytes(Path.Combine(dir, "all.upk"))), outDir, new CodeProgress(seen.Add));
        else LZMAHelper.UPKDecode(Path.Combine(dir, "all.upk"), outDir, new CodeProgress(seen.Add));
        Assert.Equal(big, File.ReadAllBytes(outDir + "sub/big.bin"));
        Assert.Equal("alpha", File.ReadAllText(outDir + "a.txt"));
        Assert.Equal(0, new FileInfo(outDir + "empty.txt").Length);
        Assert.Equal(1f, seen.Last());
        // Progress callbacks are collected: the last must be 1, and at least four reports show
        // progress was not reported only at the end.
        Assert.True(seen.Count >= 4);
    }

    [Fact]
    public void UpkSkipsEntriesThatClimbOutOfTheOutputFolder()
    {
        string dir = Path.Combine(World.Root, "upkdots"), outDir = Path.Combine(dir, "out") + "/";
        Directory.CreateDirectory(outDir);
        var names = new[] { "../evil.txt", "ok.txt" }.Select(Encoding.UTF8.GetBytes).ToArray();
        var m = new MemoryStream();
        var w = new BinaryWriter(m);
        // As written, the file is an int count, then for each entry its index, data position,
        // size, name length and name bytes, which is 16 bytes plus the name. The data starts after
        // the 4-byte count and all entry headers.
        int pos = 4 + names.Sum(n => 16 + n.Length);
        w.Write(2);
        // Each entry's 2 data bytes follow the previous entry's, so ../evil.txt gets "EV" and
        // ok.txt gets "OK".
        for (int i = 0; i < 2; i++) { w.Write(i); w.Write(pos + i * 2); w.Write(2); w.Write(names[i].Length); w.Write(names[i]); }
        w.Write(Encoding.ASCII.GetBytes("EVOK"));
        File.WriteAllBytes(Path.Combine(dir, "x.upk"), m.ToArray());
        LZMAHelper.UPKDecode(Path.Combine(dir, "x.upk"), outDir, new CodeProgress());
        Assert.Equal("OK", File.ReadAllText(outDir + "ok.txt"));
        // An entry named ../evil.txt would land in dir, one level above outDir; the valid entry
        // must still unpack beside the skipped one.
        Assert.False(File.Exists(Path.Combine(dir, "evil.txt")));
    }
}
