/*
 * Owns one SocketClient and routes its connection events to Lua functions; connect failure,
 * disconnect and reconnect failure all report through CSCall_SocketConnectFaild. Initialize
 * creates the client and connects. Update forwards to the client's Update so queued packets reach
 * Lua. Close detaches the handlers and stops the client until ReInitialize.
 */
using UnityEngine;
using System.Collections;
using Framework.Logger;
using System.Collections.Generic;
using Assets.Script.Net.pb;
using Framework.Helper;

namespace Framework.Net
{
    /// <summary>
    /// Network 网络业务类
    /// </summary>
    public class TcpNetWork : Manager
    {

        public SocketClient socket;

        public string tocken;
        public bool firstHandshake = false;

        /// <summary>
        /// 收到的消息队列
        /// </summary>
        public Queue recQueue = Queue.Synchronized(new Queue());
        /// <summary>
        /// 发送的消息队列
        /// </summary>
        public Queue SendQueue = Queue.Synchronized(new Queue());

        public void Tsend(byte[] bytes)
        {
            socket.Send(bytes);
        }

        public void Initialize(string host, int port)
        {
            // Each call makes a new client; an earlier one is not closed here.
            socket = new SocketClient();
            socket.OnConnectSuccess += OnConnectSuccess;
            socket.OnConnectFiled += OnConnectField;
            socket.OnDisconnect += OnDisconnect;
            socket.OnReceive += OnReceive;
            socket.OnReconnectField += OnReconnectField;
            socket.Initialize(host, port);
        }

        public void ReInitialize()
        {
            // Handlers are cleared before re-adding so each fires once, rather than piling up
            // duplicates across ReInitialize calls.
            socket.OnConnectSuccess = null;
            socket.OnConnectFiled = null;
            socket.OnDisconnect = null;
            socket.OnReceive = null;
            socket.OnReconnectField = null;


            socket.OnConnectSuccess += OnConnectSuccess;
            socket.OnConnectFiled += OnConnectField;
            socket.OnDisconnect += OnDisconnect;
            socket.OnReceive += OnReceive;
            socket.OnReconnectField += OnReconnectField;
            socket.ReInitialize();
        }

        public void OnConnectSuccess()
        {
            Debugger.Log("连接成功 OnConnectSuccess ");
            LuaFramework.Util.CallFunction("CSCall_OnConnectSuccess");
        }

        public void OnConnectField()
        {
            Debugger.Log("连接失败 OnConnectField ");
            LuaFramework.Util.CallFunction("CSCall_SocketConnectFaild");
        }

        public void OnDisconnect()
        {
            Debugger.Log("连接断开 OnDisconnect");
            LuaFramework.Util.CallFunction("CSCall_SocketConnectFaild");
        }

        public void OnReconnectField()
        {
            Debugger.Log("重连失败 OnConnectField ");
            LuaFramework.Util.CallFunction("CSCall_SocketConnectFaild");
        }

        /// <summary>
        /// Runs on the socket's receive thread, not the main thread; ReceiveStream blocks until the
        /// connection ends.
        /// </summary>
        public void OnReceive()
        {
            socket.ReceiveStream();
        }

        private void SendHandShake()
        {
            Debugger.Log("SendHandShake ");
            Binary bin = new Binary();
            // Asks Binary not to use network byte order for the value written next.
            bin.networkOrder = false;
            bin.WriteInt(537006886);
            socket.Send(bin.Bytes());
        }

        private void SendGate()
        {
        }

        private void SendLogin()
        {
        }

        /// <summary>
        /// 接受消息队列 并处理
        /// </summary>
        public void Update()
        {
            // Does nothing until Initialize has created the client.
            if(socket!=null)
            socket.Update();

        }

        public void Close()
        {
            if (socket != null) {
                // Detaches the Lua-facing handlers before the stopping Close, which cancels the
                // retry timer and keeps Reconnect from starting until ReInitialize.
                socket.OnConnectSuccess = null;
                socket.OnConnectFiled = null;
                socket.OnDisconnect = null;
                socket.OnReceive = null;
                socket.Close(true);
            }
        }

        public void OnGUI()
        {
        }


    }
}
