using System;
using System.Collections.Generic;

namespace Assets.Script.Net.pb
{
    /// <summary>
    /// Packet head (12 bytes, big-endian): packet id (int, bytes 0-3), flags (2), body length (ushort,
    /// bytes 6-7), sequence (4). Also the id lists of the battle tables.
    /// </summary>
    public static class Common
    {
        /// <summary>
        /// "1,2,3" gives 1, 2, 3; empty parts are skipped.
        /// </summary>
        public static List<int> StringSplit(string str)
        {
            List<int> ids = new List<int>();
            foreach (string s in str.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                ids.Add(int.Parse(s.Trim()));
            }
            return ids;
        }

        /// <summary>
        /// The packet id of a head of len bytes.
        /// </summary>
        public static int ArryToHead(byte[] head, int len)
        {
            return head[0] << 24 | head[1] << 16 | head[2] << 8 | head[3];
        }

        public static int GetContentSize(byte[] bytes)
        {
            return bytes[0] << 8 | bytes[1];
        }
    }

    public class Packet
    {
        public int packet_id;
        public byte[] head;
        public byte[] body;

        public Packet(byte[] head, byte[] body)
        {
            this.head = head;
            this.body = body;
            packet_id = Common.ArryToHead(head, head.Length);
        }
    }
}
