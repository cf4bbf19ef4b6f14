/*
 * Converts between packed BCD, where each 4-bit nibble holds one decimal digit, and plain binary
 * integers of 8, 16 and 32 bits. Decoders weight the nibbles by successive powers of ten from the
 * lowest one; encoders peel off decimal digits with modulo 10 and place each one four bits higher.
 * All encoders except the 64-bit one clamp to the largest value the target width can hold. The
 * methods keep no state.
 */
using System;

namespace CALRATOR.ModBusAPI
{
    // BCD convertor
    public static class BCDConverter
    {
        public static byte BCDToByte(byte binaryDecimalValue)
        {
            // The high nibble is tens and the low nibble units: 0x42 gives 4*10+2 = 42.
            return (byte)(((binaryDecimalValue >> 4) * 10) + (binaryDecimalValue & 0xF));
        }

        public static UInt16 BCDToUInt16(UInt16 binaryDecimalValue)
        {
            uint resultValue = (uint)(binaryDecimalValue & 0xF);
            uint weight = 10;

            // Nibbles 1 to 3 weigh 10, 100 and 1000; 0x1234 gives 4+30+200+1000 = 1234.
            for (int i = 1; i < 4; i++)
            {
                resultValue += (uint)(weight * ((binaryDecimalValue >> (4 * i)) & 0xF));
                weight *= 10;
            }
            return (UInt16)resultValue;
        }

        public static UInt32 BCDToUInt32(UInt32 binaryDecimalValue)
        {
            UInt32 resultValue = binaryDecimalValue & 0xF;
            UInt32 weight = 10;

            for (int i = 1; i < 8; i++)
            {
                resultValue += weight * ((binaryDecimalValue >> (4 * i)) & 0xF);
                weight *= 10;
            }
            return resultValue;
        }

        /// <summary>
        /// Decodes each byte in place, overwriting the caller's array.
        /// </summary>
        public static void BCDToByteArray(byte[] binaryDecimalValues)
        {
            for (int i = 0; i < binaryDecimalValues.Length; i++)
                binaryDecimalValues[i] = (byte)(((binaryDecimalValues[i] >> 4) * 10) + (binaryDecimalValues[i] & 0xF));
        }

        public static byte ByteToBCD8(byte binaryValue)
        {
            // Two digits fit in a byte, so 100 and above saturate to 0x99.
            if (binaryValue >= 100)
                return 0x99;

            return (byte)(((binaryValue / 10) << 4) | (binaryValue % 10));
        }

        public static UInt16 UInt16ToBCD16(UInt16 binaryValue)
        {
            UInt32 quotient;
            UInt32 result = 0;
            
            uint localBin = (uint)((binaryValue < 9999) ? binaryValue : 9999);

            int factor = 0;
            // For 1234 the digits 4, 3, 2, 1 land at shifts 0, 4, 8, 12, giving 0x1234; an input
            // of zero leaves the result 0.
            while (localBin > 0)
            {
                quotient = localBin % 10;
                localBin /= 10;
                result |= (quotient << factor);
                factor += 4;
            }

            return (UInt16)result;
        }

        public static UInt32 UInt32ToBCD32(UInt32 binaryValue)
        {
            UInt32 quotient;
            UInt32 result = 0;

            uint localBin = (binaryValue < 99999999) ? binaryValue : 99999999;

            int factor = 0;
            while (localBin > 0)
            {
                quotient = localBin % 10;
                localBin /= 10;
                result |= (quotient << factor);
                factor += 4;
            }

            return result;
        }

        public static UInt64 UInt32ToBCD64(UInt32 binaryValue)
        {
            UInt64 quotient;
            UInt64 result = 0;

            // No clamp is needed: the largest UInt32 has ten digits, which take 40 of the 64 bits.
            UInt64 localBin = binaryValue;

            int factor = 0;
            while (localBin > 0)
            {
                quotient = localBin % 10;
                localBin /= 10;
                result |= (quotient << factor);
                factor += 4;
            }

            return result;
        }
    }
}
