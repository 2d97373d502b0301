/*
 * Wraps one in-memory stream with a writer and a reader, so a message can be built field by field
 * and then read back or taken out as a byte array. The writer and reader share the stream's single
 * position, so after writing, call ResetPosition before reading from the start. When networkOrder
 * is set, only the int and short methods swap to big-endian. Every other value keeps
 * BinaryWriter's little-endian layout.
 */
using System;
using UnityEngine;
using System.IO;
using System.Net;

namespace Framework.Helper
{
	public class Binary
	{
		private MemoryStream stream;
		private BinaryWriter writer;
		private BinaryReader reader;
		public bool networkOrder = true;

		public Binary()
		{
			stream = new MemoryStream ();
			writer = new BinaryWriter (stream);
			reader = new BinaryReader (stream);
		}

		/// <summary>
		/// A MemoryStream built on an existing array cannot grow, so writing past the end of buff
		/// throws. Writes here also overwrite buff's own bytes.
		/// </summary>
		public Binary(byte[] buff)
		{
			stream = new MemoryStream (buff);
			writer = new BinaryWriter (stream);
			reader = new BinaryReader (stream);
		}

		public long Position
		{
			get {
				return stream.Position;
			}
		}

		public long Length
		{
			get {
				return stream.Length;
			}
		}

		public bool Readable
		{
			get {
				// Compares only against the end of the stream. With 2 bytes left, this is true,
				// yet ReadInt would still fail.
				return stream.Length > stream.Position;
			}
		}

		public void Close()
		{
			writer.Close ();
			reader.Close ();
			stream.Close ();
		}

		public void WriteInt(int value)
		{
			if (networkOrder)
			{
				// HostToNetworkOrder reverses the bytes on a little-endian host. For example, 1
				// becomes the bytes 00 00 00 01, and this matches ReadInt's reverse step.
				writer.Write (BitConverter.GetBytes (IPAddress.HostToNetworkOrder (value)));
			}
			else
			{
				writer.Write (value);
			}
		}

		public void WriteShort(short value)
		{
			if (networkOrder)
			{
				writer.Write (BitConverter.GetBytes (IPAddress.HostToNetworkOrder (value)));
			}
			else
			{
				writer.Write (value);
			}
		}

		public void WriteByte(byte value)
		{
			writer.Write(value);
		}

		public void WriteBool(bool value)
		{
			writer.Write (value);
		}

		public void WriteString(string value)
		{
			writer.Write (value);
		}

		public void WirteChar(char[] value)
		{
			writer.Write (value);
		}

		public void WriteBytes(byte[] value)
		{
			writer.Write (value);
		}

		public void WriteDouble(Double value)
		{
			writer.Write (value);
		}

		public void WriteFloat(float value)
		{
			writer.Write (value);
		}

		public void WriteLong(long value)
		{
			writer.Write (value);
		}

		public int ReadInt()
		{
			int value = reader.ReadInt32();
			if (networkOrder)
			{
				value = IPAddress.NetworkToHostOrder (value);
			}

			return value;
		}

		public short ReadShort()
		{
			short value = reader.ReadInt16 ();
			if (networkOrder)
			{
				value = IPAddress.NetworkToHostOrder (value);
			}

			return value;
		}

		public byte ReadByte()
		{
			return reader.ReadByte ();
		}

		public bool ReadBool()
		{
			return reader.ReadBoolean ();
		}

		public string ReadString()
		{
			return reader.ReadString ();
		}

		public byte[] ReadBytes(int len)
		{
			return reader.ReadBytes (len);
		}

		public Double ReadDouble()
		{
			return reader.ReadDouble ();
		}

		public float ReadFloat()
		{
			return reader.ReadSingle ();
		}

		public Int64 ReadLong()
		{
			return reader.ReadInt64 ();
		}

		public char[] ReadChars(int count)
		{
			return reader.ReadChars (count);
		}

		public void ResetPosition()
		{
			// Needed between writing and reading, because writes leave the shared position at the
			// end of the data.
			stream.Position = 0;
		}

		public byte[] Bytes()
		{
			// Returns the whole stream content whatever the current Position is.
			return stream.ToArray ();
		}

	}
}
