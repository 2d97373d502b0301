-- Called by name from SocketManager (2-byte framed EByte packets) and TcpNetWork (12-byte-head packets). Each hands
-- on to Network.OnSocket(key, data): a packet's protocol byte or id with the packet, or 101 connected, 102 lost/failed.
local address, port

local function sm()
    return LuaFramework.LuaHelper.GetSocketManager()
end

function CSCall_PackageReceive(pkg)
    Network.OnSocket(pkg:ReadByte(), pkg)
end

function CSCall_ParseFrom(id, body)
    Network.OnSocket(id, body)
end

-- Keeps the server's address, so that a reconnect goes back to it.
function CSCall_SocketConnectSuccess()
    local ep = sm().game_socket.RemoteEndPoint
    address, port = ep.Address:ToString(), ep.Port
    Network.OnSocket(101)
end

function CSCall_OnConnectSuccess()
    Network.OnSocket(101)
end

function CSCall_SocketConnectFaild()
    Network.OnSocket(102)
end
CSCall_SocketClosed, CSCall_SocketError = CSCall_SocketConnectFaild, CSCall_SocketConnectFaild

function CSCall_SocketReconnect(n)
    Network.OnSocket(102)
    if not address then
        return
    end
    sm():TryConnectServer(true)
    sm():TcpConnect(address, port)
end

-- No game data is kept on this side.
function CSCall_ResetGameData()
end

-- The heartbeat is protocol 20, framed as EByte.Package frames it: length, salt (0), protocol.
function CSCall_SendHeartBeatPackage()
    sm():SendPackage(string.pack("<i2BB", 2, 0, 20))
end

-- SocketManager has measured gamePing; the reply itself reached Network.OnSocket as protocol 20.
function CSCall_HeartBeat()
end
