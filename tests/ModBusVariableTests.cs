/*
 * Round-trips Modbus variable types through their PDU form. RoundTrip sets a string on one
 * variable, writes its registers into a buffer after a 2-byte gap, and parses that buffer into a
 * fresh variable of the same kind. It requires the same string back and returns the data bytes as
 * hex for layout checks. The tests cover the four byte orders for 32- and 64-bit values, BCD, hex
 * display, half-register bytes, device date and phone formats, and what each type does with text
 * it cannot take. Several expected strings are built with the current culture's ToString, as the
 * variables' own strings are expected to be.
 */
using System;
using CALRATOR.ModBusAPI;
using Xunit;

namespace CALRATOR.Tests
{
    public class ModBusVariableTests
    {
        const ModBusMemSegment HR = ModBusMemSegment.HoldingRegisters;

        // Строка -> байты PDU -> новая переменная того же вида -> та же строка; возвращает байты данных
        static string RoundTrip(ModBusVariable src, ModBusVariable dst, string text)
        {
            src.StringValue = text;
            // Quantity counts registers, so each register takes 2 bytes. The unused 2-byte prefix
            // checks that the offset argument is honoured.
            byte[] pdu = new byte[2 + 2 * src.Quantity];
            src.WriteValueToPDUData(pdu, 2);
            dst.SetValueFromPDUData(pdu, 2);
            Assert.Equal(text, dst.StringValue);
            return BitConverter.ToString(pdu, 2);
        }

        [Theory]
        [InlineData(ModBusBytesOrder.BE_3412, "11-22-33-44", "11-22-33-44-55-66-77-88")]
        [InlineData(ModBusBytesOrder.BE_4321, "22-11-44-33", "22-11-44-33-66-55-88-77")]
        [InlineData(ModBusBytesOrder.LE_1234, "33-44-11-22", "77-88-55-66-33-44-11-22")]
        [InlineData(ModBusBytesOrder.LE_2143, "44-33-22-11", "88-77-66-55-44-33-22-11")]
        public void ValuesKeepTheirStringInEachByteOrder(ModBusBytesOrder bo, string bytes4, string bytes8)
        {
            Assert.Equal(bytes4, RoundTrip(new ModBusVariableUInt32("u", 0, HR, bo), new ModBusVariableUInt32("u", 0, HR, bo), "287454020"));
            Assert.Equal(bytes8, RoundTrip(new ModBusVariableUInt64("u", 0, HR, bo), new ModBusVariableUInt64("u", 0, HR, bo), "1234605616436508552"));
            // Signed, float, date and IP types are only round-tripped; their byte layout is not
            // checked.
            RoundTrip(new ModBusVariableInt32("i", 0, HR, bo, false), new ModBusVariableInt32("i", 0, HR, bo, false), "-123456789");
            RoundTrip(new ModBusVariableInt64("i", 0, HR, bo, false), new ModBusVariableInt64("i", 0, HR, bo, false), "-1234567890123");
            RoundTrip(new ModBusVariableFloat32("f", 0, HR, bo), new ModBusVariableFloat32("f", 0, HR, bo), (-12.5).ToString());
            RoundTrip(new ModBusVariableFloat64("f", 0, HR, bo), new ModBusVariableFloat64("f", 0, HR, bo), 3.0625.ToString());
            string when = new DateTime(2024, 2, 29, 13, 45, 7).ToString();
            RoundTrip(new ModBusVariableDateUNIX("t", 0, HR, bo, ModBusDateTimeViewMode.DateAndTime, false),
                new ModBusVariableDateUNIX("t", 0, HR, bo, ModBusDateTimeViewMode.DateAndTime, false), when);
            RoundTrip(new ModBusVariableDateOLE("t", 0, HR, bo, ModBusDateTimeViewMode.DateAndTime, false),
                new ModBusVariableDateOLE("t", 0, HR, bo, ModBusDateTimeViewMode.DateAndTime, false), when);
            var ip = new ModBusVariableIPAddressAKO_00("ip", 0, HR, bo, false);
            RoundTrip(ip, new ModBusVariableIPAddressAKO_00("ip", 0, HR, bo, false), "10.1.2.3");
            // The IP variable's Value also formats as the dotted address.
            Assert.Equal("10.1.2.3", ip.Value.ToString());
        }

