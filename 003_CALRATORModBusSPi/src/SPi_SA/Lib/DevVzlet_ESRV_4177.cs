using System;
using CALRATOR.ModBusAPI;

namespace CALRATOR.ModBus.SPISC
{
    [Serializable]
    class Device_Vzlet_ESRV_4177 : ModBusSlaveDevice
    {
        public Device_Vzlet_ESRV_4177()
            : base((byte)1,
                   "Расходомеры ЭСРВ, ЭМ Профи",
                   75,
                   1500,
                   1)
        {
            ModBusBytesOrder bytesOrder = ModBusBytesOrder.MSWMSB;
            variablesList.Add(new ModBusVariableByte("Системные команды", 13, ModBusMemSegment.ReadAndWriteReg, false, false));
            variablesList.Add(new ModBusVariableByte("Маска индикации", 5, ModBusMemSegment.ReadAndWriteReg, false, false));
            variablesList.Add(new ModBusVariableByte("Макс. скорость потока, 0.1 м/с", 20, ModBusMemSegment.ReadAndWriteReg, false, false));
            variablesList.Add(new ModBusVariableUInt16("Кол-во отбрасываемых изм. при ВКЛ", 16399, ModBusMemSegment.ReadAndWriteReg, false, false));
            variablesList.Add(new ModBusVariableInt32("Объём прямого напр. потока, м³", 32770, ModBusMemSegment.ReadAndWriteReg, bytesOrder, false));
            variablesList.Add(new ModBusVariableInt32("Объём обратного напр. потока, м³", 32772, ModBusMemSegment.ReadAndWriteReg, bytesOrder, false));
            variablesList.Add(new ModBusVariableUInt32("Время работы прибора, сек", 32774, ModBusMemSegment.ReadAndWriteReg, bytesOrder, false, false));
            variablesList.Add(new ModBusVariableFloat32("Объём прямого напр. потока (др. часть), м³", 49228, ModBusMemSegment.ReadAndWriteReg, bytesOrder, false, false));
            variablesList.Add(new ModBusVariableFloat32("Объём обратного напр. потока (др. часть), м³", 49230, ModBusMemSegment.ReadAndWriteReg, bytesOrder, false, false));
            variablesList.Add(new ModBusVariableUInt32("Время работы прибора, сек", 32768, ModBusMemSegment.ReadOnlyReg, bytesOrder, false, true));
            variablesList.Add(new ModBusVariableInt32("Объём прямого напр. потока, м³", 32770, ModBusMemSegment.ReadOnlyReg, bytesOrder, false));
            variablesList.Add(new ModBusVariableFloat32("Объём прямого напр. потока (др. часть), м³", 32772, ModBusMemSegment.ReadOnlyReg, bytesOrder, false, false));
            variablesList.Add(new ModBusVariableInt32("Объём обратного напр. потока, м³", 32774, ModBusMemSegment.ReadOnlyReg, bytesOrder, false));
            variablesList.Add(new ModBusVariableFloat32("Объём обратного напр. потока (др. часть), м³", 32776, ModBusMemSegment.ReadOnlyReg, bytesOrder, false, false));
            variablesList.Add(new ModBusVariableFloat32("Текущий расход, л/мин", 49160, ModBusMemSegment.ReadOnlyReg, bytesOrder, false, false));
        }
    }
}
