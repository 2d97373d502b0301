/*
 * Encodes and decodes a tag-length-value message format behind a 10-byte header. TlvEncoder
 * appends entries to one Binary buffer, each made of a tag byte, a 2-byte length and the value.
 * WriteHead writes from the buffer's start a header followed by a given body. TlvDecoder reads the
 * header fields back in the same order, splits a body into entries keyed by tag, and its typed
 * getters convert a stored value through ConvertHelper. CMD lists the command numbers carried in
 * the header's cmd field.
 */
using Framework.Helper;
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;

namespace Framework.Net
{
#region 默认头部 10个字节

    /// <summary>
    /// Requests are 0x11xxx, their responses 0x12xxx with the same low bits, and notifications
    /// 0x13xxx; a pair such as 0x00011000 and 0x00012000 differs only in that digit.
    /// </summary>
    internal class CMD
    {
        #region 接入层内部消息10000-20000
        /// <summary>
        /// 用户登录请求
        /// </summary>
        public const int CMDNO_ACCESS_LOGIN_REQ=0x00011000;  
	    /// <summary>
        /// 用户登录回响
        /// </summary>	
	    public const int CMDNO_ACCESS_LOGIN_RESP = 0x00012000;  
	    /// <summary>
        /// 心跳请求
        /// </summary>	
	    public const int CMDNO_ACCESS_HB_REQ = 0x00011001;  
	    /// <summary>
        /// 心跳回响
        /// </summary>	
	    public const int CMDNO_ACCESS_HB_RESP = 0x00012001;  
	    /// <summary>
        /// 客户端注销
        /// </summary>	
	    public const int CMDNO_ACCESS_LOGOUT_REQ = 0x00011002;  
	    /// <summary>
        /// 客户端注销回响
        /// </summary>	
	    public const int CMDNO_ACCESS_LOGOUT_RESP = 0x00012002; 
	    /// <summary>
        /// 查询请求
        /// </summary>	
	    public const int CMDNO_ACCESS_STATUS_REQ = 0x00011003;  
	    /// <summary>
        /// 查询回响
        /// </summary>	
	    public const int CMDNO_ACCESS_STATUS_RESP = 0x00012003;
	    /// <summary>
        /// 别处登录
        /// </summary>	
	    public const int CMDNO_ACCESS_OTHER_PLACES_LOGIN_NOTIFY = 0x00013011;
	    /// <summary>
        /// 用户安全码
        /// </summary>	
	    public const int CMDNO_ACCESS_PUSH_NOTIFY = 0x00013015;
	    /// <summary>
        /// 用户游戏币余额
        /// </summary>	
	    public const int CMDNO_ACCESS_GAME_NOTIFY = 0x00013016;
	    /// <summary>
        /// 资金划转请求
        /// </summary>	
	    public const int CMDNO_ACCESS_RCQ_TRANSFER_REQ=0x00011100;  
	    /// <summary>
        /// 资金划转回响
        /// </summary>	
	    public const int CMDNO_ACCESS_RCQ_TRANSFER_RESP =0x00012100;
	    /// <summary>
        /// 游戏币划转请求
        /// </summary>	
	    public const int CMDNO_ACCESS_GAME_TRANSFER_REQ = 0x00011101;  
	    /// <summary>
        /// 游戏币划转回响
        /// </summary>	
	    public const int CMDNO_ACCESS_GAME_TRANSFER_RESP = 0x00012101;
	    /// <summary>
        /// 切换app请求
        /// </summary>	
	    public const int CMDNO_ACCESS_SWITCH_APP_REQ=0x00011004;  
	    /// <summary>
        /// 切换app回响
        /// </summary>	
	    public const int CMDNO_ACCESS_SWITCH_APP_RESP=0x00012004;  
	    /// <summary>
        /// 状态通知
        /// </summary>	
	    public const int CMDNO_ACCESS_STATUS_NOTIFY=0x00013002;
	    /// <summary>
        /// 即时消息
        /// </summary>	
	    public const int CMDNO_ACCESS_IM_NOTIFY = 0x00013012; 
	    /// <summary>
        /// 聊天通知
        /// </summary>	
	    public const int CMDNO_ACCESS_CHAT_NOTIFY = 0x00013013; 
	    /// <summary>
        /// 消息通知
        /// </summary>	
	    public const int CMDNO_ACCESS_MSG_NOTIFY = 0x00013014;  

