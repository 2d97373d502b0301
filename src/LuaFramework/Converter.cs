/*
 * Converts integer and floating-point values between the host's byte order and a fixed big- or
 * little-endian order. Each public method checks BitConverter.IsLittleEndian and either returns
 * the value unchanged or passes it to a private swapByteOrder overload of the same type. The
 * integer overloads reorder bytes with masks and shifts, while float and double reverse the array
 * from BitConverter.GetBytes. Every member is static and holds no state, so the empty constructor
 * is never needed to use the conversions.
 */
using System;
using UnityEngine;
using ICSharpCode.SharpZipLib.Zip;

namespace LuaFramework {
    public class Converter {

        public Converter() {

        }

        /// <summary>
        /// On a little-endian host the bytes are swapped, so storing the result in native order
        /// lays out big-endian bytes; 0x00000102 becomes 0x02010000 there, while a big-endian host
        /// gets the value back unchanged.
        /// </summary>
        public static int GetBigEndian(int value) {
            if (BitConverter.IsLittleEndian) {
                return swapByteOrder(value);
            } else {
                return value;
            }
        }

        public static ushort GetBigEndian(ushort value) {
            if (BitConverter.IsLittleEndian) {
                return swapByteOrder(value);
            } else {
                return value;
            }
        }

        public static uint GetBigEndian(uint value) {
            if (BitConverter.IsLittleEndian) {
                return swapByteOrder(value);
            } else {
                return value;
            }
        }

        public static long GetBigEndian(long value) {
            if (BitConverter.IsLittleEndian) {
                return swapByteOrder(value);
            } else {
                return value;
            }
        }

        public static double GetBigEndian(double value) {
            if (BitConverter.IsLittleEndian) {
                return swapByteOrder(value);
            } else {
                return value;
            }
        }

        public static float GetBigEndian(float value) {
            if (BitConverter.IsLittleEndian) {
                return swapByteOrder(value);
            }
            else
            {
                return value;
            }
        }

        /// <summary>
        /// The mirror of GetBigEndian: a little-endian host already holds little-endian bytes, so
        /// only a big-endian host swaps.
        /// </summary>
        public static int GetLittleEndian(int value) {
            if (BitConverter.IsLittleEndian) {
                return value;
            } else {
                return swapByteOrder(value);
            }
        }

        public static uint GetLittleEndian(uint value) {
            if (BitConverter.IsLittleEndian) {
                return value;
            } else {
                return swapByteOrder(value);
            }
        }

        public static ushort GetLittleEndian(ushort value) {
            if (BitConverter.IsLittleEndian) {
                return value;
            } else {
                return swapByteOrder(value);
            }
        }

        public static double GetLittleEndian(double value) {
            if (BitConverter.IsLittleEndian) {
                return value;
            } else {
                return swapByteOrder(value);
            }
        }

        private static int swapByteOrder(int value) {
            // Each term moves one byte to its mirrored slot, so 0x12345678 becomes 0x78563412; the
            // masks also drop the copies of the sign bit that the arithmetic right shift pulls in
            // for negative values.
            int res = (int)((((0xff & (value >> 24)) | (0xff00 & (value >> 8))) |
            (0xff0000 & (value << 8))) | (0xff000000 & (value << 24)));
            return res;
        }

        private static long swapByteOrder(long value) {
            // Shifting as ulong makes right shifts logical, so a negative input cannot spread sign
            // bits into the masked bytes; 0x0102030405060708 becomes 0x0807060504030201.
            ulong v = (ulong)value;
            ulong res = ((0xffUL & (v >> 56)) | (0xff00 & (v >> 40)) |
                (0xff0000 & (v >> 24)) | (0xff000000 & (v >> 8)) |
                (0xff00000000 & (v << 8)) | (0xff0000000000 & (v << 24)) |
                (0xff000000000000 & (v << 40)) | (0xff00000000000000 & (v << 56)));

            return (long)res;
        }

        private static ushort swapByteOrder(ushort value) {
            // Because & binds tighter than |, only the left-shifted copy is masked to 0xff00 and
            // then joined with the old high byte, so 0x1234 becomes 0x3412.
            return (ushort)(((ushort)(0xff & (value >> 8)) | (ushort)((value << 8)) & (ushort)(0xff00)));
        }

        private static uint swapByteOrder(uint value) {
            uint res = ((0xff & (value >> 24)) | (0xff00 & (value >> 8)) |
                (0xff0000 & (value << 8)) | (0xff000000 & (value << 24)));
            return res;
        }

        private static float swapByteOrder(float value) {
            // Floating-point values cannot be shifted, so the bytes of the IEEE representation are
            // reversed and read back as a float of the same width.
            byte[] val = BitConverter.GetBytes(value);
            Array.Reverse(val, 0, val.Length);
            return BitConverter.ToSingle(val, 0);
        }

        private static double swapByteOrder(double value) {
            byte[] val = BitConverter.GetBytes(value);
            Array.Reverse(val, 0, val.Length);
            return BitConverter.ToDouble(val, 0);
        }

	}
}
