-- Socket messages: SocketCommand (the DispatchMessage command) calls Network.OnSocket(cmd, ByteBuffer).
Network = {}

function Network.OnSocket(key, data)
    print("Network.OnSocket", key)
end
