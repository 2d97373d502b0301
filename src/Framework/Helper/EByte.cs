/*
 * Builds and parses binary messages over one MemoryStream that is both written and read through a
 * shared position. Writers append little-endian shorts and ints, big-endian floats,
 * length-prefixed arrays and UTF-8 strings, and each returns this so calls can be chained; readers
 * consume the same layout in the order it was written. Package DES-encrypts everything written so
 * far and overwrites the stream with a length prefix plus ciphertext, so it belongs after all
 * writes.
 */
using System.Collections.Generic;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Framework.Helper
{
    public class EByte
    {
        /// <summary>
        /// Single stream shared by all reads and writes; its Position is the cursor for both.
        /// </summary>
        MemoryStream ms;
        /// <summary>
        /// Fixed 8-byte DES key and IV used by both DESEncrypt and DESDecrypt, so the two undo each
        /// other only with these same values.
        /// </summary>
        static byte[] DES_KEY = new byte[] { 0x10, 0x20, 0x30, 0x40, 0x50, 0x60, 0x70, 0x80 };
        static byte[] DES_IV = new byte[] { 0x1, 0x2, 0x3, 0x4, 0x5, 0x6, 0x7, 0x8 };

        public EByte()
        {
            ms = new MemoryStream();
        }

        /// <summary>
        /// Starts a message whose first byte is the protocol byte; capacity is only the initial
        /// buffer size.
        /// </summary>
        public EByte(byte protocol, int capacity = 64)
        {
            ms = new MemoryStream(capacity);
            WriteByte(protocol);
        }

        /// <summary>
        /// Wraps the given array for reading from position 0; a stream built on a fixed array
        /// cannot grow.
        /// </summary>
        public EByte(byte[] data)
        {
            ms = new MemoryStream(data);
            setPosition(0);
        }

        public static EByte EByteNew()
        {
            return new EByte();
        }

        public static EByte EByteNew(byte protocol, int capacity = 64)
        {
            return new EByte(protocol, capacity);
        }

        public static EByte EByteNew(byte[] data)
        {
            return new EByte(data);
        }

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
        /// Low byte first: 0x1234 is written as 0x34, 0x12.
        /// </summary>
        public EByte WriteShort(short s)
        {
            ms.WriteByte((byte)(s >> 0));
            ms.WriteByte((byte)(s >> 8));
            return this;
        }

        public EByte WriteInt(int i)
        {
            ms.WriteByte((byte)(i >> 0));
            ms.WriteByte((byte)(i >> 8));
            ms.WriteByte((byte)(i >> 16));
            ms.WriteByte((byte)(i >> 24));
            return this;
        }

        /// <summary>
        /// Unlike shorts and ints, floats go out big-endian: on a little-endian host the bytes are
        /// reversed, and ReadFloat reverses them back.
        /// </summary>
        public EByte WriteFloat(float f)
        {
            byte[] data = BitConverter.GetBytes(f);
            if (BitConverter.IsLittleEndian)
                Array.Reverse(data);
            ms.Write(data, 0, data.Length);
            return this;
        }

        //------------------------------- EByteArry -------------------------------
        public EByte WriteByteArray(List<byte> bytes)
        {
            // A null list is written as an empty array, that is a 4-byte zero count.
            if (bytes == null)
                bytes = new List<byte>();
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
                bytes = new byte[0];
            WriteInt(bytes.Length);
            for (int i = 0; i < bytes.Length; i++)
            {
                WriteByte(bytes[i]);
            }
            return this;
        }

        /// <summary>
        /// Each int is cut to its low byte, so 300 is written as 44; the count prefix is still 4
        /// bytes.
        /// </summary>
        public EByte WriteByteArray(int[] bytes)
        {
            if (bytes == null)
                bytes = new int[0];
            WriteInt(bytes.Length);
            for (int i = 0; i < bytes.Length; i++)
            {
                WriteByte((byte)bytes[i]);
            }
            return this;
        }

        /// <summary>
        /// Writes a 4-byte count and then 4 bytes per element; null becomes a count of 0.
        /// </summary>
        public EByte WriteIntArray(List<int> ints)
        {
            if (ints == null)
                ints = new List<int>();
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
                ints = new int[0];
            WriteInt(ints.Length);
            for (int i = 0; i < ints.Length; i++)
            {
                WriteInt(ints[i]);
            }
            return this;
        }


        //------------------------------- EByteArry -------------------------------

        public EByte WriteString(string s)
        {
            // The 2-byte prefix counts UTF-8 bytes, not characters: "ab" writes 2, 0, 'a', 'b',
            // while each Chinese character takes 3 bytes.
            byte[] data = Encoding.UTF8.GetBytes(s);
            WriteShort((short)(data.Length));
            WriteBytes(data);

            return this;
        }

        //------------------------------- Set Read / Write Position -------------------------------
        public void setPosition(int position)
        {
            ms.Position = position;
        }
        public int getPosition()
        {
            return (int)ms.Position;
        }
        //------------------------------- Check IsEnd -------------------------------
        public bool isEnd()
        {
            return ms.Position >= ms.Length;
        }
        //------------------------------- Read Data -------------------------------
        public byte ReadByte()
        {
            // At end of stream MemoryStream.ReadByte returns -1, which the cast turns into 255.
            return (byte)ms.ReadByte();
        }

        public short ReadShort()
        {
            // Assembles a little-endian short, the layout WriteShort produces.
            return (short)((ms.ReadByte() & 0xff | ((ms.ReadByte() & 0xff) << 8)));
        }

        public int ReadInt()
        {
            return ((ms.ReadByte() & 0xff) << 0) | ((ms.ReadByte() & 0xff) << 8)
                                  | ((ms.ReadByte() & 0xff) << (8 * 2)) | ((ms.ReadByte() & 0xff) << (8 * 3));
        }

        public float ReadFloat()
        {
            byte[] arry = new byte[4] { (byte)ms.ReadByte(), (byte)ms.ReadByte(), (byte)ms.ReadByte(), (byte)ms.ReadByte() };
            if (BitConverter.IsLittleEndian)
                Array.Reverse(arry);
            return BitConverter.ToSingle(arry, 0);
        }

        public string ReadString()
        {
            // Reads the 2-byte prefix written by WriteString and then that many bytes.
            int len = ReadShort();
            byte[] data = new byte[len];
            ms.Read(data, 0, data.Length);
            return Encoding.UTF8.GetString(data);
        }

        public byte[] ReadByteArray()
        {
            // Expects a 4-byte count followed by raw bytes, the layout WriteByteArray produces.
            int len = ReadInt();
            byte[] bytes = new byte[len];
            ms.Read(bytes, 0, bytes.Length);
            return bytes;
        }
        //--------------------------- End Read ----------------------------
        public byte[] Bytes()
        {
            return ms.ToArray();
        }

        public byte[] Package()
        {
            // DES with the default PKCS7 padding rounds up to a multiple of 8: 10 plain bytes
            // become 16 cipher bytes, and the rewritten stream holds 2 + 16 = 18 bytes, which
            // covers every old byte.
            byte[] encrypt = DESEncrypt(ms.ToArray());
            ms.Position = 0;
            WriteShort((short)encrypt.Length);
            WriteBytes(encrypt);
            return ms.ToArray();
        }

        public override string ToString()
        {
            // Saves and restores Position so printing does not disturb pending reads; bytes 1, 2,
            // 3 print as "1,2,3".
            int p = (int)ms.Position;

            ms.Position = 0;
            string str = String.Empty;
            for (int i = 0; i < ms.Length; i++)
            {
                str += ReadByte().ToString();
                if (i + 1 < ms.Length)
                    str += ",";
            }

            ms.Position = p;
            return str;
        }

        public void Free()
        {
            ms.Close();
        }

        public static byte[] DESEncrypt(byte[] src)
        {
            DESCryptoServiceProvider dcsp = new DESCryptoServiceProvider();
            using (MemoryStream ms = new MemoryStream())
            {
                // CryptoStream in write mode pushes ciphertext into ms; FlushFinalBlock adds the
                // padding block before ms is read.
                using (CryptoStream cs = new CryptoStream(ms, dcsp.CreateEncryptor(DES_KEY, DES_IV), CryptoStreamMode.Write))
                {
                    cs.Write(src, 0, src.Length);
                    cs.FlushFinalBlock();
                }
                return ms.ToArray();
            }
        }

        public static byte[] DESDecrypt(byte[] src)
        {
            DESCryptoServiceProvider dcsp = new DESCryptoServiceProvider();
            using (MemoryStream ms = new MemoryStream())
            {
                // Same pipeline with the decryptor; FlushFinalBlock removes the padding added by
                // DESEncrypt.
                using (CryptoStream cs = new CryptoStream(ms, dcsp.CreateDecryptor(DES_KEY, DES_IV), CryptoStreamMode.Write))
                {
                    cs.Write(src, 0, src.Length);
                    cs.FlushFinalBlock();
                }
                return ms.ToArray();
            }
        }
    }
}
