/*
 * Builds and parses little-endian binary packets on a growable in-memory stream, and offers static
 * helpers for GZip decompression and DES encryption. An outgoing packet starts from the protocol
 * constructor, which reserves a length field, a salt byte and the protocol byte. Chained Write
 * calls then append fields, and Package fills in the length and salt and shifts every byte from
 * the protocol onward by the salt. Incoming data is wrapped with the byte-array constructor and
 * read field by field in the order it was written. Reads and writes share one position, and floats
 * are the only numbers stored big-endian.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;

public class EByte
{
    // 加密盐值
    static int last_seed = 0;

    // 加密盐随机数生成器
    static readonly RandomNumberGenerator seed_rng = RandomNumberGenerator.Create();

    // DES密钥
    static byte[] DES_KEY = { 0, 0, 0, 0, 0, 0, 0, 0 };
    /// <summary>
    /// DESEncrypt and DESDecrypt both use this key and IV pair, so data only decrypts with the pair
    /// it was encrypted with.
    /// </summary>
    static byte[] DES_IV = { 0x1, 0x2, 0x3, 0x4, 0x5, 0x6, 0x7, 0x8 };

    /// <summary>
    /// One stream serves both writing and reading, and its Position is the cursor for both, so
    /// mixing reads and writes on one instance moves the same pointer.
    /// </summary>
    MemoryStream ms;

    public EByte()
    {
        ms = new MemoryStream();
    }

    /// <summary>
    /// Header layout: bytes 0-1 are the length (0 until Package), byte 2 is the salt, and byte 3 is
    /// the protocol, so the payload starts at offset 4. capacity only pre-sizes the buffer, which
    /// still grows.
    /// </summary>
    public EByte(byte protocol, int capacity = 64)
    {
        ms = new MemoryStream(capacity);
        WriteShort(0);          // 包长度
        WriteByte(0);           // 加密盐
        WriteByte(protocol);    // 协议号
    }

    // 静态方法

    public static EByte EByteNew() { return new EByte(); }

    public static EByte EByteNew(byte protocol, int capacity = 64) { return new EByte(protocol, capacity); }

    public static EByte EByteNew(byte[] data) { return new EByte(data); }

    /// <summary>
    /// 加压资源文件使用，只包含数据段
    /// </summary>
    public EByte(byte[] data)
    {
        // The stream wraps the caller's array at a fixed size and assumes no header. Writes change
        // that array in place and cannot extend past data.Length.
        ms = new MemoryStream(data);
        setPosition(0);
    }

    /// <summary>
    /// Moves the cursor only: contents and Length stay, so writing after Reset overwrites existing
    /// bytes instead of starting empty.
    /// </summary>
    public void Reset()
    {
        setPosition(0);
    }

    // 写方法

    public EByte WriteByte(byte b)
    {
        ms.WriteByte(b);
        return this;
    }

    public EByte WriteBytes(byte[] data)
    {
        ms.Write(data, 0, data.Length);
        return this;
    }

    /// <summary>
    /// Low byte first, so 300 (0x012C) is written as 0x2C then 0x01.
    /// </summary>
    public EByte WriteShort(short s)
    {
        ms.WriteByte((byte)(s >> 0));
        ms.WriteByte((byte)(s >> 8));
        return this;
    }

    /// <summary>
    /// Lowest byte first, so 513 becomes 01 02 00 00.
    /// </summary>
    public EByte WriteInt(int i)
    {
        ms.WriteByte((byte)(i >> 0));
        ms.WriteByte((byte)(i >> 8));
        ms.WriteByte((byte)(i >> 16));
        ms.WriteByte((byte)(i >> 24));
        return this;
    }

    /// <summary>
    /// Bytes are reversed on little-endian hosts, so floats go out big-endian, unlike shorts and
    /// ints; ReadFloat undoes the same reversal.
    /// </summary>
    public EByte WriteFloat(float f)
    {
        byte[] floatBuffer = BitConverter.GetBytes(f);
        if (BitConverter.IsLittleEndian)
        {
            Array.Reverse(floatBuffer);
        }
        ms.Write(floatBuffer, 0, floatBuffer.Length);
        return this;
    }

    /// <summary>
    /// Null is written as an empty array: a 4-byte count of 0 and no elements, the same prefix
    /// ReadByteArray expects.
    /// </summary>
    public EByte WriteByteArray(List<byte> bytes)
    {
        if (bytes == null)
        {
            bytes = new List<byte>();
        }

        WriteInt(bytes.Count);

        for (int i = 0; i < bytes.Count; i++)
        {
            WriteByte(bytes[i]);
        }
        return this;
    }

    public EByte WriteByteArray(byte[] bytes)
    {
        if (bytes == null)
        {
            bytes = new byte[0];
        }

        WriteInt(bytes.Length);

        for (int i = 0; i < bytes.Length; i++)
        {
            WriteByte(bytes[i]);
        }
        return this;
    }

    /// <summary>
    /// Same format as the byte version, but each element is a 4-byte little-endian int, matching
    /// ReadIntArray.
    /// </summary>
    public EByte WriteIntArray(List<int> ints)
    {
        if (ints == null)
        {
            ints = new List<int>();
        }

        WriteInt(ints.Count);

        for (int i = 0; i < ints.Count; i++)
        {
            WriteInt(ints[i]);
        }
        return this;
    }

    public EByte WriteIntArray(int[] ints)
    {
        if (ints == null)
        {
            ints = new int[0];
        }

        WriteInt(ints.Length);

        for (int i = 0; i < ints.Length; i++)
        {
            WriteInt(ints[i]);
        }
        return this;
    }

    /// <summary>
    /// The prefix is the UTF-8 byte count, not the character count, and a count above 32767 wraps
    /// negative in the short cast. A null string throws from GetBytes instead of being written
    /// empty.
    /// </summary>
    public EByte WriteString(string s)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(s);
        WriteShort((short)bytes.Length);
        WriteBytes(bytes);
        return this;
    }

    // 读方法

    /// <summary>
    /// 设置流指针
    /// </summary>
    /// <param name="position"></param>
    public void setPosition(int position)
    {
        ms.Position = position;
    }

    /// <summary>
    /// 获取流指针
    /// </summary>
    /// <returns></returns>
    public int getPosition()
    {
        return (int)ms.Position;
    }

    /// <summary>
    /// 判断流是否读完
    /// </summary>
    /// <returns></returns>
    public bool isEnd()
    {
        return ms.Position >= ms.Length;
    }

    /// <summary>
    /// At end of stream the underlying -1 casts to 255, so the value alone cannot signal the end;
    /// isEnd can.
    /// </summary>
    public byte ReadByte()
    {
        return (byte)ms.ReadByte();
    }

    public short ReadShort()
    {
        return (short)((ms.ReadByte() & 0xFF) | (ms.ReadByte() << 8));
    }

    /// <summary>
    /// Reassembles four bytes low-first: 01 02 00 00 gives 1 + 2*256 = 513. Each byte is masked, so
    /// a read past the end contributes 0xFF.
    /// </summary>
    public int ReadInt()
    {
        return ((ms.ReadByte() & 0xFF) << 0) | ((ms.ReadByte() & 0xFF) << 8) | ((ms.ReadByte() & 0xFF) << 16) | ((ms.ReadByte() & 0xFF) << 24);
    }

    /// <summary>
    /// Bytes are read in stream order and reversed on little-endian hosts to undo WriteFloat's
    /// big-endian layout before BitConverter decodes them.
    /// </summary>
    public float ReadFloat()
    {
        byte b1 = (byte)ms.ReadByte();
        byte b2 = (byte)ms.ReadByte();
        byte b3 = (byte)ms.ReadByte();
        byte b4 = (byte)ms.ReadByte();

        byte[] rbuf = new byte[] { b1, b2, b3, b4 };

        if (BitConverter.IsLittleEndian)
        {
            rbuf[0] = b4;
            rbuf[1] = b3;
            rbuf[2] = b2;
            rbuf[3] = b1;
        }

        return BitConverter.ToSingle(rbuf, 0);
    }

    public string ReadString()
    {
        short len = ReadShort();
        byte[] bytes = new byte[len];
        ms.Read(bytes, 0, bytes.Length);
        return Encoding.UTF8.GetString(bytes);
    }

    /// <summary>
    /// The length comes from a 4-byte prefix, and a negative value from malformed data makes the
    /// allocation throw.
    /// </summary>
    public byte[] ReadByteArray()
    {
        int length = ReadInt();
        byte[] bytes = new byte[length];

        ms.Read(bytes, 0, bytes.Length);

        return bytes;
    }

    public int[] ReadIntArray()
    {
        int length = ReadInt();

        int[] ints = new int[length];

        for (int i = 0; i < length; i++)
        {
            ints[i] = ReadInt();
        }
        return ints;
    }

    /// <summary>
    /// Copies the whole stream regardless of Position, including the header if there is one.
    /// </summary>
    public byte[] Bytes() { return ms.ToArray(); }

    /// <summary>
    /// 包装发送数据包
    /// </summary>
    public byte[] Package()
    {
        // 序列化流
        byte[] bytes = ms.ToArray();

        // 重置stream位置
        ms.Position = 0;

        // 写入数据长度
        WriteShort((short)(bytes.Length - 2));

        // 生成随机加密盐
        byte[] seedBuffer = new byte[1];
        // The length field now holds the total size minus its own 2 bytes: a 4-byte header plus
        // one int is 8 bytes, so it stores 6. The salt is one random byte, 0 to 255.
        seed_rng.GetBytes(seedBuffer);
        int seed = seedBuffer[0];
        while (seed == last_seed)
        {
            seed_rng.GetBytes(seedBuffer);
            seed = seedBuffer[0];
        }
        last_seed = seed;

        // 写入加密盐
        WriteByte((byte)seed);

        // 加密数据
        for (int i = 3; i < bytes.Length; i++)
        {
            // Reads from the snapshot taken before rewriting, so each source byte is the unshifted
            // one. Each stored byte is the original plus the salt, mod 256: 250 + 10 stores 4.
            // Length is unchanged, and the salt byte at offset 2 is left as written.
            WriteByte((byte)(bytes[i] + seed));
        }

        // 返回数据
        return ms.ToArray();
    }

    /// <summary>
    /// Lists every byte as comma-separated decimals, such as 1,2,3, by reading from 0 to Length.
    /// The saved position is restored afterwards so pending reads or writes are unaffected.
    /// </summary>
    public override string ToString()
    {
        int seek = (int)ms.Position;

        ms.Position = 0;
        string s = string.Empty;

        for (int i = 0; i < ms.Length; i++)
        {
            s += ReadByte().ToString();
            if (i + 1 < ms.Length)
            {
                s += ",";
            }
        }

        ms.Position = seek;

        return s;
    }

    /// <summary>
    /// 关闭流
    /// </summary>
    public void Free()
    {
        // After Close, any read, write or position access on this instance throws.
        ms.Close();
    }

    /// <summary>
    /// GZip解压数据
    /// </summary>
    public static byte[] Uncompress(byte[] zippedData)
    {
        // Reads the decompressed data in 1024-byte blocks until Read returns 0. Closing the
        // GZipStream also closes the input stream it wraps.
        MemoryStream ms = new MemoryStream(zippedData);
        GZipStream gzip = new GZipStream(ms, CompressionMode.Decompress);
        MemoryStream outBuffer = new MemoryStream();
        byte[] block = new byte[1024];
        while (true)
        {
            int bytesRead = gzip.Read(block, 0, block.Length);
            if (bytesRead <= 0)
                break;
            else
                outBuffer.Write(block, 0, bytesRead);
        }
        gzip.Close();
        return outBuffer.ToArray();
    }

    /// <summary>
    /// DES加密
    /// </summary>
    public static byte[] DESEncrypt(byte[] src)
    {
        // Flushing the final block adds padding, so the output is a multiple of 8 bytes, and at
        // least 8 even for empty input.
        DESCryptoServiceProvider des_crypt_provider = new DESCryptoServiceProvider();

        using (MemoryStream ms_in = new MemoryStream())
        {
            using (CryptoStream sw_enc = new CryptoStream(ms_in, des_crypt_provider.CreateEncryptor(DES_KEY, DES_IV), CryptoStreamMode.Write))
            {
                sw_enc.Write(src, 0, src.Length);
                sw_enc.FlushFinalBlock();
            }

            // ToArray still works after disposing the CryptoStream has closed this MemoryStream.
            return ms_in.ToArray();
        }
    }

    /// <summary>
    /// DES解密
    /// </summary>
    public static byte[] DESDecrypt(byte[] src)
    {
        // Reverses DESEncrypt with the same key and IV. FlushFinalBlock strips the padding and
        // throws a CryptographicException when the input is not validly padded ciphertext.
        DESCryptoServiceProvider des_crypt_provider = new DESCryptoServiceProvider();

        using (MemoryStream ms_in = new MemoryStream())
        {
            using (CryptoStream sw_enc = new CryptoStream(ms_in, des_crypt_provider.CreateDecryptor(DES_KEY, DES_IV), CryptoStreamMode.Write))
            {
                sw_enc.Write(src, 0, src.Length);
                sw_enc.FlushFinalBlock();
            }

            return ms_in.ToArray();
        }
    }
}
