/*
 * TCP client that connects with a blocking call, reads length-prefixed packets on a dedicated
 * thread and hands them to Lua from Update. Initialize or ReInitialize calls TryConnect, which
 * opens a new socket and then starts the receive thread. That thread keeps invoking OnReceive,
 * which TcpNetWork wires to ReceiveStream, and ReceiveStream fills the synchronized receiveQueue.
 * Update drains one packet per call and also runs Reconnect. Reconnection runs on a Timer event
 * keyed by this client's guid, and Close with stop set cancels it and blocks new attempts until
 * ReInitialize.
 */
using UnityEngine;
using System.Collections;
using System.Net.Sockets;
using Framework.Logger;
using System.Collections.Generic;
using System.Threading;
using System;
using Assets.Script.Net.pb;
using Framework.Helper;

namespace Framework.Net
{
    public class SocketClient
    {
        public Socket socket;
        public string host;
        public int port;
        public NetStatus status = NetStatus.Default;

        public Callback OnConnectSuccess;
        public Callback OnConnectFiled;
        public Callback OnDisconnect;
        public Callback OnReceive;
        public Callback OnReconnectField;

        public Callback<NetStatus> OnStatusChange;

        private Thread thread;
        private bool reconnecting = false;//标识是否正在重连
        /// <summary>
        /// Counts timer ticks in the current reconnect sequence; a successful connect or
        /// ReInitialize resets it to 0.
        /// </summary>
        private int retry = 0;
        /// <summary>
        /// Key for this client's reconnect timer event, newly generated by each Initialize.
        /// </summary>
        private string guid;
        /// <summary>
        /// 收到的数据队列
        /// </summary>
        private Queue receiveQueue = Queue.Synchronized(new Queue());

        public bool isConnect
        {
            get
            {
                // False once Close has swapped the socket out for null.
                return socket != null && socket.Connected;
            }

        }

        public void Initialize(string host, int port)
        {
            this.host = host;
            this.port = port;
            reconnecting = false;
            guid = Guid.NewGuid().ToString("N");
            TryConnect();
        }

        /// <summary>
        /// Clears both reconnect flags, so a client stopped with Close(true) can connect and
        /// reconnect again.
        /// </summary>
        public void ReInitialize()
        {
            reconnecting = false;
            retry = 0;
            TryConnect();
        }

        public void TryConnect()
        {
            // Returns before touching the socket or thread while connected, so a timer tick after
            // a successful reconnect does nothing.
            if (isConnect) return;

            if (Connect())
            {
                reconnecting = false;
                retry = 0;
                SetStatus(NetStatus.Login);
                // The reconnect timer is cancelled here only when a success handler is attached.
                if (OnConnectSuccess != null) { OnConnectSuccess(); Framework.Helper.Timer.RemoveTimerEvent(guid); }
            }
            else
            {
                UnityEngine.Debug.LogError("连接失败");
                if (OnConnectFiled != null) OnConnectFiled();
            }
            // Runs after a failed connect too; the new thread's loop then exits at once because
            // isConnect is false.
            Receive();
        }

        public void SetStatus(NetStatus status)
        {
            // Handlers run before the field changes, so reading status inside them yields the
            // previous value.
            if (OnStatusChange != null) OnStatusChange(status);
            this.status = status;
        }

        public bool Connect()
        {
            // A fresh socket for each attempt; NoDelay turns off Nagle batching so small packets
            // go out without waiting.
            socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            socket.SetSocketOption(SocketOptionLevel.Tcp, SocketOptionName.NoDelay, true);
            try
            {
                // Blocks the calling thread until the connection succeeds or fails; any exception
                // counts as failure.
                socket.Connect(host, port);
            }
            catch (System.Exception ex)
            {
                Debugger.LogError(ex.ToString());
                return false;
            }
            return true;
        }

        public void Reconnect()
        {
            // A login from another place suppresses automatic reconnection entirely.
            if (status == NetStatus.OtherPlacesLogin) return;

            if (Application.internetReachability == NetworkReachability.NotReachable && isConnect)
            {
                // With no network but a socket still reporting Connected, closing it sends control
                // into the reconnect branch below.
                socket.Close();
            }
            if (!isConnect && !reconnecting)
            {
                if (OnDisconnect != null) OnDisconnect();
                // Set before the timer starts so later Update calls don't start a second sequence;
                // it stays set if every retry fails.
                reconnecting = true;
                Framework.Helper.Timer.RemoveTimerEvent(guid);
                Framework.Helper.Timer.AddTimerEvent(guid, 1, 4, 3, () =>
                {
                    retry++;
                    UnityEngine.Debug.LogError("ReConnect retry" + retry);
                    // Starting from retry 0, ticks 1 to 3 try to connect and tick 4 reports
                    // failure through OnReconnectField instead.
                    if (retry == 4)
                    {
                        if (OnReconnectField != null) OnReconnectField();
                        return;
                    }
                    TryConnect();
                });
            }
        }