        [Fact]
        public void WordsAndBytesWithBcdAndHex()
        {
            // With BCD on, 1234 is stored as the decimal digits 12-34 rather than 0x04D2.
            Assert.Equal("12-34", RoundTrip(new ModBusVariableUInt16("w", 0, HR, true), new ModBusVariableUInt16("w", 0, HR, true), "1234"));
            // -2 as a 16-bit two's complement value is FF-FE.
            Assert.Equal("FF-FE", RoundTrip(new ModBusVariableInt16("w", 0, HR, false), new ModBusVariableInt16("w", 0, HR, false), "-2"));
            var bcd32 = new ModBusVariableUInt32("d", 0, HR, ModBusBytesOrder.BE_3412, true);
            // A BCD 32-bit value holds eight decimal digits, one per nibble.
            Assert.Equal("12-34-56-78", RoundTrip(bcd32, new ModBusVariableUInt32("d", 0, HR, ModBusBytesOrder.BE_3412, true), "12345678"));

            // Байт занимает половину регистра: вторая половина, прочитанная с устройства, пишется обратно как была
            var b = new ModBusVariableByte("b", 0, HR, false, true);
            // With these flags the byte lives in the second half of the register; the first half,
            // AB, is kept from the read and written back.
            b.SetValueFromPDUData(new byte[] { 0xAB, 0x07 }, 0);
            b.StringValue = "42";
            byte[] reg = new byte[2];
            b.WriteValueToPDUData(reg, 0);
            Assert.Equal("AB-42", BitConverter.ToString(reg));
            // With the flags reversed, 200 (C8) goes in the first half, and a fresh variable
            // writes 0 in the other half.
            Assert.Equal("C8-00", RoundTrip(new ModBusVariableByte("b", 0, HR, true, false), new ModBusVariableByte("b", 0, HR, true, false), "200"));

            var w = new ModBusVariableUInt16("w", 0, HR);
            w.StringValue = "1234";
            // ShowHex changes only the display, zero-padded to the type's width: four digits for
            // 16 bits, two for a byte, eight for 32 bits. For the BCD variable it shows the number
            // 12345678 in hex, not the stored BCD digits.
            w.ShowHex = b.ShowHex = bcd32.ShowHex = true;
            Assert.Equal("0x04D2", w.StringValue);
            Assert.Equal("0x2A", b.StringValue);
            Assert.Equal("0x00BC614E", bcd32.StringValue);

            var bit = new ModBusVariableSingleBit("k", 0, ModBusMemSegment.Coils, false, "выкл", "вкл");
            // A coil round-trips by the display text given for its state.
            RoundTrip(bit, new ModBusVariableSingleBit("k", 0, ModBusMemSegment.Coils, false, "выкл", "вкл"), "вкл");
            var sb = new ModBusVariableSByte("s", 0, HR, false);
            // This signed byte reads the second byte, FE, as -2.
            sb.SetValueFromPDUData(new byte[] { 0, 0xFE }, 0);
            Assert.Equal("-2", sb.StringValue);
        }

        [Fact]
        public void DeviceDatesKeepTheirString()
        {
            // AKO dates take only this text form, year.month.day hours:minutes:seconds; another
            // form is refused below.
            const string when = "2024.02.29 13:45:07";
            // Seven registers, each with its high byte zero. The extra true flag moves the last
            // four registers in front of the first three.
            Assert.Equal("00-07-00-2D-00-0D-00-00-00-1D-00-02-00-18", RoundTrip(new ModBusVariableDateAKO_00("d", 0, HR, ModBusDateTimeViewMode.DateAndTime),
                new ModBusVariableDateAKO_00("d", 0, HR, ModBusDateTimeViewMode.DateAndTime), when));
            Assert.Equal("00-00-00-1D-00-02-00-18-00-07-00-2D-00-0D", RoundTrip(new ModBusVariableDateAKO_00("d", 0, HR, ModBusDateTimeViewMode.DateAndTime, false, true),
                new ModBusVariableDateAKO_00("d", 0, HR, ModBusDateTimeViewMode.DateAndTime, false, true), when));
            // The SPIGrand date types expect the text to carry milliseconds, hence the ".000"
            // suffix.
            Assert.Equal("1D-02-07-E8-0D-2D-07-00", RoundTrip(new ModBusVariableDateSPIGrand("d", 0, HR, ModBusDateTimeViewMode.DateAndTime),
                new ModBusVariableDateSPIGrand("d", 0, HR, ModBusDateTimeViewMode.DateAndTime), when + ".000"));
            Assert.Equal("18-02-1D-00-00-0D-2D-07", RoundTrip(new ModBusVariableDateTime2SPIGrand("d", 0, HR, ModBusDateTimeViewMode.DateAndTime, false),
                new ModBusVariableDateTime2SPIGrand("d", 0, HR, ModBusDateTimeViewMode.DateAndTime, false), when + ".000"));
            // The date-only type round-trips the culture's short date string.
            Assert.Equal("18-02-1D-00", RoundTrip(new ModBusVariableDateOnlySPIGrand("d", 0, HR, false),
                new ModBusVariableDateOnlySPIGrand("d", 0, HR, false), new DateTime(2024, 2, 29).ToShortDateString()));
        }