	    /// <summary>
        /// 云医额度查询请求
        /// </summary>	
	    public const int CMDNO_ACCESS_CLOUD_LIMIT_REQ = 0x00011020;  
	    /// <summary>
        /// 云医额度查询回响
        /// </summary>	
	    public const int CMDNO_ACCESS_CLOUD_LIMIT_RESP = 0x00012020;
	    /// <summary>
        /// 云医额度变更通知
        /// </summary>	
	    public const int CMDNO_ACCESS_CLOUD_LIMIT_NOTIFY = 0x00013021;

	    /// <summary>
        /// 云医消息已读请求
        /// </summary>	
	    public const int CMDNO_ACCESS_CLOUD_MSG_READ_REQ = 0x00011022;  
	    /// <summary>
        /// 云医消息已读回响
        /// </summary>	
	    public const int CMDNO_ACCESS_CLOUD_MSG_READ_RESP = 0x00012022;

	    /// <summary>
        /// 云医查看请求
        /// </summary>	
	    public const int CMDNO_ACCESS_CLOUD_VIEW_REQ = 0x00011050;  
	    /// <summary>
        /// 云医查看回响
        /// </summary>	
	    public const int CMDNO_ACCESS_CLOUD_VIEW_RESP = 0x00012050;

	    /// <summary>
        /// 云医删除请求
        /// </summary>	
	    public const int CMDNO_ACCESS_CLOUD_DEL_REQ = 0x00011051;  
	    /// <summary>
        /// 云医删除回响
        /// </summary>	
	    public const int CMDNO_ACCESS_CLOUD_DEL_RESP = 0x00012051;

        #endregion
    }
    /// <summary>
    /// 消息编码器
    /// </summary>
    public class TlvEncoder
    {
        /// <summary>
        /// Shared buffer that every Write call adds to.
        /// </summary>
        public Binary pkg;
        public TlvEncoder()
        {
            pkg = new Binary();
        }

        public void WriteHead(int cmd, byte[] body)
        {
            
            // Length counts the 10 header bytes plus the body: a 6-byte body gives 16. The short
            // cast wraps negative once the body exceeds 32757 bytes.
            short len = (short)(body.Length + 10);
            TlvHead head = new TlvHead(cmd, len);
            // Writing restarts at the buffer's beginning so the header comes first.
            pkg.ResetPosition();

            // Header order is version, tag, encrypted, compressed (one byte each), a 2-byte length
            // and a 4-byte cmd, 10 bytes in all; DecodeHead reads them in this same order.
            pkg.WriteByte(head.version);
            pkg.WriteByte(head.tag);
            pkg.WriteByte(head.encrypted);
            pkg.WriteByte(head.compresed);
            pkg.WriteShort(head.length);
            pkg.WriteInt(head.cmd);

            pkg.WriteBytes(body);
        }

        public void Write(byte tag, byte[] value)
        {
            pkg.WriteByte(tag);
            // The length is converted to network byte order by hand and written as raw bytes, so
            // on a little-endian host 300 goes out as 0x01 0x2C.
            short len = IPAddress.HostToNetworkOrder((short)value.Length);
            pkg.WriteBytes(BitConverter.GetBytes(len));
            pkg.WriteBytes(value);
        }

