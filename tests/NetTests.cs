/*
 * Drives the networking classes end to end against loopback servers started in the test process.
 * The TCP tests start a TcpListener and point the socket manager or the TcpNetWork manager at it,
 * either through Lua or directly. They then advance the simulated engine with Until or Engine.Run
 * while reading and writing the accepted stream. Between Hook and Unhook, Network.OnSocket is
 * replaced by a Lua recorder, so each test asserts on the comma-joined keys it received. The
 * EByte, TLV, Binary and Converter codecs are checked by round-tripping bytes, and ServerManager
 * is checked against a small HttpListener serving fixed pages.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Framework.Helper;
using Framework.Net;
using LuaFramework;
using UnityEngine;
using Xunit;

public class NetTests : IDisposable
{
    public NetTests() { World.Start(); }

    /// <summary>
    /// Closes every client that Accept collected, so the server ends of the sockets do not outlive
    /// the test.
    /// </summary>
    public void Dispose() => clients.ForEach(c => c.Close());

    /// <summary>
    /// Advances the engine in 1/30 s steps until done holds or the given simulated seconds pass. t
    /// counts simulated time, so the default of 20 allows at most 600 steps, each followed by a 2
    /// ms real sleep for background I/O. Returns a final check of done, which callers assert on.
    /// </summary>
    static bool Until(Func<bool> done, float seconds = 20)
    {
        for (float t = 0; t < seconds && !done(); t += 1f / 30)
        {
            Engine.Step(1f / 30);
            Thread.Sleep(2);
        }
        return done();
    }

    // Network.OnSocket is swapped for a recorder of the keys (netlog) and the last data (netlast) while a test runs.
    static void Hook() => World.Lua("netOld, netlog = Network.OnSocket, {} Network.OnSocket = function(k, d) netlog[#netlog + 1] = k netlast = d end");
    static void Unhook() => World.Lua("Network.OnSocket = netOld");
    /// <summary>
    /// Joins the recorded keys with commas, giving for example "101,1,20,5" after the first test's
    /// packets.
    /// </summary>
    static string Log() => (string)World.Lua("return table.concat(netlog, ',')")[0];

    /// <summary>
    /// Fills exactly n bytes, looping because Stream.Read may return fewer. Returns null as soon as
    /// Read returns 0, which tests use to assert that the peer closed. With the 5 s ReadTimeout set
    /// in Accept, a silent peer raises an IOException instead.
    /// </summary>
    static byte[] Read(Stream s, int n)
    {
        var b = new byte[n];
        for (int o = 0, r; o < n; o += r)
            if ((r = s.Read(b, o, n - o)) == 0) return null;
        return b;
    }

    readonly List<TcpClient> clients = new List<TcpClient>();

    /// <summary>
    /// Waits through Until for a pending connection, accepts it and keeps the client so Dispose can
    /// close it.
    /// </summary>
    Stream Accept(TcpListener server)
    {
        Until(server.Pending);
        clients.Add(server.AcceptTcpClient());
        var s = clients[clients.Count - 1].GetStream();
        s.ReadTimeout = 5000;
        return s;
    }

    /// <summary>
    /// Prefixes body with its length as two little-endian bytes: Frame(1) is {1,0,1}, and a
    /// 300-byte body starts 44,1.
    /// </summary>
    static byte[] Frame(params byte[] body) => new[] { (byte)body.Length, (byte)(body.Length >> 8) }.Concat(body).ToArray();

    [Fact]
    public void SocketManagerConnectsFramesPacketsToLuaAnswersHeartbeatsReconnectsAndDisconnects()
    {
        // Port 0 lets the OS pick a free port, which is read back through LocalEndpoint.
        var server = new TcpListener(IPAddress.Loopback, 0);
        server.Start();
        var sm = AppFacade.Instance.GetManager<SocketManager>(ManagerName.Socket);
        Hook();
        try
        {
            // The port reaches the Lua chunk as its vararg.
            World.Lua("local sm = LuaFramework.LuaHelper.GetSocketManager() sm:TryConnectServer(true) sm:TcpConnect('127.0.0.1', ...)", ((IPEndPoint)server.LocalEndpoint).Port);
            var s = Accept(server);
            // The log shows 101 once the client side of the connection is up. The client's first
            // write is a frame of length 2 with body 0,20.
            Assert.True(Until(() => Log() == "101"));
            Assert.Equal(new byte[] { 2, 0, 0, 20 }, Read(s, 4));
            // Three frames arrive in one write, so the reader must split them. The bodies are {1},
            // {20} and a 9-byte body whose first byte, 5, is the logged key; that leaves 42,0,0,0
            // for ReadInt and 2,0,'h','i' for ReadString.
            var packets = Frame(1).Concat(Frame(20)).Concat(Frame(5, 42, 0, 0, 0, 2, 0, (byte)'h', (byte)'i')).ToArray();
            s.Write(packets, 0, packets.Length);
            Assert.True(Until(() => Log() == "101,1,20,5"));
            var pkg = (EByte)World.Lua("return netlast")[0];
            Assert.Equal(42, pkg.ReadInt());
            Assert.Equal("hi", pkg.ReadString());
            Assert.False(SocketManager.pingSended);

            // Closing the server end makes the client log 102, reconnect to the still-listening
            // server, log 101 again and resend the same four bytes.
            s.Close();
            Assert.True(Until(() => Log() == "101,1,20,5,102"));
            s = Accept(server);
            Assert.True(Until(() => Log() == "101,1,20,5,102,101"));
            Assert.Equal(new byte[] { 2, 0, 0, 20 }, Read(s, 4));

            // After Disconnect the server reads end of stream, and two simulated seconds bring no
            // reconnect. SendPackage on the closed manager adds nothing, so the only new key is
            // the 102 logged after Disconnect.
            sm.Disconnect();
            Assert.Null(Read(s, 1));
            Engine.Run(2);
            sm.SendPackage(new byte[] { 1, 0, 7 });
            Assert.Equal("101,1,20,5,102,101,102", Log());
        }
        finally
        {
            // Unhook puts back the original OnSocket so later tests see it.
            Unhook();
            server.Stop();
        }
    }

    [Fact]
    public void SocketManagerClosesAHeartbeatUnansweredForTenSeconds()
    {
        var server = new TcpListener(IPAddress.Loopback, 0);
        server.Start();
        var sm = AppFacade.Instance.GetManager<SocketManager>(ManagerName.Socket);
        Hook();
        // As if a reply just came: the 1 s heartbeat timer sends nothing of its own in the frame the connect completes.
        SocketManager.pingSended = false;
        SocketManager.timeStampInReceiveHeartBeat = Time.realtimeSinceStartup;
        try
        {
            sm.TryConnectServer();
            sm.TcpConnect("127.0.0.1", ((IPEndPoint)server.LocalEndpoint).Port);
            var s = Accept(server);
            Assert.True(Until(() => Log() == "101"));
            // Nine simulated seconds pass without a close, and the close comes within the next
            // three, so the timeout lands between 9 and 12 s. The client still wrote its
            // {2,0,0,20} frame before closing.
            Engine.Run(9);
            Assert.Equal("101", Log());
            Assert.True(Until(() => Log() != "101", 3));
            Assert.Equal("101,102", Log());
            Assert.Equal(new byte[] { 2, 0, 0, 20 }, Read(s, 4));
            Assert.Null(Read(s, 1));
        }
        finally
        {
            sm.Disconnect();
            Unhook();
            server.Stop();
        }
    }

    [Fact]
    public void SocketManagerGivesALaterConnectItsFullFifteenSeconds()
    {
        // Binding port 0 and then stopping gives a port that nothing listens on, so connect
        // attempts are refused until server.Start.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        var server = new TcpListener(IPAddress.Loopback, port);
        var sm = AppFacade.Instance.GetManager<SocketManager>(ManagerName.Socket);
        Hook();
        try
        {
            // Refused for ten seconds, then the server comes up and the connect succeeds.
            sm.TryConnectServer();
            sm.TcpConnect("127.0.0.1", port);
            // Twenty steps of 0.5 s give ten simulated seconds of refusals before the listener
            // starts.
            for (int i = 0; i < 20; i++)
            {
                Engine.Step(0.5f);
                Thread.Sleep(10);
            }
            server.Start();
            Accept(server);
            Assert.True(Until(() => Log() == "101"));
            // With the server stopped, the second connect must not inherit time spent on the
            // first. After 28 × 0.5 = 14 s no 102 has been logged, and it appears within the
            // following 3 s.
            sm.Disconnect();
            server.Stop();
            sm.TryConnectServer();
            sm.TcpConnect("127.0.0.1", port);
            for (int i = 0; i < 28; i++)
            {
                Engine.Step(0.5f);
                Thread.Sleep(10);
            }
            Assert.Equal("101", Log());
            Assert.True(Until(() => Log().StartsWith("101,102"), 3));
        }
        finally
        {
            sm.Disconnect();
            Unhook();
            server.Stop();
        }
    }

    [Fact]
    public void EBytePackageCarriesLengthAndSaltAndReadsBack()
    {
        // Package emits a two-byte little-endian length of the rest, then a salt byte p[2], then
        // each body byte plus the salt modulo 256. The reader undoes this by subtracting p[2]. The
        // body starts with the constructor's byte 9, which ReadByte returns first.
        var p = new EByte(9).WriteInt(-5).WriteShort(300).WriteFloat(1.5f).WriteString("héllo")
            .WriteIntArray(new[] { 1, 2 }).WriteByteArray(new byte[] { 7, 8 }).Package();
        Assert.Equal(p.Length - 2, p[0] | p[1] << 8);
        var r = new EByte(p.Skip(3).Select(b => (byte)(b - p[2])).ToArray());
        Assert.Equal(9, r.ReadByte());
        Assert.Equal(-5, r.ReadInt());
        Assert.Equal(300, r.ReadShort());
        Assert.Equal(1.5f, r.ReadFloat());
        Assert.Equal("héllo", r.ReadString());
        Assert.Equal(new[] { 1, 2 }, r.ReadIntArray());
        Assert.Equal(new byte[] { 7, 8 }, r.ReadByteArray());
        Assert.True(r.isEnd());
        // A second package of the same content gets a different salt byte.
        Assert.NotEqual(p[2], new EByte(9).Package()[2]);

        // Uncompress accepts a standard GZip stream. The GZipStream must be disposed before
        // ToArray so that its trailer is written.
        var zipped = new MemoryStream();
        using (var gz = new GZipStream(zipped, CompressionMode.Compress)) gz.Write(new byte[] { 1, 2, 3 }, 0, 3);
        Assert.Equal(new byte[] { 1, 2, 3 }, EByte.Uncompress(zipped.ToArray()));

        // Framework.Helper.EByte packages keep the same length prefix, but the rest is
        // DES-encrypted with no salt byte. DESDecrypt of everything after the two length bytes
        // gives back the byte, the int and the string.
        var d = new Framework.Helper.EByte(9).WriteInt(5).WriteString("ok").Package();
        Assert.Equal(d.Length - 2, d[0] | d[1] << 8);
        var f = new Framework.Helper.EByte(Framework.Helper.EByte.DESDecrypt(d.Skip(2).ToArray()));
        Assert.Equal(9, f.ReadByte());
        Assert.Equal(5, f.ReadInt());
        Assert.Equal("ok", f.ReadString());

        // Bytes gives what was written, whether the stream has spare capacity or wraps an array.
        Assert.Equal(new byte[] { 0, 0, 0, 9, 5, 0, 0, 0 }, new EByte(9).WriteInt(5).Bytes());
        Assert.Equal(new byte[] { 1, 2 }, new EByte(new byte[] { 1, 2 }).Bytes());
        Assert.Equal(new byte[] { 9, 5, 0, 0, 0 }, new Framework.Helper.EByte(9).WriteInt(5).Bytes());
    }

    [Fact]
    public void TcpNetWorkHandsTwelveByteHeadPacketsToLuaSendsAndReconnectsOnATimer()
    {
        var server = new TcpListener(IPAddress.Loopback, 0);
        server.Start();
        Hook();
        try
        {
            // Initialize connects without further stepping: 101 is already logged by the time
            // Accept returns.
            World.Lua("LuaFramework.LuaHelper.GetTcpNetWorkManager():Initialize('127.0.0.1', ...)", ((IPEndPoint)server.LocalEndpoint).Port);
            var s = Accept(server);
            Assert.Equal("101", Log());
            // A 12-byte head of three big-endian ints comes first, then the body. The first int,
            // 7, becomes the logged key, and the second, 3, matches the body length. The body
            // 9,8,7 reaches Lua as a byte array.
            var packet = new byte[] { 0, 0, 0, 7, 0, 0, 0, 3, 0, 0, 0, 1, 9, 8, 7 };
            s.Write(packet, 0, packet.Length);
            Assert.True(Until(() => Log() == "101,7"));
            Assert.Equal(new byte[] { 9, 8, 7 }, (byte[])World.Lua("return netlast")[0]);
            // Tsend writes the string's bytes as they are; the first three bytes the server reads
            // decode as abc.
            World.Lua("LuaFramework.LuaHelper.GetTcpNetWorkManager():Tsend('abc')");
            Assert.Equal("abc", Encoding.ASCII.GetString(Read(s, 3)));

            // As with SocketManager, a server-side close logs 102 and the manager reconnects on
            // its own, logging 101.
            s.Close();
            Assert.True(Until(() => Log() == "101,7,102"));
            s = Accept(server);
            Assert.True(Until(() => Log() == "101,7,102,101"));
            // Stopping the listener first leaves nothing to reconnect to. After Close the server
            // side reads end of stream, and eleven simulated seconds later the socket is still
            // unconnected.
            server.Stop();
            World.Lua("LuaFramework.LuaHelper.GetTcpNetWorkManager():Close()");
            Assert.Null(Read(s, 1));
            Engine.Run(11);
            Assert.False(LuaHelper.GetTcpNetWorkManager().socket.isConnect);
        }
        finally
        {
            Unhook();
            server.Stop();
        }
    }

    [Fact]
    public void TcpNetWorkReportsEveryFailedReconnectRoundAndStaysClosedAfterClose()
    {
        // Uses the same unused-port probe as above, so every connect is refused.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        var server = new TcpListener(IPAddress.Loopback, port);
        var tcp = LuaHelper.GetTcpNetWorkManager();
        int failed = 0;
        tcp.Initialize("127.0.0.1", port);
        // After the first 11 s of refusals, ReInitialize starts a fresh round. The handler added
        // afterwards counts exactly one failed round over the next 11 s.
        Engine.Run(11);
        tcp.ReInitialize();
        tcp.socket.OnReconnectField += () => failed++;
        Engine.Run(11);
        Assert.Equal(1, failed);
        // ReInitialize followed straight by Close must cancel the pending round: even with a
        // listener now up, no connection is pending 11 s later.
        tcp.ReInitialize();
        tcp.Close();
        server.Start();
        try
        {
            Engine.Run(11);
            Assert.False(server.Pending());
        }
        finally
        {
            server.Stop();
        }
    }

    /// <summary>
    /// Serves pages by exact URL path from a thread-pool loop, on a port found with the probe
    /// trick. Unknown paths get a 404 with an empty body. The loop ends when Stop makes GetContext
    /// throw, and the catch swallows that exception.
    /// </summary>
    static HttpListener Serve(out string url, Dictionary<string, string> pages)
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
        probe.Stop();
        var http = new HttpListener();
        http.Prefixes.Add(url);
        http.Start();
        ThreadPool.QueueUserWorkItem(_ =>
        {
            try
            {
                while (true)
                {
                    var c = http.GetContext();
                    // page is null on a miss, hence the ?? before encoding.
                    if (!pages.TryGetValue(c.Request.Url.AbsolutePath, out var page)) c.Response.StatusCode = 404;
                    var b = Encoding.UTF8.GetBytes(page ?? "");
                    c.Response.OutputStream.Write(b, 0, b.Length);
                    c.Response.Close();
                }
            }
            catch (Exception) { }
        });
        return http;
    }

    /// <summary>
    /// Routes ServerManager messages into a list, runs the coroutine on the game manager and waits
    /// for the first message. The enum names are joined, so a single message compares equal to its
    /// ToString. If nothing arrives within 20 simulated seconds, the result is empty.
    /// </summary>
    static string Fetch(Func<System.Collections.IEnumerator> get)
    {
        var got = new List<ServerManager.Message>();
        ServerManager.onMessage = got.Add;
        AppFacade.gameManager.StartCoroutine(get());
        Until(() => got.Count > 0);
        ServerManager.onMessage = null;
        return string.Join(",", got);
    }

    /// <summary>
    /// The JSON entry template is filled with Replace because string.Format would reject the JSON's
    /// literal braces. {0} is the id, which also appears in the name, and {1} is the port of
    /// gameConnectAddress.
    /// </summary>
    const string Entry = "{\"id\":{0},\"name\":\"S{0}\",\"gameName\":\"g\",\"status\":1,\"openServiceTime\":\"t\",\"isTest\":0,\"version\":\"1\",\"prompt\":\"p\",\"gameConnectAddress\":\"127.0.0.1:{1}\",\"gameOtherAddress\":\"127.0.0.1:7002,127.0.0.1:7003\"}";

    /// <summary>
    /// The cases are: a status-200 config with an empty list; status 300 for both, once as a number
    /// and once as a string; no pages at all, so both requests get 404; and a list of two entries
    /// with ids 4 and 9 but no config.
    /// </summary>
    [Theory]
    [InlineData("{\"statusCode\":200,\"appVersion\":\"1.2\",\"resVersion\":\"3\",\"resPath\":\"res\"}", "[]", ServerManager.Message.GetConfigSuccess, ServerManager.Message.NoServer)]
    [InlineData("{\"statusCode\":300,\"message\":\"closed\"}", "{\"statusCode\":\"300\",\"message\":\"closed\"}", ServerManager.Message.GetConfigFaild, ServerManager.Message.GetServersFaild)]
    [InlineData(null, null, ServerManager.Message.GetConfigFaild, ServerManager.Message.GetServersFaild)]
    [InlineData(null, "[E4,E9]", ServerManager.Message.GetConfigFaild, ServerManager.Message.GetServersSuccess)]
    public void ServerManagerReadsConfigAndServerListOverHttpAndSelectsAServer(string config, string list, ServerManager.Message configMessage, ServerManager.Message listMessage)
    {
        // Array lists are wrapped in a status-200 envelope with versionConfig cfg. E4 and E9
        // become entries on ports 7001 and 9001.
        if (list != null && list.StartsWith("["))
            list = "{\"statusCode\":200,\"versionConfig\":\"cfg\",\"result\":" + list.Replace("E4", Entry.Replace("{0}", "4").Replace("{1}", "7001")).Replace("E9", Entry.Replace("{0}", "9").Replace("{1}", "9001")) + "}";
        var pages = new Dictionary<string, string>();
        if (config != null) pages["/ServerConfig.txt"] = config;
        if (list != null) pages["/Common.xml"] = list;
        var http = Serve(out string url, pages);
        // The URLs are static, so they are saved here and restored in finally for other tests.
        string oldConfig = ServerManager.CONFIG_WEB_URL, oldList = ServerManager.WEB_URL;
        ServerManager.CONFIG_WEB_URL = url + "ServerConfig.txt";
        ServerManager.WEB_URL = url + "Common.xml";
        var sm = ServerManager.Instance;
        try
        {
            Assert.Equal(configMessage.ToString(), Fetch(sm.GetServerConfig));
            Assert.Equal(listMessage.ToString(), Fetch(sm.GetServers));
            if (configMessage == ServerManager.Message.GetConfigSuccess)
                Assert.Equal("1.2 3 res", sm.serverVersion + " " + sm.resVersion + " " + sm.resPath);
            // A config that arrived but was not accepted leaves its message in faildMessage.
            if (config != null && configMessage != ServerManager.Message.GetConfigSuccess)
                Assert.Equal("closed", sm.faildMessage);
            if (listMessage == ServerManager.Message.GetServersSuccess)
            {
                // Selecting id 9 splits gameConnectAddress into address and port, and splits
                // gameOtherAddress at the comma into fightServers. The unknown id 77 falls back to
                // server 4, the first entry, for both SelectServerByID and GetServerByServerID.
                sm.SelectServerByID(9);
                var s = sm.GetSelectedServer();
                Assert.Equal("S9 127.0.0.1 9001 cfg", s.name + " " + s.address + " " + s.port + " " + sm.clientConfig);
                Assert.Equal(new[] { "127.0.0.1:7002", "127.0.0.1:7003" }, s.fightServers);
                sm.SelectServerByID(77);
                Assert.Equal(4, sm.GetSelectedServer().id);
                Assert.Equal(4, sm.GetServerByServerID(77).id);
            }
        }
        finally
        {
            ServerManager.CONFIG_WEB_URL = oldConfig;
            ServerManager.WEB_URL = oldList;
            http.Stop();
        }
    }

    [Fact]
    public void TlvAndBinaryKeepNetworkOrderFromEncoderToDecoder()
    {
        var body = new TlvEncoder();
        body.Write(1, 70000);
        body.Write(2, (short)300);
        body.Write(3, (byte)9);
        body.Write(4, "abc");
        var enc = new TlvEncoder();
        enc.WriteHead(0x00011000, body.Bytes());
        var packet = enc.Bytes();
        // The 10-byte head holds the total packet length at byte 5 (one byte suffices because the
        // packet is short) and the command 0x00011000 big-endian in bytes 6 to 9. The length
        // includes the head, and the body is decoded from byte 10 on.
        Assert.Equal(new byte[] { 1, 0, 0, 0, 0, (byte)packet.Length, 0, 1, 0x10, 0 }, packet.Take(10));
        var dec = new TlvDecoder();
        dec.DecodeHead(packet);
        Assert.Equal(0x00011000, dec.tlvHead.cmd);
        Assert.Equal(packet.Length, dec.tlvHead.length);
        dec.DecodeBody(packet.Skip(10).ToArray());
        Assert.Equal(70000, dec.GetInt(1));
        Assert.Equal(300, dec.GetInt(2));
        Assert.Equal(9, dec.GetInt(3));
        Assert.Equal("abc", dec.GetString(4).TrimEnd('\0'));
        // ConvertHelper.ToString drops a leading UTF-8 byte order mark.
        Assert.Equal("x", ConvertHelper.ToString(Encoding.UTF8.GetBytes("\uFEFFx")));

        var bin = new Binary();
        bin.WriteInt(1);
        bin.WriteShort(-2);
        bin.WriteString("é");
        bin.WriteDouble(0.5);
        // Binary writes big-endian: int 1 becomes 0,0,0,1 and short -2 becomes 0xFF,0xFE.
        // ResetPosition rewinds for reading, and Readable turns false once all four values are
        // consumed.
        Assert.Equal(new byte[] { 0, 0, 0, 1, 0xFF, 0xFE }, bin.Bytes().Take(6));
        bin.ResetPosition();
        Assert.Equal("1 -2 é 0.5", bin.ReadInt() + " " + bin.ReadShort() + " " + bin.ReadString() + " " + bin.ReadDouble());
        Assert.False(bin.Readable);
        // When Binary is built over an array, Bytes returns that array's content.
        Assert.Equal(new byte[] { 1, 2 }, new Binary(new byte[] { 1, 2 }).Bytes());
    }

    [Fact]
    public void ConverterSwapsEveryTypeToBigEndian()
    {
        // GetBigEndian reverses the bytes of each integer and floating-point type, turning
        // 0x01020304 into 0x04030201. GetLittleEndian leaves 0x01020304 unchanged.
        Assert.Equal(0x04030201, Converter.GetBigEndian(0x01020304));
        Assert.Equal((ushort)0x0201, Converter.GetBigEndian((ushort)0x0102));
        Assert.Equal(0x04030201u, Converter.GetBigEndian(0x01020304u));
        Assert.Equal(0x0807060504030201L, Converter.GetBigEndian(0x0102030405060708L));
        Assert.Equal(Enumerable.Reverse(BitConverter.GetBytes(1.5)), BitConverter.GetBytes(Converter.GetBigEndian(1.5)));
        Assert.Equal(Enumerable.Reverse(BitConverter.GetBytes(1.5f)), BitConverter.GetBytes(Converter.GetBigEndian(1.5f)));
        Assert.Equal(0x01020304, Converter.GetLittleEndian(0x01020304));
    }
}