        [Fact]
        public void PhoneAndTextKeepTheirString()
        {
            var tel = new ModBusVariableTelefonAKO_00("t", 0, HR, false);
            // Characters are packed two per register with the second character in the first byte,
            // so "+7" becomes 37-2B.
            Assert.StartsWith("37-2B-31-39", RoundTrip(tel, new ModBusVariableTelefonAKO_00("t", 0, HR, false), "+79161234567"));
            // Текст во все 10 регистров (без завершающего нуля) и затем пустое поле
            var text = new ModBusVariableTelefonAKO_00("t", 0, HR, false);
            // The same target takes a long text and then an empty one, so a shorter value must not
            // leave old characters behind.
            RoundTrip(tel, text, "Корректор СПГ-742 №1");
            RoundTrip(tel, text, "");
            // Строка длиннее поля пишется только в его 10 регистров
            byte[] pdu = new byte[22];
            pdu[20] = pdu[21] = 0xEE;
            tel.StringValue = "+7916123456789012345678";
            tel.WriteValueToPDUData(pdu, 0);
            Assert.Equal("37-2B-31-39", BitConverter.ToString(pdu, 0, 4));
            Assert.Equal("EE-EE", BitConverter.ToString(pdu, 20));
        }

        [Fact]
        public void InvalidStringsAreRefusedTheCodesWay()
        {
            // Text a type cannot take gives a fixed result: 65535 for UInt16, int.MaxValue for an
            // Int32 that is too large, NaN for a malformed float, and DateTime.MinValue for an AKO
            // date not in its own format.
            var w = new ModBusVariableUInt16("w", 0, HR);
            w.StringValue = "abc";
            Assert.Equal("65535", w.StringValue);
            var i = new ModBusVariableInt32("i", 0, HR, ModBusBytesOrder.BE_3412, false);
            i.StringValue = "99999999999";
            Assert.Equal(int.MaxValue, i.Value);
            var f = new ModBusVariableFloat32("f", 0, HR, ModBusBytesOrder.BE_3412);
            f.StringValue = "1..5";
            Assert.True(float.IsNaN(f.Value));
            var ako = new ModBusVariableDateAKO_00("d", 0, HR, ModBusDateTimeViewMode.DateAndTime);
            ako.StringValue = "29.02.2024 13:45";
            Assert.Equal(DateTime.MinValue, ako.Value);
            // Дата UNIX и IP-адрес оставляют прежнее значение
            var unix = new ModBusVariableDateUNIX("t", 0, HR, ModBusBytesOrder.BE_3412, ModBusDateTimeViewMode.DateAndTime, false);
            unix.Value = new DateTime(2024, 2, 29);
            unix.StringValue = "вчера";
            Assert.Equal(new DateTime(2024, 2, 29), unix.Value);
            var ip = new ModBusVariableIPAddressAKO_00("ip", 0, HR, ModBusBytesOrder.BE_3412, false);
            ip.StringValue = "10.1.2.3";
            ip.StringValue = "10.1.2.x";
            Assert.Equal("10.1.2.3", ip.StringValue);
            // Входной регистр только читается
            var ro = new ModBusVariableUInt16("r", 0, ModBusMemSegment.InputRegisters);
            ro.StringValue = "5";
            // Text set on an input register is ignored, so it stays 0.
            Assert.Equal("0", ro.StringValue);
        }
    }
}
