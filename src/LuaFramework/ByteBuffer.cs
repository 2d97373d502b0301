namespace LuaFramework
{
    /// <summary>
    /// A socket message body, handed with its command to Lua (Network.OnSocket) by SocketCommand.
    /// </summary>
    public class ByteBuffer
    {
    }
}
