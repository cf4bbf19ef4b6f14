/*
 * Describes one flowmeter as a Modbus slave by filling the inherited variablesList in the
 * constructor, so list order is the order in which the variables are added. Holding and input
 * registers each get their own entries. Several names repeat across the two segments at different
 * addresses, and they stay separate entries because segment and address differ.
 */
using System;
using CALRATOR.ModBusAPI;

namespace CALRATOR.ModBus.SPISC
{
    [Serializable]
    class Device_Vzlet_ESRV_4177 : ModBusSlaveDevice
    {
        public Device_Vzlet_ESRV_4177()
            : base(1,
                   "Расходомеры ЭСРВ, ЭМ Профи",
                   75,
                   1500,
                   1)
        {
            // One byte order is shared by every 32-bit integer and float variable below; the
            // byte-sized variables take no order argument.
            ModBusBytesOrder bytesOrder = ModBusBytesOrder.BE_3412;
            variablesList.Add(new ModBusVariableByte("Системные команды", 13, ModBusMemSegment.HoldingRegisters, false, false));
            variablesList.Add(new ModBusVariableByte("Маска индикации", 5, ModBusMemSegment.HoldingRegisters, false, false));
            variablesList.Add(new ModBusVariableByte("Макс. скорость потока, 0.1 м/с", 20, ModBusMemSegment.HoldingRegisters, false, false));
            variablesList.Add(new ModBusVariableUInt16("Кол-во отбрасываемых изм. при ВКЛ", 16399, ModBusMemSegment.HoldingRegisters, false, false));
            // Each 32-bit value spans two 16-bit registers, so consecutive ones step the address
            // by 2: 32770, 32772, 32774.
            variablesList.Add(new ModBusVariableInt32("Объём прямого напр. потока, м³", 32770, ModBusMemSegment.HoldingRegisters, bytesOrder, false));
            variablesList.Add(new ModBusVariableInt32("Объём обратного напр. потока, м³", 32772, ModBusMemSegment.HoldingRegisters, bytesOrder, false));
            variablesList.Add(new ModBusVariableUInt32("Время работы прибора, сек", 32774, ModBusMemSegment.HoldingRegisters, bytesOrder, false, false));
            variablesList.Add(new ModBusVariableFloat32("Объём прямого напр. потока (др. часть), м³", 49228, ModBusMemSegment.HoldingRegisters, bytesOrder, false, false));
            variablesList.Add(new ModBusVariableFloat32("Объём обратного напр. потока (др. часть), м³", 49230, ModBusMemSegment.HoldingRegisters, bytesOrder, false, false));
            // Input registers form a packed run from 32768 to 32777, five two-register values back
            // to back; this entry is the only one in the file with its last flag set to true.
            variablesList.Add(new ModBusVariableUInt32("Время работы прибора, сек", 32768, ModBusMemSegment.InputRegisters, bytesOrder, false, true));
            variablesList.Add(new ModBusVariableInt32("Объём прямого напр. потока, м³", 32770, ModBusMemSegment.InputRegisters, bytesOrder, false));
            variablesList.Add(new ModBusVariableFloat32("Объём прямого напр. потока (др. часть), м³", 32772, ModBusMemSegment.InputRegisters, bytesOrder, false, false));
            variablesList.Add(new ModBusVariableInt32("Объём обратного напр. потока, м³", 32774, ModBusMemSegment.InputRegisters, bytesOrder, false));
            variablesList.Add(new ModBusVariableFloat32("Объём обратного напр. потока (др. часть), м³", 32776, ModBusMemSegment.InputRegisters, bytesOrder, false, false));
            variablesList.Add(new ModBusVariableFloat32("Текущий расход, л/мин", 49160, ModBusMemSegment.InputRegisters, bytesOrder, false, false));
        }
    }
}
