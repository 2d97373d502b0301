using System.IO;
using System.Text;

namespace LuaFramework
{
    /// <summary>
    /// A socket message body for Lua (Network.OnSocket): ints little-endian, strings as int length + UTF-8.
    /// </summary>
    public class ByteBuffer
    {
        private MemoryStream stream;

        public ByteBuffer()
        {
            stream = new MemoryStream();
        }

        public ByteBuffer(byte[] data)
        {
            stream = new MemoryStream(data);
        }

        public void WriteInt(int v)
        {
            new BinaryWriter(stream).Write(v);
        }

        public void WriteString(string v)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(v);
            WriteInt(bytes.Length);
            stream.Write(bytes, 0, bytes.Length);
        }

        public int ReadInt()
        {
            return new BinaryReader(stream).ReadInt32();
        }

        public string ReadString()
        {
            int length = ReadInt();
            return Encoding.UTF8.GetString(new BinaryReader(stream).ReadBytes(length));
        }

        public byte[] ToBytes()
        {
            return stream.ToArray();
        }
    }
}
