/*
 * Runs the device maps against DeviceStandIn over an RTU master from
 * ModBusMasterDeviceRTUTests.Connect. The tests build every map, read single variables by their
 * index in a map, parse the slave ID report two ways, and read archive records, journal records
 * and a journal summary. The archive and journal helpers first write a search time or event number
 * into registers. Regs reads those registers back to check the layout, and then the record is read
 * at a given address. Each test disconnects inside its using block, so the device process is alive
 * for every request.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Linq;
using CALRATOR.ModBus.SPISC;
using CALRATOR.ModBusAPI;
using Xunit;
using static CALRATOR.Tests.ModBusMasterDeviceRTUTests;

namespace CALRATOR.Tests
{
    // Карты приборов 003, их архивы и журналы через мастер RTU и прибор-заглушку (файлы данных - tests/Data).
    public class DevicesTests
    {
        /// <summary>
        /// The data file is read from the Data folder beside the test binaries and handed to
        /// DeviceStandIn as its text.
        /// </summary>
        static DeviceStandIn Device(string dataFile) =>
            new DeviceStandIn(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", dataFile)));

        // Как окно программы: карта прибора у мастера, переменная читается по номеру в карте.
        static T Read<T>(ModBusMasterDevice master, ModBusSlaveDevice map, string name) where T : ModBusVariable
        {
            // ToList copies the IDs first because the loop removes devices from the collection it
            // walks; afterwards the given map is the master's only slave device.
            foreach (int id in master.SlaveDevicesID.ToList()) master.RemoveSlaveDeviceByID(id);
            master.AddSlaveDevice(map);
            var vars = map.GetVariablesIList();
            // The position n in GetVariablesIList is the number ReadVariableValue takes; a name
            // missing from the map makes First throw.
            int n = vars.IndexOf(vars.First(v => v.Name == name));
            // err starts as SlaveDeviceBusy and is shown with the variable name if the read
            // returns false.
            var err = ModBusError.SlaveDeviceBusy;
            Assert.True(master.ReadVariableValue(0, n, ref err), name + ": " + err);
            // The value read is checked on the map's own variable object, cast to the expected
            // variable type.
            return (T)vars[n];
        }

        static ushort[] Regs(ModBusMasterDevice master, ushort addr, ushort count)
        {
            var regs = new ushort[count];
            // Reads count registers from addr so a test can see exactly what a Set... method wrote
            // there.
            Assert.True(master.ReadRegVariables(0, false, addr, count, out ModBusError err, regs), err.ToString());
            return regs;
        }

        [Fact]
        public void DeviceMapsConstructAndShowDeviceValues()
        {
            var maps = new ModBusSlaveDevice[] { new Device_SPISC(), new Device_Vzlet_ESRV_4177(), new GFG_A_01(), new GFG_A_02(),
                new GFG_A_03(), new GFG_A_01_VRG(), new GFG_A_03_VRG(), new Device_GFG_A_dP4_VRG_01(), new AKO_00(), new AKO_00_Tambov(),
                new TFG_PP_A02(), new TFG_PP_243(), new Device_TFG2S_VRG_01(), new EK_270(), new PressureSensor_v115(),
                new PressureSensor_v201(), new Device_UltraSound_001(), new Device_RS2M_001(), new EmptyDevice_PP(), new Device_SPI_Grand_01() };
            foreach (var map in maps)
            {
                // Only EmptyDevice_PP may have no variables, and every variable of every map must
                // be a holding or input register.
                Assert.Equal(map is EmptyDevice_PP, map.VariablesCount == 0);
                Assert.All(map.GetVariablesIList(), v => Assert.Contains(v.Segment, new[] { ModBusMemSegment.HoldingRegisters, ModBusMemSegment.InputRegisters }));
            }
            var tfg = new Device_TFG2S_VRG_01();
            // GetGroupByVariableRef looks the group up by the variable object itself, so the
            // variable is taken from the same map instance.
            Assert.Equal("Состав газа", tfg.GetGroupByVariableRef(tfg.GetVariablesIList().First(v => v.Name == "Плотность газа, кг/м³")).Name);

            using (var dev = Device("gfga.txt"))
            {
                var gfga = new GFG_A_01_VRG();
                // One connection serves all the reads below: Read replaces the master's map each
                // time, and every map finds its values in the same data file.
                var master = Connect(dev, gfga);
                Assert.Equal(-12.25f, Read<ModBusVariableFloat32>(master, gfga, "Температура газа").Value);
                Assert.Equal(new DateTime(2016, 1, 29, 13, 45, 30), Read<ModBusVariableDateAKO_00>(master, gfga, "Время по прибору").Value);
                var ek = new EK_270();
                Assert.Equal(1.5f, Read<ModBusVariableFloat32>(master, ek, "Давление (бар)").Value);
                Assert.Equal(20160129u, Read<ModBusVariableUInt32>(master, ek, "Дата").Value);
                Assert.Equal(3.75f, Read<ModBusVariableFloat32>(master, new Device_UltraSound_001(), "Параметр №1 (IR:Float32)").Value);
                Assert.Equal(10f, Read<ModBusVariableFloat32>(master, new Device_SPI_Grand_01(), "WeightImpulseGRAND").Value);
                master.Disconnect();
            }
        }

        [Fact]
        public void SlaveIdReportParsedByBothParsers()
        {
            using (var dev = Device("gfga.txt"))
            {
                var master = Connect(dev, new GFG_A_01_VRG());
                byte[] report = null;
                var err = ModBusError.None;
                // report is filled by the call; both parsers below work on the same bytes.
                Assert.True(master.ReportSlaveID(0, ref report, ref err));
                master.Disconnect();

                var spi = new SolveNoModBusDeviceReportParser(report, 0);
                Assert.Equal(new object[] { "Прибор-Юг", "TFG", 3, 0x010203040506UL, "TFG-2S", true },
                    new object[] { spi.DeviceManufacturer, spi.DeviceType, spi.DeviceVersion, spi.DeviceSerialNumber, spi.DeviceName, spi.DeviceRunStatus });
                Assert.Equal(new[] { false, true, false, true, true }, new[] { spi.WithBootLoader, spi.SerialModel, spi.Modification, spi.Autonomous, spi.SpecialModel });

                var mb11 = new ModbusCmdx11_Parser();
                // ModbusCmdx11_Parser starts at offset 1 and takes report.Length - 1 bytes; it
                // gives a different manufacturer text than the parser above for the same report,
                // so the two read different parts of it.
                mb11.LoadAndParseData(report, 1, report.Length - 1);
                Assert.Equal(new[] { "Приборный завод Альфа", "TFG", "TFG-2S", "1108152157446", "1.5", "2.3" },
                    new[] { mb11.Manufacturer, mb11.Device, mb11.DeviceIdentificator, mb11.SerialNumber, mb11.FirmwareVer, mb11.FirmwareVerM });
            }
        }

        [Fact]
        public void GfgaArchiveRecords()
        {
            var t = new DateTime(2016, 1, 29, 10, 0, 0);
            using (var dev = Device("gfga.txt"))
            {
                var master = Connect(dev, new GFG_A_01_VRG());
                // null means success. For 2016-01-29 10:00:00 the seven registers hold hour 10 in
                // the third, then day 29, month 1 and year 16 (2016 − 2000) in the last three.
                Assert.Null(GFG_A_01_VRG.SetTimeOfSearchRecord(master, t, 0x4035));
                Assert.Equal(new ushort[] { 0, 0, 10, 0, 29, 1, 16 }, Regs(master, 0x4035, 7));
                var rec = GFG_A_01_VRG.ReadSingleRecord(master, out string err, 0x1000);
                Assert.Null(err);
                // Each expected value is boxed with the exact field type (uint, ushort, float,
                // DateTime), because Assert.Equal on object arrays compares type as well as value.
                Assert.Equal(new object[] { 5u, 3600u, 120u, t, 100.5f, 95.25f, -5.5f, 0.25f, 4u, (ushort)60, (ushort)1, (ushort)3600, (ushort)115, 7u, (ushort)0x1234 },
                    new object[] { rec.Adr, rec.TimeWork, rec.TimeUnwork, rec.RecordDate, rec.Vr, rec.Vn, rec.Tsr, rec.Psr, rec.Kod_NS, rec.cnt_has, rec.cnt_NS, rec.dTimeArchive, rec.lengthRecArchive, rec.timeNS[0], rec.CRC16 });
                // timeNS has 33 entries for this record type, while GFG_A_03_VRG below gives 13.
                Assert.Equal(33, rec.timeNS.Length);

                Assert.Null(GFG_A_03_VRG.SetTimeOfSearchRecord(master, t.AddHours(1), 0x401C));
                // An hour later the same layout at 0x401C changes only the third register, from 10
                // to 11.
                Assert.Equal(new ushort[] { 0, 0, 11, 0, 29, 1, 16 }, Regs(master, 0x401C, 7));
                rec = GFG_A_03_VRG.ReadSingleRecord(master, out err, 0x1000);
                Assert.Null(err);
                Assert.Equal(new object[] { 5u, t, 95.25f, -5.5f, 7u, 13 }, new object[] { rec.Adr, rec.RecordDate, rec.Vn, rec.Tsr, rec.timeNS[0], rec.timeNS.Length });
                master.Disconnect();
            }
        }

        [Fact]
        public void Dp4ArchiveRecordAndJournal()
        {
            using (var dev = Device("dp4.txt"))
            {
                var master = Connect(dev, new Device_GFG_A_dP4_VRG_01());
                Assert.Null(Device_GFG_A_dP4_VRG_01.SetTimeOfSearchArcRecord(master, new DateTime(2016, 1, 29, 10, 0, 0), 0x4037, 2));
                // Here the last argument, 2, goes into an extra first register, followed by the
                // same seven-register time layout as for GFG_A_01_VRG.
                Assert.Equal(new ushort[] { 2, 0, 0, 10, 0, 29, 1, 16 }, Regs(master, 0x4037, 8));
                var rec = Device_GFG_A_dP4_VRG_01.ReadSingleArcRecord(master, out string err, 0x1000);
                Assert.Null(err);
                // Vr, Vn and Ksg are compared as doubles here, unlike the float volumes of the
                // GFG-A record.
                Assert.Equal(new object[] { 0x010203u, new DateTime(2016, 1, 29, 10, 0, 0), 100.5, 95.25, -5.5f, 0.25f, 0.998, 7.5f, (ushort)4, (ushort)60, (ushort)1, (ushort)13, (ushort)0xBEEF },
                    new object[] { rec.Adr, rec.RecordDate, rec.Vr, rec.Vn, rec.Tsr, rec.Psr, rec.Ksg, rec.Kper, rec.Kod_NS, rec.cnt_has, rec.timeNS[0], rec.timeNS[12], rec.CRC16 });

                // Журнал: номер события задаётся как у АКО-00, запись читается из 0x6000.
                Assert.Null(AKO_00.SetNumberOfEventRecord(master, 5, 0x403E));
                // Event number 5 is written as two registers: high word 0, low word 5.
                Assert.Equal(new ushort[] { 0, 5 }, Regs(master, 0x403E, 2));
                var ev = Device_GFG_A_dP4_VRG_01.ReadSingleJournalRecord(master, out err, 0x6000);
                Assert.Null(err);
                // Data is given as twelve hyphen-separated hex bytes while BytesCount is 4.
                Assert.Equal(new object[] { new DateTime(2016, 2, 28, 23, 59, 58), "изменение коэффициентов через АРМ", (ushort)2, (ushort)17, (ushort)4, "01-02-03-04-00-00-00-00-00-00-00-00", (ushort)1, (ushort)0xCAFE },
                    new object[] { ev.EventTS, ev.EventTxt, ev.ParamDataTypeID, ev.ParamID, ev.BytesCount, ev.Data, ev.Access, ev.CRC16 });
                master.Disconnect();
            }
        }

        [Fact]
        public void Tfg2sArchiveRecord()
        {
            using (var dev = Device("tfg2s.txt"))
            {
                var master = Connect(dev, new Device_TFG2S_VRG_01());
                Assert.Null(Device_TFG2S_VRG_01.SetTimeOfSearchArcRecord(master, new DateTime(2016, 3, 1), 0x401B));
                // Midnight on 2016-03-01 gives zeros in the time registers, then day 1, month 3
                // and year 16.
                Assert.Equal(new ushort[] { 0, 0, 0, 0, 1, 3, 16 }, Regs(master, 0x401B, 7));
                var rec = Device_TFG2S_VRG_01.ReadSingleArcRecord(master, out string err, 0x1000);
                Assert.Null(err);
                // Vvost_n is compared with 0.0, a double, so the boxed comparison needs the double
                // literal.
                Assert.Equal(new object[] { 7u, new DateTime(2016, 3, 1), 1234.5, 0.0, 95.25, 21.5f, 0.25f, (ushort)0, (ushort)1440, (ushort)0x5555 },
                    new object[] { rec.Adr, rec.RecordDate, rec.Vn, rec.Vvost_n, rec.Vsum_n, rec.Tsr, rec.Psr, rec.Kod_NS, rec.cnt_has, rec.CRC16 });
                master.Disconnect();
            }
        }

        [Fact]
        public void Ako00ArchiveRecordJournalAndSummary()
        {
            using (var dev = Device("ako00.txt"))
            {
                var master = Connect(dev, new AKO_00());
                Assert.Null(AKO_00.SetTimeOfSearchRecord(master, new DateTime(2016, 1, 29, 9, 0, 0), 0x4160));
                // 09:00 puts 9 in the third register, as in the GFG-A layout.
                Assert.Equal(new ushort[] { 0, 0, 9, 0, 29, 1, 16 }, Regs(master, 0x4160, 7));
                var rec = AKO_00.ReadSingleRecord(master, out string err, 0x1000);
                Assert.Null(err);
                // TimeWork, RecordDate and TimeUnwork are all DateTime values here (09:00, 09:30
                // and 10:00), not the uint counters of the GFG-A record.
                Assert.Equal(new object[] { 9u, new DateTime(2016, 1, 29, 9, 0, 0), new DateTime(2016, 1, 29, 9, 30, 0), new DateTime(2016, 1, 29, 10, 0, 0),
                        21.5f, 0f, 1234.5f, (ushort)60, (ushort)2, (ushort)60, (ushort)110, (ushort)5, (ushort)0x4321 },
                    new object[] { rec.Adr, rec.TimeWork, rec.RecordDate, rec.TimeUnwork, rec.Ain[0], rec.Ain[11], rec.SumAin[0], rec.cnt_has, rec.cnt_NS, rec.dTimeArchive, rec.lengthRecArchive, rec.timeNS[0], rec.CRC16 });

                Assert.Null(AKO_00.SetNumberOfEventRecord(master, 0x12345, 0x4167));
                // 0x12345 does not fit one register: the high word 1 goes first and the low word
                // 0x2345 second.
                Assert.Equal(new ushort[] { 1, 0x2345 }, Regs(master, 0x4167, 2));
                var ev = AKO_00.ReadSingleJournalRecord(master, out err, 0x6000);
                Assert.Null(err);
                Assert.Equal(new object[] { new DateTime(2016, 2, 28, 23, 59, 58), (ushort)2, (ushort)17, (ushort)3, "01-02-03-00-00-00-00-00-00-00-00-00", (ushort)0, (ushort)0xCAFE },
                    new object[] { ev.EventTS, ev.EventID, ev.ParamID, ev.BytesCount, ev.Data, ev.Access, ev.CRC16 });

                // The last event time in the summary equals the time of the journal record read
                // just above.
                var sum = AKO_00.ReadSummaryJournalInfo(master, out err, 0x7000);
                Assert.Null(err);
                Assert.Equal(new object[] { 0x10u, 0x2000u, 300u, new DateTime(2016, 1, 1), new DateTime(2016, 2, 28, 23, 59, 58) },
                    new object[] { sum.BeginAddress, sum.EndAddress, sum.EventsQuantity, sum.BeginTDT, sum.EndTDT });
                master.Disconnect();
            }
        }

        [Fact]
        public void ArchiveReadersGiveErrorTextInsteadOfRecord()
        {
            // Прибор отвечает исключением на адрес, которого у него нет.
            using (var dev = Device("tfg2s.txt"))
            {
                var master = Connect(dev, new Device_GFG_A_dP4_VRG_01());
                // The tfg2s data file has nothing at 0x2000, so the read gets a Modbus exception
                // and returns null with the exception's name in err.
                Assert.Null(Device_GFG_A_dP4_VRG_01.ReadSingleArcRecord(master, out string err, 0x2000));
                Assert.Equal("IllegalDataAddress", err);
                // The Set... methods return the same error text directly instead of null.
                Assert.Equal("IllegalDataAddress", Device_GFG_A_dP4_VRG_01.SetTimeOfSearchArcRecord(master, DateTime.Now, 0x4037, 0));
                // The summary reader follows the same pattern: null result, error name in err.
                Assert.Null(AKO_00.ReadSummaryJournalInfo(master, out err, 0x7000));
                Assert.Equal("IllegalDataAddress", err);
                master.Disconnect();
            }
            // Прибор не отвечает (другой адрес на линии).
            using (var dev = new DeviceStandIn("unit 2\nhr 0x1000 0\nhr 0x4160 0 0 0 0 0 0 0"))
            {
                // The registers at 0x1000 and 0x4160 do exist in this data file, so the failures
                // below come only from the missing answer.
                var master = Connect(dev, new AKO_00());
                // With no answer SetTimeOfSearchRecord returns the text "НЕТ ОТВЕТА"; the record
                // readers only have to give some non-null error.
                Assert.Equal("НЕТ ОТВЕТА", AKO_00.SetTimeOfSearchRecord(master, DateTime.Now, 0x4160));
                Assert.Null(AKO_00.ReadSingleRecord(master, out string err, 0x1000));
                Assert.NotNull(err);
                Assert.Null(GFG_A_01_VRG.ReadSingleRecord(master, out err, 0x1000));
                Assert.NotNull(err);
                master.Disconnect();
            }
        }
    }
}