        public void Write(byte tag, short value)
        {
            pkg.WriteByte(tag);
            // Fixed length 2 followed by the value; the byte order here is left to
            // Binary.WriteShort.
            pkg.WriteShort(2);
            pkg.WriteShort(value);
        }
        public void Write(byte tag, byte value)
        {
            pkg.WriteByte(tag);
            pkg.WriteShort(1);
            pkg.WriteByte(value);
        }
        public void Write(byte tag, int value)
        {
            pkg.WriteByte(tag);
            pkg.WriteShort(4);
            pkg.WriteInt(value);
        }

        public void Write(byte tag, string value)
        {
            // A NUL terminator is appended before UTF-8 encoding, so the length includes it: "ab"
            // is stored with length 3.
            byte[] contentTemp = Encoding.UTF8.GetBytes(value + '\0');//\0
            Write(tag, contentTemp);
        }

        public byte[] Bytes()
        {
            return pkg.Bytes();
        }

    }


    /// <summary>
    /// 头部自定义格式
    /// </summary>
    public class TlvHead
    {
        /// <summary>
        /// Leaves every field zero for DecodeHead to fill.
        /// </summary>
        public TlvHead()
        {

        }

        public TlvHead(int cmd, short len)
        {
            // Version 1 with the tag, encryption and compression flags all 0.
            version = 1;
            tag = 0;
            encrypted = 0;
            compresed = 0;
            this.cmd = cmd;
            length = len;
        }

        public byte version;

        public byte tag { get; set; }

        public byte encrypted { get; set; }

        public byte compresed { get; set; }

        public short length { get; set; }

        public int cmd { get; set; }

    }
#endregion;
    /// <summary>
    /// 解码
    /// </summary>
    public class Tlv
    {
        public byte tag;//标签类型
        public short len; //数据长度
        /// <summary>
        /// Holds the len bytes read after the length field.
        /// </summary>
        public byte[] value; //数据
    }


    public class TlvDecoder
    {
        public Binary pkg;

        public TlvHead tlvHead;

        /// <summary>
        /// One entry per tag; the map is not cleared between DecodeBody calls, so entries from
        /// earlier bodies remain.
        /// </summary>
        public Dictionary<byte, Tlv> map;
        public TlvDecoder()
        {
            map = new Dictionary<byte, Tlv>();
        }

        public void DecodeHead(byte[] bytes)
        {
            // Replaces any earlier buffer; the bytes must begin with the header.
            pkg = new Binary(bytes);
            tlvHead = new TlvHead();

            pkg.ResetPosition();

            tlvHead.version = pkg.ReadByte();
            tlvHead.tag = pkg.ReadByte();
            tlvHead.encrypted = pkg.ReadByte();
            tlvHead.compresed = pkg.ReadByte();
            tlvHead.length = pkg.ReadShort();
            tlvHead.cmd = pkg.ReadInt();
        }
        public void DecodeBody(byte[] bytes)
        {
            pkg = new Binary(bytes);
            // Reads a tag, a 2-byte length and the value, repeating until the buffer has nothing
            // left to read.
            while (pkg.Readable)
            {
                Tlv tlv = new Tlv();
                tlv.tag = pkg.ReadByte();
                tlv.len = pkg.ReadShort();
                tlv.value = pkg.ReadBytes(tlv.len);
                // The first entry for a tag wins; later duplicates, in this body or a later one,
                // are dropped.
                if (!map.ContainsKey(tlv.tag))
                    map.Add(tlv.tag, tlv);
            }

        }

        public int GetInt(byte tag)
        {
            // Every getter indexes the map directly, so a tag that was never decoded throws
            // KeyNotFoundException.
            Tlv tlv = map[tag];
            return ConvertHelper.ToInt(tlv.value);
        }

        public byte[] GetBytes(byte tag)
        {
            Tlv tlv = map[tag];
            return tlv.value;
        }


        public bool GetBool(byte tag)
        {
            Tlv tlv = map[tag];
            return ConvertHelper.ToBoolean(tlv.value);
        }

        public string GetString(byte tag)
        {
            Tlv tlv = map[tag];
            return ConvertHelper.ToString(tlv.value);
        }
    }

}
