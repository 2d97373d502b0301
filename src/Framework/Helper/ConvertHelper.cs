/*
 * Static conversions from raw bytes to Unity textures and sprites, BOM-free UTF-8 text, big-endian
 * integers and a boolean; each method works alone on its argument.
 */
using UnityEngine;
using System.Text;
using System;
using System.Net;

namespace Framework.Helper
{
    public class ConvertHelper
    {
        public static Texture2D ToTexture2D(byte[] bytes)
        {
            Texture2D tex = new Texture2D(1, 1, TextureFormat.ARGB32, false);
            // LoadImage resizes the 1x1 placeholder to the decoded image size.
            tex.LoadImage(bytes);
            return tex;
        }

        public static Sprite ToImage(Texture2D tex)
        {
            return Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0, 0));
        }

        public static string ToString(byte[] bytes)
        {
            string content = String.Empty;
            content = Encoding.UTF8.GetString(bytes, 0, bytes.Length);
            if (string.IsNullOrEmpty(content))
                return content;
            // Drops a leading byte order mark, which decodes as U+FEFF.
            if (content[0] == 0xFEFF)
                content = content.Substring(1);
            return content;
        }

        public static int ToInt(byte[] bytes)
        {
            int type = 0;
            // Reads big-endian values: {0x00, 0x01} gives 1 on a little-endian host; lengths other
            // than 1, 2 or 4 leave type at 0 and return 0.
            switch (bytes.Length)
            {
                case 1:
                    return bytes[0];
                    break;
                case 2:
                    return IPAddress.NetworkToHostOrder(BitConverter.ToInt16(bytes, 0));
                    break;
                case 4:
                    type = BitConverter.ToInt32(bytes, 0);
                    break;
            }
            return IPAddress.NetworkToHostOrder(type);
        }

        public static bool ToBoolean(byte[] bytes)
        {
            return BitConverter.ToBoolean(bytes, 0);
        }
    }
}
