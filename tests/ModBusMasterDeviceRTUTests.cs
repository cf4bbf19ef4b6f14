/*
 * Tests the RTU serial master against a DeviceStandIn built from the Data text, opened through its
 * PortPath. Connect opens the master at 9600 baud, no parity, one stop bit, and adds the given
 * slave maps; with none given it adds a single map for address 1. The tests read and write raw
 * register blocks, read and write a mapped variable, and fetch the slave id report. They also
 * check the error, the elapsed time and the state events when a request fails. Each master is
 * disconnected before its device is disposed at the end of the using block.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO.Ports;
using CALRATOR.ModBusAPI;
using Xunit;

namespace CALRATOR.Tests
{
    public class ModBusMasterDeviceRTUTests
    {
        /// <summary>
        /// The device text declares unit 1, slave id bytes in hex, holding registers from 0 with
        /// 100, 200, 300, and input registers from 10 with 7, 8, 9.
        /// </summary>
        const string Data = "unit 1\nslaveid 01 FF 43 41 4C  # номер, признак работы, \"CAL\"\nhr 0 100 200 300\nir 10 7 8 9\n";

        /// <summary>
        /// Fails the test with the master's ErrorMessage if the port does not open. Maps are added
        /// in order, so the first map is slave index 0 and the second is index 1, which the later
        /// calls rely on.
        /// </summary>
        internal static ModBusMasterDeviceRTU Connect(DeviceStandIn dev, params ModBusSlaveDevice[] maps)
        {
            var master = new ModBusMasterDeviceRTU();
            master.PortSettings = new SerialPortIOSettings(dev.PortPath, 9600, Parity.None, StopBits.One);
            Assert.True(master.Connect(), master.ErrorMessage);
            foreach (var map in maps.Length > 0 ? maps : new[] { new ModBusSlaveDevice(1, "Прибор", 0, 500, 0) })
                master.AddSlaveDevice(map);
            return master;
        }

        [Fact]
        public void ReadsAndWritesRegisterBlocks()
        {
            using (var dev = new DeviceStandIn(Data))
            {
                var master = Connect(dev);
                var regs = new ushort[3];
                ModBusError err;
                // Arguments are slave index 0, false for holding registers (true selects input
                // registers, as the next call shows), start address, count, an out error, and the
                // destination array.
                Assert.True(master.ReadRegVariables(0, false, 0, 3, out err, regs));
                Assert.Equal(new ushort[] { 100, 200, 300 }, regs);
                Assert.True(master.ReadRegVariables(0, true, 10, 3, out err, regs));
                Assert.Equal(new ushort[] { 7, 8, 9 }, regs);
                // Writes 555 and 0xABCD from address 1. The read back shows register 0 untouched
                // and the new values at 1 and 2.
                Assert.True(master.WriteRegVariables(0, 1, 2, new ushort[] { 555, 0xABCD }, out err));
                Assert.True(master.ReadRegVariables(0, false, 0, 3, out err, regs));
                Assert.Equal(new ushort[] { 100, 555, 0xABCD }, regs);
                master.Disconnect();
            }
        }

        [Fact]
        public void ReadsAndWritesVariableThroughDeviceMap()
        {
            using (var dev = new DeviceStandIn(Data))
            {
                var map = new ModBusSlaveDevice(1, "Прибор", 0, 500, 0);
                var setPoint = new ModBusVariableUInt16("Уставка", 2, ModBusMemSegment.HoldingRegisters);
                map.AddVariable(setPoint);
                var master = Connect(dev, map);
                // err starts as a non-None value so that the assertion proves a successful read
                // resets it.
                var err = ModBusError.SlaveDeviceBusy;
                // Slave 0, variable 0, which is the only variable added; it maps holding register
                // 2, which holds 300 in Data.
                Assert.True(master.ReadVariableValue(0, 0, ref err));
                Assert.Equal(ModBusError.None, err);
                Assert.Equal(300, setPoint.Value);
                setPoint.Value = 4321;
                Assert.True(master.WriteVariableValue(0, 0, ref err));
                // The local value is zeroed before reading again, so a result of 4321 must have
                // come from the device.
                setPoint.Value = 0;
                Assert.True(master.ReadVariableValue(0, 0, ref err));
                Assert.Equal(4321, setPoint.Value);
                master.Disconnect();
            }
        }

        [Fact]
        public void ReportSlaveIDReturnsDeviceBytes()
        {
            using (var dev = new DeviceStandIn(Data))
            {
                var master = Connect(dev);
                byte[] report = null;
                var err = ModBusError.None;
                Assert.True(master.ReportSlaveID(0, ref report, ref err));
                // The report is a byte count of 5 followed by the slave id bytes exactly as listed
                // in Data.
                Assert.Equal(new byte[] { 5, 0x01, 0xFF, 0x43, 0x41, 0x4C }, report);
                master.Disconnect();
            }
        }

        [Fact]
        public void FailuresAreReported()
        {
            using (var dev = new DeviceStandIn(Data))
            {
                // прибор с адресом 2 на линии не отвечает
                var master = Connect(dev, new ModBusSlaveDevice(1, "Прибор", 0, 500, 0), new ModBusSlaveDevice(2, "Нет", 0, 500, 0));
                var states = new List<StateChangedEventArgs>();
                master.ConnectionStateChangedEvent += (s, e) => states.Add(e);
                var regs = new ushort[2];
                ModBusError err;
                // Reading 2 registers from address 2 goes past the last of the three holding
                // registers, so the device answers with an illegal data address exception.
                Assert.False(master.ReadRegVariables(0, false, 2, 2, out err, regs));
                Assert.Equal(ModBusError.IllegalDataAddress, err);

                var watch = Stopwatch.StartNew();
                // Slave index 1 is address 2, which never answers. The call must wait at least 450
                // ms before failing, raise an ErrorRead state event with a message, and count one
                // lost packet.
                Assert.False(master.ReadRegVariables(1, false, 0, 1, out err, regs));
                Assert.True(watch.ElapsedMilliseconds >= 450, watch.ElapsedMilliseconds + " ms");
                Assert.Contains(states, e => e.TypeOfAction == ModBusMasterState.ErrorRead && e.Message.Length > 0);
                Assert.Equal(1UL, states[states.Count - 1].EventCounters.LostPackets);
                master.Disconnect();
            }

            // A serial port that does not exist makes Connect return false and leaves a non-empty
            // ErrorMessage.
            var missing = new ModBusMasterDeviceRTU();
            missing.PortSettings = new SerialPortIOSettings("COM99", 9600, Parity.None, StopBits.One);
            Assert.False(missing.Connect());
            Assert.NotEmpty(missing.ErrorMessage);
        }
    }
}
