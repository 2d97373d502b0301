// Stand-in for the LZMA SDK's range decoder and adaptive bit model (SevenZip.Compression.RangeCoder), the pieces the
// project's BitTreeDecoder calls: 11-bit probabilities, move-bits 5, normalised a byte at a time below 2^24.
using System.IO;

namespace SevenZip.Compression.RangeCoder
{
    public class Decoder
    {
        internal uint Range, Code;
        Stream stream;

        public void Init(Stream stream)
        {
            this.stream = stream;
            Range = 0xFFFFFFFF;
            Code = 0;
            for (int i = 0; i < 5; i++) Code = (Code << 8) | NextByte();
        }

        internal uint NextByte()
        {
            int b = stream.ReadByte();
            if (b < 0) throw new EndOfStreamException();
            return (uint)b;
        }
    }

    public struct BitDecoder
    {
        uint prob;

        public void Init() => prob = 1 << 10;

        public uint Decode(Decoder rc)
        {
            uint bound = (rc.Range >> 11) * prob, bit;
            if (rc.Code < bound) { rc.Range = bound; prob += ((1u << 11) - prob) >> 5; bit = 0; }
            else { rc.Range -= bound; rc.Code -= bound; prob -= prob >> 5; bit = 1; }
            if (rc.Range < 1u << 24) { rc.Code = (rc.Code << 8) | rc.NextByte(); rc.Range <<= 8; }
            return bit;
        }
    }
}
