using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using CALRATOR.ModBus.SPISC;
using CALRATOR.ModBusAPI;
using Xunit;

namespace CALRATOR.Tests
{
    public class RegisterMapTests
    {
        [Fact]
        public void DeviceMapSavedToStringAndLoadedBack()
        {
            var map = new GFG_A_01();
            // The variable is changed through the returned reference, and the saved string is
            // expected to carry the change.
            var v = map.GetVariableReference(3);
            v.Name = "Переименована";
            v.ShowHex = true;
            // Replaces variable 5 with a UInt16 at 0x0777, so the copy must also keep a replaced
            // entry.
            map.ChangeVariableSettings(5, new ModBusVariableUInt16("Новая", 0x0777, ModBusMemSegment.HoldingRegisters, true, false));

            string saved;
            ObjToStr.SerializeToString(map, out saved);
            var loaded = ObjToStr.DeserializeFromString(saved) as GFG_A_01;

            Assert.NotNull(loaded);
            Assert.Equal(map.VariablesCount, loaded.VariablesCount);
            for (int i = 0; i < map.VariablesCount; i++)
            {
                ModBusVariable a = map.GetVariableReference(i), b = loaded.GetVariableReference(i);
                // Type, name, address, segment, byte order and flags must all match for every
                // index.
                Assert.Equal(new object[] { a.GetType(), a.Name, a.MemAddress, a.Segment, a.BytesOrder, a.ReadOnly, a.IsBCD, a.ShowHex },
                             new object[] { b.GetType(), b.Name, b.MemAddress, b.Segment, b.BytesOrder, b.ReadOnly, b.IsBCD, b.ShowHex });
            }
            Assert.Equal(map.GroupsList.Select(g => g.Name), loaded.GroupsList.Select(g => g.Name));
            // Empty text, text that is not Base64, and Base64 of three arbitrary bytes all give
            // null instead of an exception.
            Assert.Null(ObjToStr.DeserializeFromString(""));
            Assert.Null(ObjToStr.DeserializeFromString("это не карта"));
            Assert.Null(ObjToStr.DeserializeFromString(System.Convert.ToBase64String(new byte[] { 1, 2, 3 })));
            // тип, которого программа не сохраняет, не создаётся
            Assert.Null(ObjToStr.DeserializeFromString(ObjToStr.SerializeToString(new System.Version(1, 2))));
        }

        // Карта: HR 0..2 записываемые, HR 3 только чтение, IR 0, HR 50 - адрес, которого нет в приборе, HR 4 после него
        static int WriteWithForm(DeviceStandIn dev, List<ushort> addrs, bool withMissing, ushort[] readBack)
        {
            var map = new ModBusSlaveDevice(1, "Прибор", 0, 500, 0);
            for (ushort a = 0; a < 3; a++)
                map.AddVariable(new ModBusVariableUInt16("HR" + a, a, ModBusMemSegment.HoldingRegisters) { Value = (ushort)(100 + a) });
            map.AddVariable(new ModBusVariableUInt16("HR3", 3, ModBusMemSegment.HoldingRegisters, false, true));
            map.AddVariable(new ModBusVariableUInt16("IR0", 0, ModBusMemSegment.InputRegisters));
            if (withMissing)
                map.AddVariable(new ModBusVariableUInt16("HR50", 50, ModBusMemSegment.HoldingRegisters));
            map.AddVariable(new ModBusVariableUInt16("HR4", 4, ModBusMemSegment.HoldingRegisters) { Value = 104 });

            var master = ModBusMasterDeviceRTUTests.Connect(dev, map);
            int failed;
            using (var form = new FormWriteVariables(master, addrs))
            {
                // The form ends with Abort when a write fails and with OK otherwise.
                Assert.Equal(withMissing ? DialogResult.Abort : DialogResult.OK, form.ShowDialog());
                // FailWriteIndex is read before the form is disposed.
                failed = form.FailWriteIndex;
            }
            ModBusError err;
            // Reads HR 0..4 in one request into the caller's buffer.
            Assert.True(master.ReadRegVariables(0, false, 0, 5, out err, readBack));
            master.Disconnect();
            return failed;
        }

        [Fact]
        public void FormWriteVariablesWritesHoldingRegisters()
        {
            var regs = new ushort[5];
            using (var dev = new DeviceStandIn("unit 1\nhr 0 0 0 0 0 0\nir 0 9\n"))
                Assert.Equal(-1, WriteWithForm(dev, null, false, regs));
            Assert.Equal(new ushort[] { 100, 101, 102, 0, 104 }, regs);

            using (var dev = new DeviceStandIn("unit 1\nhr 0 0 0 0 0 0\nir 0 9\n"))
                Assert.Equal(-1, WriteWithForm(dev, new List<ushort> { 1, 4 }, false, regs));
            Assert.Equal(new ushort[] { 0, 101, 0, 0, 104 }, regs);

            using (var dev = new DeviceStandIn("unit 1\nhr 0 0 0 0 0 0\nir 0 9\n"))
                Assert.Equal(50, WriteWithForm(dev, null, true, regs));
            Assert.Equal(new ushort[] { 100, 101, 102, 0, 0 }, regs);
        }
    }
}
