// Stand-in for the LZMA SDK coder classes the project lacks (SevenZip.ICodeProgress, SevenZip.Compression.LZMA
// Encoder/Decoder), doing the work on SharpCompress's LzmaStream: 5 property bytes, then the raw LZMA stream.
// Progress is reported as (total bytes, bytes done), as the project's CodeProgress reads it.
using System.IO;
using SharpCompress.Compressors.LZMA;

namespace SevenZip
{
    public interface ICodeProgress
    {
        void SetProgress(long inSize, long outSize);
    }
}

namespace SevenZip.Compression.LZMA
{
    public class Encoder
    {
        /// <summary>
        /// Every Encoder uses these fixed properties with a 1 MiB dictionary; there is no
        /// SetCoderProperties as in the SDK Encoder, so they cannot be changed.
        /// </summary>
        static readonly LzmaEncoderProperties Props = new LzmaEncoderProperties(false, 1 << 20);

        public void WriteCoderProperties(Stream outStream)
        {
            var p = new LzmaStream(Props, false, Stream.Null).Properties;
            outStream.Write(p, 0, p.Length);
        }

        public void Code(Stream inStream, Stream outStream, long inSize, long outSize, ICodeProgress progress)
        {
            using (var z = new LzmaStream(Props, false, new KeepOpen(outStream))) Decoder.Copy(inStream, z, inSize, progress);
        }

        class KeepOpen : Stream
        {
            readonly Stream s;
            public KeepOpen(Stream s) { this.s = s; }
            public override bool CanRead => false;
            public override bool CanSeek => false;
            public override bool CanWrite => true;
            public override long Length => s.Length;
            public override long Position { get => s.Position; set => s.Position = value; }
            public override void Flush() => s.Flush();
            public override int Read(byte[] buffer, int offset, int count) => throw new System.NotSupportedException();
            public override long Seek(long offset, SeekOrigin origin) => throw new System.NotSupportedException();
            public override void SetLength(long value) => throw new System.NotSupportedException();
            public override void Write(byte[] buffer, int offset, int count) => s.Write(buffer, offset, count);
        }
    }

    public class Decoder
    {
        byte[] props;

        /// <summary>
        /// Only a copy is kept, without the SDK's check that throws InvalidParamException for fewer
        /// than five bytes.
        /// </summary>
        public void SetDecoderProperties(byte[] properties) => props = (byte[])properties.Clone();

        public void Code(Stream inStream, Stream outStream, long inSize, long outSize, ICodeProgress progress) =>
            Copy(new LzmaStream(props, inStream, -1, outSize), outStream, outSize, progress);

        internal static void Copy(Stream from, Stream to, long size, ICodeProgress progress)
        {
            var buf = new byte[1 << 16];
            long done = 0;
            while (size < 0 || done < size)
            {
                int n = from.Read(buf, 0, size < 0 ? buf.Length : (int)System.Math.Min(buf.Length, size - done));
                if (n <= 0) break;
                to.Write(buf, 0, n);
                done += n;
                progress?.SetProgress(size < 0 ? done : size, done);
            }
        }
    }
}
