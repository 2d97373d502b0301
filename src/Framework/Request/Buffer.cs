/*
 * Carries the result of a request in whichever forms were filled in: text, raw bytes, a texture or
 * an audio clip. Fields that were not set stay null. GetEncryptBytes runs the stored bytes through
 * Crypter.Encypt and returns the result.
 */
using UnityEngine;
using Framework.Helper;

namespace Framework.Request
{
    public class Buffer
    {
        public byte[] bytes;
        public string text;
        public Texture2D texture;
        public AudioClip audioClip;

        public Buffer(string text)
        {
            this.text = text;
        }

        public Buffer(byte[] bytes)
        {
            this.bytes = bytes;
        }

        public Buffer(string text, byte[] bytes)
        {
            this.text = text;
            this.bytes = bytes;
        }

        public Buffer(string text, byte[] bytes, Texture2D texture)
        {
            this.text = text;
            this.bytes = bytes;
            this.texture = texture;
        }

        public Buffer(string text, byte[] bytes, Texture2D texture,AudioClip audioClip)
        {
            this.text = text;
            this.bytes = bytes;
            this.texture = texture;
            this.audioClip = audioClip;
        }

        byte[] Encrypt(byte[] bytes)
        {
            // Starts from the same array reference as bytes; Crypter.Encypt receives it by ref and
            // may replace it.
            byte[] encryptBytes = bytes;
            Crypter.Encypt( ref encryptBytes);
            return encryptBytes;
        }

        public byte[] GetEncryptBytes()
        {
            return Encrypt(bytes);
        }
    }
}
