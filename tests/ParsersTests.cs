/*
 * Tests feed hand-built byte and register buffers into the device parsers and SPi conversion
 * helpers, then check each decoded field. The cases cover ReportSlaveID reports, round trips of
 * SPi date and time packing, the SPi and TFG archive record layouts, sorting and binary search of
 * records by date, and the normalisation and validation of a TFG gas mixture. Bytes builds the
 * byte buffers and Regs builds the register buffers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CALRATOR.ModBus.SPISC;
using SPIAPI;
using SPUDBClient;
using Xunit;

namespace CALRATOR.Tests
{
    // Разбор ответа ReportSlaveID, архивных записей SPi/TFG, упаковка даты SPi, газовая смесь TFG.
    public class ParsersTests
    {
        /// <summary>
        /// Each string part becomes its ASCII bytes and each other part goes through
        /// Convert.ToByte, so a number above 255 throws OverflowException; Bytes(1, "AB") gives {1,
        /// 0x41, 0x42}.
        /// </summary>
        static byte[] Bytes(params object[] parts) =>
            parts.SelectMany(p => p is string s ? Encoding.ASCII.GetBytes(s) : new[] { Convert.ToByte(p) }).ToArray();

        [Fact]
        public void SlaveIdReportNameCodesAndExtension()
        {
            // Имя без завершающего нуля занимает всё до конца отчёта; неизвестные коды производителя и типа.
            var spi = new SolveNoModBusDeviceReportParser(Bytes(12, 0x70, 0xF1, 1, 2, 3, 4, 5, 6, 0, "ABC"), 0);
            Assert.Equal(new object[] { "ABC", "Неизвестный", "Неизвестный прибор", false },
                new object[] { spi.DeviceName, spi.DeviceManufacturer, spi.DeviceType, spi.DeviceRunStatus });
            // A zero byte ends the name, so only "AB" is taken and the trailing "C" is ignored.
            Assert.Equal("AB", new SolveNoModBusDeviceReportParser(Bytes(14, 0, 0x10, 0, 0, 0, 0, 0, 1, 0, "AB", 0, "C"), 0).DeviceName);

            // Без признака расширения (0xFF) часть TLV не читается.
            var data = Bytes(22, 0x10, 0x30, 1, 2, 3, 4, 5, 6, 0, "TFG-2S", 0, 0x24, 1, 5, 2, 3, 0);
            var mb11 = new ModbusCmdx11_Parser();
            // Parsing starts at offset 1 over data.Length - 1 bytes, which skips the leading byte
            // of the buffer.
            Assert.True(mb11.LoadAndParseData(data, 1, data.Length - 1));
            Assert.Equal("TFG-2S", mb11.DeviceIdentificator);
            Assert.Null(mb11.FirmwareVer);
        }

        [Fact]
        public void SpiDateAndTimePacking()
        {
            // Round-trips every day from 2000-01-01 through 2099-12-31.
            for (var d = new DateTime(2000, 1, 1); d.Year < 2100; d = d.AddDays(1))
                Assert.Equal(d, SPIConvert.SPIUnpackDate(SPIConvert.SPIPackDate(d)));
            // Packed dates are consecutive day numbers across a leap day: 1 March 2016 packs to
            // one more than 29 February 2016.
            Assert.True(SPIConvert.SPIPackDate(new DateTime(2016, 3, 1)) == SPIConvert.SPIPackDate(new DateTime(2016, 2, 29)) + 1);
            var t = new TimeSpan(13, 45, 30);
            // A tolerance of one second allows the packed time to lose precision.
            Assert.InRange((SPIConvert.SPIUnpackTime(SPIConvert.SPIPackTime(t)) - t).Duration().TotalSeconds, 0, 1);
            // SPIUnpackDateTime joins a date and a time that were packed separately.
            var dt = SPIConvert.SPIUnpackDateTime(SPIConvert.SPIPackDate(new DateTime(2015, 12, 31)), SPIConvert.SPIPackTime(t));
            Assert.InRange((dt - new DateTime(2015, 12, 31, 13, 45, 30)).Duration().TotalSeconds, 0, 1);

            // последняя секунда суток
            t = new TimeSpan(23, 59, 59);
            Assert.InRange((SPIConvert.SPIUnpackTime(SPIConvert.SPIPackTime(t)) - t).Duration().TotalSeconds, 0, 1);
            dt = SPIConvert.SPIUnpackDateTime(SPIConvert.SPIPackDate(new DateTime(2015, 12, 31)), SPIConvert.SPIPackTime(t));
            Assert.InRange((dt - new DateTime(2015, 12, 31, 23, 59, 59)).Duration().TotalSeconds, 0, 1);
        }

        [Fact]
        public void SpiArchiveRecordParsedAndFoundByDate()
        {
            // Record bytes in order: 0xEE and two zero bytes, duration 60 as a little-endian
            // ushort, hour byte 0x23, two floats, error duration 5, flags 0x1234 little-endian,
            // two volume floats, then the packed time and date.
            var buf = new List<byte> { 0xEE, 0, 0, 60, 0, 0x23 };
            foreach (var f in new[] { 21.5f, 0.35f }) buf.AddRange(BitConverter.GetBytes(f));
            buf.AddRange(new byte[] { 5, 0, 0x34, 0x12 });
            foreach (var f in new[] { 1234.5f, 987.25f }) buf.AddRange(BitConverter.GetBytes(f));
            ushort date = SPIConvert.SPIPackDate(new DateTime(2016, 1, 29));
            buf.AddRange(BitConverter.GetBytes(SPIConvert.SPIPackTime(new TimeSpan(23, 0, 0))));
            buf.AddRange(BitConverter.GetBytes(date));
            // Two filler bytes are placed in front and offset 2 is passed, so parsing starts after
            // them.
            var rec = new ArcSPi_SingleRecord(new byte[] { 0xAA, 0xBB }.Concat(buf).ToArray(), 2);
            Assert.Equal((ushort)60, rec.RecDuration);
            Assert.Equal(23, rec.HourOfBegin);
            Assert.Equal(21.5f, rec.Tavr);
            Assert.Equal(0.35f, rec.Pavr);
            Assert.Equal((ushort)5, rec.ErrorsDuration);
            Assert.Equal((ushort)0x1234, rec.ErrorsFlags);
            Assert.Equal(1234.5f, rec.GasVolumeNormal);
            Assert.Equal(987.25f, rec.GasVolumeWork);
            Assert.Equal(new DateTime(2016, 1, 29), SPIConvert.SPIUnpackDate(rec.DateSPi));
            Assert.Equal(23, SPIConvert.SPIUnpackTime(rec.TimeSPi).Hours);

            // Поиск записи по дате, как в окне архива: список упорядочен по дате.
            var list = new List<ArcSPi_SingleRecord> { new ArcSPi_SingleRecord((ushort)(date + 1)), rec, new ArcSPi_SingleRecord((ushort)(date - 1)) };
            // The list starts out of date order; sorting puts date-1, rec and date+1 at indexes 0,
            // 1 and 2.
            list.Sort(new ArcSPi_SingleRecordComparer());
            // A key record built from the date alone finds rec at index 1 with the same comparer.
            Assert.Equal(1, list.BinarySearch(new ArcSPi_SingleRecord(date), new ArcSPi_SingleRecordComparer()));
            // List.BinarySearch returns a negative value, the complement of the insertion point,
            // for a date that is absent.
            Assert.True(list.BinarySearch(new ArcSPi_SingleRecord((ushort)(date + 5)), new ArcSPi_SingleRecordComparer()) < 0);
        }

        [Fact]
        public void TfgArchiveRecordHourAndDayLayouts()
        {
            // Splits each float into two registers, taking the word from BitConverter bytes 2–3
            // first and the word from bytes 0–1 second.
            ushort[] Regs(params float[] fs) => fs.SelectMany(f => { var b = BitConverter.GetBytes(f); return new[] { BitConverter.ToUInt16(b, 2), BitConverter.ToUInt16(b, 0) }; }).ToArray();
            // Hour layout: offset 1 skips the leading 9, three floats follow, and register 0x0710
            // splits into NSCode 0x07 (high byte) and NSTime 0x10 (low byte); Hour comes from the
            // argument 7.
            var hour = new SingleTFGArcRecord(new ushort[] { 9 }.Concat(Regs(12.5f, -3.25f, 0.4f)).Concat(new ushort[] { 0x0710 }).ToArray(), 1, 7);
            Assert.Equal(new object[] { 12.5f, -3.25f, 0.4f, (ushort)7, (ushort)0x07, (ushort)0x10 },
                new object[] { hour.Flow, hour.Tempetature, hour.Pressure, hour.Hour, hour.NSCode, hour.NSTime });
            // Day layout at offset 0 with hour -1 has four floats, FlowRestored included, and then
            // one register read whole as NSTime 42, leaving NSCode 0.
            var day = new SingleTFGArcRecord(Regs(300f, 15f, 0.5f, 310f).Concat(new ushort[] { 42 }).ToArray(), 0, -1);
            Assert.Equal(new object[] { 300f, 15f, 0.5f, 310f, (ushort)42, (ushort)0 },
                new object[] { day.Flow, day.Tempetature, day.Pressure, day.FlowRestored, day.NSTime, day.NSCode });
        }

        [Fact]
        public void GasMixtureLoadedNormalisedAndChecked()
        {
            var gm = new GasMixtureTFG();
            // The two fractions of 2 are divided by their sum 4, giving 0.5 each.
            gm.LoadMixture(new double[] { 2, 0, 0, 0, 0, 2, 0, 0 });
            gm.GetMixture(out double[] x, out string[] names);
            Assert.Equal(new double[] { 0.5, 0, 0, 0, 0, 0.5, 0, 0 }, x);
            Assert.Equal("Метан", names[0]);
            Assert.Equal("Азот", names[5]);
            // Expected density is the 0.5/0.5 blend of the two constants scaled by 0.93178,
            // compared to 9 decimal places.
            Assert.Equal((0.7166 + 1.2503) / 2 * 0.93178, gm.Density_0C, 9);

            // Rejected inputs are a wrong length (7), an all-zero sum and a negative fraction.
            Assert.Throws<ArgumentException>(() => gm.LoadMixture(new double[7]));
            Assert.Throws<ArgumentException>(() => gm.LoadMixture(new double[8]));
            Assert.Throws<ArgumentException>(() => gm.LoadMixture(new double[] { 1, -0.1, 0, 0, 0, 0, 0, 0 }));
            // After the rejected loads the earlier 0.5/0.5 mixture remains.
            gm.GetMixture(out x);
            Assert.Equal(0.5, x[0]);
        }
    }
}
