/*
 * Decodes an n-bit symbol by walking a binary tree of bit models with a range decoder. Index 1 is
 * the root, each bit picks child 2m or 2m+1, and Models[0] is never used. Init must run before
 * decoding.
 */
namespace SevenZip.Compression.RangeCoder
{
	struct BitTreeDecoder
	{
		private BitDecoder[] Models;
		private int NumBitLevels;

		public BitTreeDecoder(int numBitLevels)
		{
			NumBitLevels = numBitLevels;
			Models = new BitDecoder[1 << numBitLevels];
		}

		public void Init()
		{
			for (uint i = 1; i < (1 << NumBitLevels); i++)
				Models[i].Init();
		}

		public uint Decode(Decoder rangeDecoder)
		{
			uint m = 1;
			for (int bitIndex = NumBitLevels; bitIndex > 0; bitIndex--)
				m = (m << 1) + Models[m].Decode(rangeDecoder);
			// After n steps, m lies in [2^n, 2^(n+1)), so subtracting 2^n leaves the symbol. For
			// n=3 and bits 1,0,1, m goes 1, 3, 6, 13, and 13-8 gives 5.
			return m - ((uint)1 << NumBitLevels);
		}

		public uint ReverseDecode(Decoder rangeDecoder)
		{
			uint m = 1;
			uint symbol = 0;
			for (int bitIndex = 0; bitIndex < NumBitLevels; bitIndex++)
			{
				uint bit = Models[m].Decode(rangeDecoder);
				m <<= 1;
				m += bit;
				// Bits come least significant first, so bits 1,0,1 give 1|4 = 5.
				symbol |= (bit << bitIndex);
			}
			return symbol;
		}

		public static uint ReverseDecode(BitDecoder[] Models, uint startIndex,
			Decoder rangeDecoder, int NumBitLevels)
		{
			uint m = 1;
			uint symbol = 0;
			for (int bitIndex = 0; bitIndex < NumBitLevels; bitIndex++)
			{
				// Offsets into a shared model array. Slot startIndex itself is never read.
				uint bit = Models[startIndex + m].Decode(rangeDecoder);
				m <<= 1;
				m += bit;
				symbol |= (bit << bitIndex);
			}
			return symbol;
		}
	}
}
