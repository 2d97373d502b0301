/*
 * Handles dispatched socket messages by passing the command id and buffer from a KeyValuePair<int,
 * ByteBuffer> body to Util.CallMethod with Network and OnSocket; a null body is ignored.
 */
using System.Collections.Generic;
using LuaFramework;
using UnityEngine;

public class SocketCommand : ControllerCommand
{
    public SocketCommand()
    {
    }

    public override void Execute(IMessage message)
    {
        object msgObj = message.Body;
        if (msgObj == null)
        {
            return;
        }
        // A body of any other type throws InvalidCastException here.
        KeyValuePair<int, ByteBuffer> msg = (KeyValuePair<int, ByteBuffer>) msgObj;
        int cmd = msg.Key;
        Util.CallMethod("Network", "OnSocket", cmd, msg.Value);
    }
}