        /// <summary>
        /// Starts the same retry timer without Reconnect's checks: it neither fires OnDisconnect
        /// nor sets reconnecting, and retry continues from its current value.
        /// </summary>
        public void TimerReconnect()
        {

            Framework.Helper.Timer.RemoveTimerEvent(guid);
            Framework.Helper.Timer.AddTimerEvent(guid, 1, 4, 3, () =>
            {
                retry++;
                UnityEngine.Debug.LogError("ReConnect retry" + retry);
                if (retry == 4)
                {
                    if (OnReconnectField != null) OnReconnectField();
                    return;
                }
                TryConnect();
            });
        }

        public void Receive()
        {
            Callback threadStart = () =>
              {
                  // Loops while connected; with OnReceive wired to ReceiveStream, each call blocks
                  // reading packets until the socket closes.
                  while (isConnect)
                  {
                      if (OnReceive != null) OnReceive();
                  }
              };
            if (thread != null)
            {
                // Aborts any previous receive thread first, so only the new thread reads the
                // socket.
                thread.Abort();
                thread = null;
            }
            thread = new Thread(()=> { threadStart(); });
            thread.IsBackground = false;
            thread.Start();
        }

        public void Update()
        {
            // Runs on every call, so a dropped connection is noticed here rather than on the
            // receive thread.
            Reconnect();
            /*处理 协议 */
            if (receiveQueue.Count > 0)
            {
                // One packet per call; the queue is synchronized because the receive thread fills
                // it at the same time.
                Packet packet = (Packet)receiveQueue.Dequeue();

                LuaFramework.Util.CallFunction("CSCall_ParseFrom", packet.packet_id, packet.body);
            }
        }

        //接受
        public void ReceiveStream()
        {
            try
            {
                while (isConnect)
                {
                    // Fixed 12-byte header, read in a loop because Receive may return fewer bytes
                    // than requested.
                    const int head_len = 12;
                    byte[] head_bytes = new byte[head_len];
                    int offset = 0;
                    while (offset < head_len)
                    {
                        int recv = socket.Receive(head_bytes, offset, head_bytes.Length - offset, SocketFlags.None);
                        // A zero-byte read means the peer closed the connection.
                        if (recv == 0) { if (isConnect) Close(); return; }
                        offset += recv;
                    }
                    Common.ArryToHead(head_bytes, head_len);
                    //包体长度
                    byte[] body_len_bytes = new byte[2];
                    // Body length sits in header bytes 6 and 7.
                    System.Array.Copy(head_bytes, 6, body_len_bytes, 0, 2);
                    int body_len = Common.GetContentSize(body_len_bytes);

                    byte[] body_bytes = new byte[body_len];
                    offset = 0;
                    // An empty body skips reading and still produces a packet.
                    while (body_len > 0 && offset < body_len)
                    {
                        int recv = socket.Receive(body_bytes, offset, body_bytes.Length - offset, SocketFlags.None);
                        if (recv == 0) { if (isConnect) Close(); return; }
                        offset += recv;
                    }
                    Packet packet = new Packet(head_bytes, body_bytes);
                    // Lua is called later from Update, not from this thread.
                    receiveQueue.Enqueue(packet);
                }
            }
            catch (System.Exception ex)
            {
                UnityEngine.Debug.LogError(ex);
                Close();
            }
            if (isConnect) Close();
        }

        public byte[] ReceiveStream(int body_len)
        {
            int total = 0;
            int recv = 0;
            byte[] bytes = new byte[body_len];
            while (total < body_len)
            {
                // Fills the buffer from where the last read stopped until body_len bytes have
                // arrived.
                recv = socket.Receive(bytes, total, body_len - total, SocketFlags.None);
                total += recv;
                if (recv == 0)
                {
                    Close();
                }
            }
            return bytes;
        }

        public void Send(byte[] bytes)
        {
            if (!isConnect) return;
            if (bytes.Length == 0) return;
            // Asynchronous send; calls while disconnected or with an empty array are dropped
            // above, and completion is collected in AsycCallBack.
            socket.BeginSend(bytes, 0, bytes.Length, 0, new AsyncCallback(AsycCallBack), null);
        }

        private void AsycCallBack(System.IAsyncResult result)
        {
            int send = socket.EndSend(result);
        }

        /// <summary>
        /// stop: closed by its owner, so no reconnect follows until ReInitialize.
        /// </summary>
        public void Close(bool stop = false)
        {
            if (stop)
            {
                reconnecting = true;
                Framework.Helper.Timer.RemoveTimerEvent(guid);
            }
            // Dropped as well as closed: a closed socket can still report Connected once a Receive it cut short returns.
            Socket closing = Interlocked.Exchange(ref socket, null);
            if (closing != null)
            {
                UnityEngine.Debug.Log("close ");
                // Only the caller that actually took the socket gets here, so concurrent Close
                // calls change status and close once.
                SetStatus(NetStatus.Default);
                closing.Close();
            }
        }
    }
}
