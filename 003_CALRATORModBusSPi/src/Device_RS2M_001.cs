/*
 * Builds the register map for this liquid flowmeter slave device. It adds forty 32-bit variables,
 * twenty in input registers and then twenty in holding registers. Each block is recorded as one
 * group by its start and end positions in variablesList, and each group takes the next color from
 * a single picker.
 */
using System;
using System.Linq;

using CALRATOR.ModBusAPI;

namespace CALRATOR.ModBus.SPISC
{
    [Serializable]
    class Device_RS2M_001 : ModBusSlaveDevice
    {
        public Device_RS2M_001() : base(1, "Расходомер жидкостный", 50, 1000, 1)
        {
            ColorPicker cp = new ColorPicker();
            ModBusBytesOrder bOrder = ModBusBytesOrder.BE_3412;
            Boolean isMicrochip = false;

            // The variable count before adding is the group's start index, so each group spans
            // [ind, Count).
            Int32 ind = variablesList.Count;
            UInt16 memAdr = 0;
            ModBusMemSegment regSegment = ModBusMemSegment.InputRegisters;

            // Parameters 1–10 are Float32 and 11–20 are UInt32; every variable takes two
            // registers, so input addresses run 0, 2, …, 38.
            for (Int32 i = 0; i < 20; i++)
            {

                if (i < 10)
                {
                    variablesList.Add(new ModBusVariableFloat32(string.Format("Параметр №{0} (IR:Float32)", i + 1), memAdr, regSegment, bOrder, isMicrochip));
                }
                else
                {
                    variablesList.Add(new ModBusVariableUInt32(string.Format("Параметр №{0} (IR:UInt32)", i + 1), memAdr, regSegment, bOrder));
                }
                memAdr += 2;
            }
            MakeNewGroupAndAddToBuf(ind, variablesList.Count, cp.GetNextColor(), "Параметры 1-9");

            // memAdr is not reset here, so the holding-register block starts at 40: Float32 at
            // 40–58 and UInt32 at 60–78.
            regSegment = ModBusMemSegment.HoldingRegisters;

            ind = variablesList.Count;
            for (Int32 i = 0; i < 20; i++)
            {

                if (i < 10)
                {
                    variablesList.Add(new ModBusVariableFloat32(string.Format("Параметр №{0} (HR:Float32)", i + 1), memAdr, regSegment, bOrder, isMicrochip));
                }
                else
                {
                    variablesList.Add(new ModBusVariableUInt32(string.Format("Параметр №{0} (HR:UInt32)", i + 1), memAdr, regSegment, bOrder));
                }
                memAdr += 2;
            }
            MakeNewGroupAndAddToBuf(ind, variablesList.Count, cp.GetNextColor(), "Параметры 1-9");
        }
    }
}
