/*
 * Keeps one TCP connection to a game server, reading framed messages on a background thread and
 * passing them to Lua on Unity's main thread. TcpConnect starts a thread that connects, sets
 * socketConnect and pushes each frame body into the synchronized receive_queue; FixedUpdate drains
 * that queue, tracks login and heartbeat replies, and forwards every package to Lua. Update runs a
 * once-per-second Heartbeat and then JudgeDisConnection. JudgeDisConnection compares socketConnect
 * with tryConnect to report a successful connect, retry after a connect error, raise reconnect
 * calls and give up after 15 seconds. Callers open an attempt with TryConnectServer; Disconnect
 * sets dontReconnect, which stops all of this.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

namespace LuaFramework
{
    public class SocketManager : Manager
    {
        /// <summary>
        /// Replaced on every TcpConnect; both the receive thread and the main thread read this
        /// field.
        /// </summary>
        public Socket game_socket;
        /// <summary>
        /// Set true only by the receive thread after a successful connect; cleared by SocketClose
        /// or by a send that throws.
        /// </summary>
        public bool socketConnect;
        public bool dontReconnect;
        /// <summary>
        /// True while a connect attempt is pending; JudgeDisConnection clears it on success or
        /// after 15 seconds.
        /// </summary>
        public static bool tryConnect;
        /// <summary>
        /// Set by the receive thread when Connect throws; JudgeDisConnection clears it and retries
        /// the stored address once per flag.
        /// </summary>
        bool socket_error;
        /// <summary>
        /// Seconds accumulated toward the next heartbeat tick.
        /// </summary>
        float timeCnt;
        int hb_count;
        public bool needRestart;
        int reConnected;
        float connectTime;
        bool networkConnectCheck;
        bool networkConnectCheckTimeOut;
        int nc_count;
        /// <summary>
        /// Becomes true on the first message of type 1; until then, a type-20 message is not
        /// treated as a heartbeat reply.
        /// </summary>
        bool isLogin;
        string server_address;
        int server_port;
        Thread receive_thread;

        public static int gamePing;
        /// <summary>
        /// Both timestamps hold Time.realtimeSinceStartup values in seconds.
        /// </summary>
        public static double timeStampInSendHeartBeat;
        public static double timeStampInReceiveHeartBeat;
        /// <summary>
        /// True from a heartbeat send until its type-20 reply; while it is true, Heartbeat sends
        /// nothing new.
        /// </summary>
        public static bool pingSended;
        /// <summary>
        /// Set when the receive thread connects and cleared by TryConnectServer(true); while set, a
        /// lost link raises ServerReconnect even during an attempt.
        /// </summary>
        public static bool tcpReco = false;

        /// <summary>
        /// Synchronized wrappers let the receive thread enqueue while the main thread dequeues.
        /// </summary>
        Queue send_queue = Queue.Synchronized(new Queue());
        Queue receive_queue = Queue.Synchronized(new Queue());
        int nc_cooldown = -1;
        /// <summary>
        /// Holds the newest frame durations in milliseconds, at most 10 entries.
        /// </summary>
        public List<int> deltaTimeList = new List<int>();

        void FixedUpdate()
        {
            while (receive_queue.Count > 0)
            {
                EByte package = (EByte)receive_queue.Dequeue();
                // ReadByte advances the read position, so it is reset to 0 below and Lua receives
                // the package starting at its type byte.
                byte msgType = package.ReadByte();
                if (!isLogin)
                {
                    if (msgType == 1)
                    {
                        isLogin = true;
                    }
                }
                else if (msgType == 20)
                {
                    ReceivePingPackage();
                }
                package.setPosition(0);
                LuaManager.CallFunction("CSCall_PackageReceive", package);
            }
        }

        /// <summary>
        /// A package added here is handled on the next FixedUpdate, exactly like one read from the
        /// socket.
        /// </summary>
        public void SetNewRecPackage(EByte pkg)
        {
            receive_queue.Enqueue(pkg);
        }

        void Update()
        {
            // For example, a deltaTime of 0.0167 s is stored as 16.
            deltaTimeList.Add((int)(Time.deltaTime * 1000f));
            if (deltaTimeList.Count > 10)
            {
                deltaTimeList.RemoveAt(0);
            }
            // Once a full second has accumulated, this frame runs Heartbeat instead of adding
            // time, and the counter restarts at zero.
            if (timeCnt < 1f)
            {
                timeCnt += Time.deltaTime;
            }
            else
            {
                Heartbeat();
                timeCnt = 0f;
            }
            JudgeDisConnection();
        }

        void JudgeDisConnection()
        {
            // Nothing happens when there is no socket and no pending attempt, or after Disconnect.
            if ((game_socket == null && !tryConnect) || dontReconnect)
            {
                return;
            }
            if (game_socket == null || !socketConnect)
            {
                // When a logged-in link drops, stale packages are discarded and Lua resets game
                // data; clearing isLogin makes this happen once per drop.
                if (isLogin)
                {
                    receive_queue.Clear();
                    isLogin = false;
                    LuaManager.CallFunction("CSCall_ResetGameData");
                }
                if (tryConnect)
                {
                    if (socket_error)
                    {
                        Debug.LogError("socket connect faild time = " + (int)(DateTime.Now.Ticks % 10000L));
                        socket_error = false;
                        TcpConnect(server_address, server_port);
                    }
                }
                // Reconnect is signalled when no attempt is pending, or when an earlier connect on
                // this attempt succeeded.
                if (!tryConnect || tcpReco)
                {
                    ServerReconnect();
                }
            }
            else if (tryConnect)
            {
                tryConnect = false;
                connectTime = 0f;
                Debug.LogError("socket connect success time = " + (int)(DateTime.Now.Ticks % 10000L));
                LuaManager.CallFunction("CSCall_SocketConnectSuccess");
                SendUpdate();
            }
            // Retries after socket_error do not reset connectTime, so the 15-second limit covers
            // the whole attempt; on expiry the thread is aborted and Lua is told.
            if (tryConnect)
            {
                connectTime += Time.deltaTime;
                if (connectTime > 15f)
                {
                    tryConnect = false;
                    if (receive_thread != null)
                    {
                        receive_thread.Abort();
                        receive_thread = null;
                    }
                    connectTime = 0f;
                    LuaManager.CallFunction("CSCall_SocketConnectFaild");
                }
            }
        }

        /// <summary>
        /// While the link is down, this calls Lua with a count of 1 on every frame in which
        /// JudgeDisConnection reaches it.
        /// </summary>
        void ServerReconnect()
        {
            reConnected = 1;
            if (game_socket == null || !socketConnect)
            {
                if (reConnected > 0)
                {
                    LuaManager.CallFunction("CSCall_SocketReconnect", reConnected);
                    reConnected = 0;
                }
            }
        }

        /// <summary>
        /// Passing true opens an attempt window and re-enables reconnect handling; passing false
        /// only clears tryConnect.
        /// </summary>
        public void TryConnectServer(bool trying = true)
        {
            tryConnect = trying;
            if (tryConnect)
            {
                dontReconnect = false;
                tcpReco = false;
            }
        }

        public void TcpConnect(string address, int port)
        {
            AddressFamily family = AddressFamily.InterNetwork;
            // The address and port are kept so JudgeDisConnection can retry after a connect error.
            server_address = address;
            server_port = port;
            Socket old_socket = game_socket;
            game_socket = new Socket(family, SocketType.Stream, ProtocolType.Tcp);
            // NoDelay disables Nagle batching, so small packets are sent without waiting.
            game_socket.SetSocketOption(SocketOptionLevel.Tcp, SocketOptionName.NoDelay, true);
            if (receive_thread != null)
            {
                receive_thread.Abort();
                receive_thread = null;
            }
            // Closed once its receive thread is stopped, so that thread does not close the new socket in its place.
            if (old_socket != null)
            {
                old_socket.Close();
            }
            Debug.LogError("socket connect start time = " + (int)(DateTime.Now.Ticks % 10000L));
            // Connect blocks, so it runs on this thread rather than in Update.
            receive_thread = new Thread(() => {
                try
                {
                    game_socket.Connect(server_address, server_port);
                }
                catch
                {
                    socket_error = true;
                }
                Debug.Log(socketConnect);
                // Success is judged by Connected, not by the absence of an exception.
                if (game_socket != null && game_socket.Connected)
                {
                    Debug.Log("socket 连接 成功");
                    tcpReco = true;
                    socketConnect = true;
                }
                try
                {
                    // Each frame is a 2-byte little-endian length followed by the body; for
                    // example, head bytes 0x10, 0x02 give 16 | 2 << 8 = 528 bytes.
                    while (game_socket != null && game_socket.Connected)
                    {
                        byte[] head = new byte[2];
                        if (!ReceiveFully(head))
                        {
                            break;
                        }
                        int length = head[0] & 255 | head[1] << 8;
                        // A length of 0 makes an empty body, which ReceiveFully accepts at once
                        // and which is still enqueued.
                        byte[] body = new byte[length];
                        if (!ReceiveFully(body))
                        {
                            break;
                        }
                        receive_queue.Enqueue(new EByte(body));
                    }
                }
                catch (Exception)
                {
                }
                // Closing here clears socketConnect, which is how JudgeDisConnection learns that
                // the link ended.
                if (socketConnect)
                {
                    SocketClose();
                }
            });
            // A background thread does not keep the process alive on exit.
            receive_thread.IsBackground = true;
            receive_thread.Start();
        }

        /// <summary>
        /// Receive may return fewer bytes than requested, so this loops until the buffer is full;
        /// for example, a 528-byte body can arrive as 500 + 28. A return of 0 means the peer closed
        /// the connection, and the method returns false.
        /// </summary>
        bool ReceiveFully(byte[] buffer)
        {
            int received = 0;
            while (received < buffer.Length)
            {
                int count = game_socket.Receive(buffer, received, buffer.Length - received, SocketFlags.None);
                if (count == 0)
                {
                    return false;
                }
                received += count;
            }
            return true;
        }

        /// <summary>
        /// BeginSend gets no callback, so only exceptions thrown synchronously here mark the link
        /// as down.
        /// </summary>
        public void SendPackage(byte[] data)
        {
            if (!socketConnect)
            {
                Debug.LogError("socket被关闭");
                LuaManager.CallFunction("CSCall_SocketClosed");
                return;
            }
            try
            {
                game_socket.BeginSend(data, 0, data.Length, SocketFlags.None, null, null);
            }
            catch (Exception)
            {
                Debug.LogError("socket连接错误");
                socketConnect = false;
            }
        }

        /// <summary>
        /// dontReconnect makes JudgeDisConnection ignore the closed link until
        /// TryConnectServer(true) is called.
        /// </summary>
        public void Disconnect()
        {
            Debug.LogError("SocketDisconnect");
            dontReconnect = true;
            SocketClose();
        }

        public void SocketClose()
        {
            Debug.LogError("close");
            if (game_socket != null)
            {
                game_socket.Close();
            }
            socketConnect = false;
        }

        /// <summary>
        /// If a reply has been outstanding for 10 s or more, the socket is closed; otherwise a new
        /// heartbeat is sent once more than 3 s have passed since the last reply. For example, with
        /// a reply at t=100, the next send happens at the first tick after t=103.
        /// </summary>
        void Heartbeat()
        {
            if (game_socket == null)
            {
                return;
            }
            if (pingSended)
            {
                if (Time.realtimeSinceStartup - timeStampInSendHeartBeat >= 10d)
                {
                    SocketClose();
                }
                return;
            }
            if (Time.realtimeSinceStartup - timeStampInReceiveHeartBeat > 3d)
            {
                SendUpdate();
            }
        }

        /// <summary>
        /// Lua builds and sends the heartbeat package; only the send time is recorded here.
        /// </summary>
        void SendUpdate()
        {
            if (game_socket != null && socketConnect)
            {
                Util.CallFunction("CSCall_SendHeartBeatPackage");
                pingSended = true;
                timeStampInSendHeartBeat = Time.realtimeSinceStartup;
            }
        }

        void ReceivePingPackage()
        {
            pingSended = false;
            timeStampInReceiveHeartBeat = Time.realtimeSinceStartup;
            // This is the round trip in milliseconds; for example, a send at 50.00 s and a reply
            // at 50.12 s give 120.
            gamePing = (int)((timeStampInReceiveHeartBeat - timeStampInSendHeartBeat) * 1000d);
            Util.CallFunction("CSCall_HeartBeat");
        }

        /// <summary>
        /// Counts calls; after more than 20 calls, every call checks reachability, and nc_cooldown
        /// counts calls down toward a socket-error report.
        /// </summary>
        void CheckNet()
        {
            nc_count++;
            if (nc_cooldown > 0)
            {
                nc_cooldown--;
            }
            if (nc_cooldown <= 0)
            {
                NotReachableConnectTimeOut();
            }
            if (nc_count > 20)
            {
                NetReachableCheck();
            }
            if (networkConnectCheck && !networkConnectCheckTimeOut)
            {
                nc_cooldown = -1;
                networkConnectCheck = false;
            }
        }

        /// <summary>
        /// When the device reports no network and no check is running, this ends connect attempts,
        /// closes a live socket and starts a 10-call cooldown.
        /// </summary>
        void NetReachableCheck()
        {
            if (Application.internetReachability == NetworkReachability.NotReachable && !networkConnectCheck)
            {
                if (game_socket != null && socketConnect)
                {
                    TryConnectServer(false);
                    Debug.LogError("game_socket.close");
                    SocketClose();
                }
                networkConnectCheckTimeOut = false;
                nc_cooldown = 10;
                networkConnectCheck = true;
            }
        }

        void NotReachableConnectTimeOut()
        {
            networkConnectCheckTimeOut = true;
            LuaManager.CallFunction("CSCall_SocketError");
        }

        /// <summary>
        /// Closes a connected socket when the component is destroyed.
        /// </summary>
        void OnDestroy()
        {
            if (game_socket == null)
            {
                return;
            }
            if (socketConnect)
            {
                SocketClose();
            }
        }
    }
}
