/*
 * Checks how ModBusSlaveDevice keeps variables and groups consistent. AddVariable returns each
 * variable's index, groups are made from index ranges, and a variable's group is found by
 * reference. ChangeVariableSettings replaces the variable at an index in both the device list and
 * its group, and keeps its position within the group.
 */
using System.Drawing;
using CALRATOR.ModBusAPI;
using Xunit;

namespace CALRATOR.Tests
{
    public class ModBusSlaveDeviceTests
    {
        [Fact]
        public void VariablesAndGroupsAreFoundBack()
        {
            var dev = new ModBusSlaveDevice(5, "dev", 0, 100, 0);
            var a = new ModBusVariableUInt16("a", 0, ModBusMemSegment.HoldingRegisters);
            var b = new ModBusVariableUInt16("b", 1, ModBusMemSegment.HoldingRegisters);
            var c = new ModBusVariableUInt16("c", 2, ModBusMemSegment.HoldingRegisters);
            Assert.Equal(0, dev.AddVariable(a));
            Assert.Equal(1, dev.AddVariable(b));
            Assert.Equal(2, dev.AddVariable(c));
            Assert.Same(b, dev.GetVariableReference(1));
            // An index past the last variable gives null.
            Assert.Null(dev.GetVariableReference(3));

            dev.MakeNewGroupAndAddToBuf(0, 2, color: Color.Yellow, gName: "Уставки");
            // Only one of the next two calls adds a group, so the list ends with two groups and c
            // belongs to the second.
            dev.MakeNewGroupAndAddToBuf(2, 4);
            dev.MakeNewGroupAndAddToBuf(2, 3);
            Assert.Equal(2, dev.GroupsList.Count);
            ModbusVariablesGroup settings = dev.GetGroupByVariableRef(b);
            Assert.Equal("Уставки", settings.Name);
            Assert.Equal(new[] { a, b }, settings.Variables);
            Assert.Same(dev.GroupsList[1], dev.GetGroupByVariableRef(c));

            // Новые настройки переменной заменяют её и в группе
            var b2 = new ModBusVariableInt16("b2", 1, ModBusMemSegment.HoldingRegisters, false);
            dev.ChangeVariableSettings(1, b2);
            Assert.Same(b2, dev.GetVariableReference(1));
            Assert.Same(settings, dev.GetGroupByVariableRef(b2));
            // After the replacement the old object is no longer found in any group.
            Assert.Null(dev.GetGroupByVariableRef(b));
            // и остаётся на своём месте в группе
            var a2 = new ModBusVariableInt16("a2", 0, ModBusMemSegment.HoldingRegisters, false);
            dev.ChangeVariableSettings(0, a2);
            Assert.Equal(new ModBusVariable[] { a2, b2 }, settings.Variables);
        }
    }
}
