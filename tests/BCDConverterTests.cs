/*
 * Checks the BCD converter on 8-, 16- and 32-bit values in both directions, including how numbers
 * too large for the BCD digits are clamped.
 */
using CALRATOR.ModBusAPI;
using Xunit;

namespace CALRATOR.Tests
{
    public class BCDConverterTests
    {
        [Fact]
        public void ConvertsBothWays()
        {
            Assert.Equal((ushort)0x1234, BCDConverter.UInt16ToBCD16(1234));
            Assert.Equal((ushort)1234, BCDConverter.BCDToUInt16(0x1234));
            Assert.Equal(12345678u, BCDConverter.BCDToUInt32(BCDConverter.UInt32ToBCD32(12345678)));
            Assert.Equal((byte)0x99, BCDConverter.ByteToBCD8(99));
            Assert.Equal((byte)42, BCDConverter.BCDToByte(0x42));
            // Что не помещается в разряды BCD, записывается наибольшим значением
            Assert.Equal((byte)0x99, BCDConverter.ByteToBCD8(150));
            // 12345 needs five decimal digits but 16 bits hold four, so the result is 0x9999.
            Assert.Equal((ushort)0x9999, BCDConverter.UInt16ToBCD16(12345));
        }
    }
}
