/*
 * Converts between a byte and its eight bits, most significant first, and between integers and
 * base-256 byte sequences in big-endian (MSB) or little-endian (LSB) order. The methods share no
 * state.
 */
using System;

namespace FENNEVAN
{
    public class Bitwise
    {
        public static int[] Byte2Bits(byte b)
        {
            int[] Bits = new int[8];
            // The mask halves from 0x80 as j rises, so index 0 gets the top bit: 0xA0 yields
            // 1,0,1,0,0,0,0,0.
            for (int i = 0x80, j = 0; i > 0; i /= 2, j++)
            {
                if ((b & i) != 0)
                    Bits[j] = 1;
                if ((b & i) == 0)
                    Bits[j] = 0;
            }
            return Bits;
        }

        public static string Byte2BitsString(byte b)
        {
            int[] Bits = Byte2Bits(b);
            string strBits = "";
            for (int i = 0; i < Bits.Length; i++)
                strBits += Bits[i].ToString();

            return strBits;
        }

        public static byte[] ConvertIntTo2MSBByte(int value)
        {
            // For 300 this gives {1, 44}, high byte first.
            int rightValue = value % 256;
            int leftValue = value / 256;

            byte[] bytes = new byte[2];
            bytes[0] = (byte)leftValue;
            bytes[1] = (byte)rightValue;

            return bytes;
        }

        public static int ConvertMSBToInt(byte[] bytes)
        {
            int value = 0;

            for (int i = 0; i < bytes.Length; i++)
            {
                // Weights run from 256^(n-1) down to 1, so {1, 44} gives 256 + 44 = 300.
                value += (int)(bytes[i] * Math.Pow(256, bytes.Length - i - 1));
            }

            return value;
        }

        public static int ConvertLSBToInt(byte[] bytes)
        {
            int value = 0;

            for (int i = 0; i < bytes.Length; i++)
            {
                // Weights rise from 1, so {44, 1} also gives 300.
                value += (int)(bytes[i] * Math.Pow(256, i));
            }

            return value;
        }
    }
}
