/*
 * Defines the EK-270 gas volume corrector as a Modbus slave whose constructor lays out
 * holding-register variables in five blocks, starting at addresses 0, 100, 300, 500 and 800. Each
 * block follows the same order: record curpos as the current variablesList count, append variables
 * while advancing addr by each variable's register width, then call MakeNewGroupAndAddToBuf with
 * the index range from curpos to the new count, the next ColorPicker color and a label. Because a
 * group is defined by list indices, any variable added between those two points joins that group.
 */
using System;
using CALRATOR.ModBusAPI;

namespace CALRATOR.ModBus.SPISC
{
    /// <summary>
    /// Корректор объёма газа ЕК-270.
    /// </summary>
    [Serializable]
    class EK_270 : ModBusSlaveDevice
    {

        public EK_270() :
            base(1,
                 "Корректор объёма газа ЕК-270",
                 50, 1/*раз в секунду*/ * 1000/*мсек*/,
                 1)
        {
            // A single picker serves all five groups, so each GetNextColor call gives the
            // following group its color in turn.
            ColorPicker colors = new ColorPicker();
            // Every multi-register variable in the file shares this byte order, so changing it
            // reorders the bytes of all 32-bit and 64-bit values at once.
            ModBusBytesOrder bytesOrder = ModBusBytesOrder.BE_4321;
            // Passed to each Float32 in block 2, so this one value affects all twenty floats there
            // together.
            bool isMicrochip = false;
            int curpos;
            // addr is reassigned at the start of each later block, so a block's start never
            // depends on how far the previous block advanced.
            ushort addr = 0;

            #region Регистры HR

            ModBusMemSegment hr = ModBusMemSegment.HoldingRegisters;

            #region Группа 0

            // Postfix addr++ hands the current value to the variable and then increments, giving
            // registers 0 to 4 to these five one-register values.
            curpos = variablesList.Count;
            variablesList.Add(new
                ModBusVariableUInt16("Остаточный срок службы элементов питания (мес)",
                                     addr++, hr, false, true));
            variablesList.Add(new
                ModBusVariableUInt16("Системный статус",
                                     addr++, hr, false, true) { ShowHex = true });
            variablesList.Add(new
                ModBusVariableUInt16("Рабочий объём, десятичная часть",
                                     addr++, hr, false, true));
            variablesList.Add(new
                ModBusVariableUInt16(" Стандартный объём, десятичная часть",
                                     addr++, hr, false, true));
            variablesList.Add(new
                ModBusVariableUInt16("Энергия, десятичная часть",
                                     addr++, hr, false, true));

            // The group range runs from curpos up to the current count, excluding the count
            // itself; if the list was empty beforehand, that is indices 0 to 4, the five variables
            // just added.
            MakeNewGroupAndAddToBuf(curpos, variablesList.Count,
                                    colors.GetNextColor(), "Параметры термометра");

            #endregion // Группа 0

            #region Группа 1

            addr = 100;
            curpos = variablesList.Count;
            // Unsigned 32-bit values take two registers each, so this block uses 100, 102 and 104.
            variablesList.Add(new
                ModBusVariableUInt32("Рабочий объём, целая часть",
                                     addr, hr, bytesOrder, false, true));
            // addr += 2 rather than ++ because the preceding UInt32 occupies registers addr and
            // addr+1.
            addr += 2;
            variablesList.Add(new
                ModBusVariableUInt32("Стандартный объём, целая часть",
                                     addr, hr, bytesOrder, false, true));
            addr += 2;
            variablesList.Add(new
                ModBusVariableUInt32("Энергия, целая часть",
                                     addr, hr, bytesOrder, false, true));
            // This trailing step leaves addr at 106, which block 2 then overwrites with 300.
            addr += 2;

            MakeNewGroupAndAddToBuf(curpos, variablesList.Count,
                                    colors.GetNextColor(), "Параметры термометра");

            #endregion // Группа 1

            #region Группа 2

            addr = 300;
            curpos = variablesList.Count;
            // Twenty floats of two registers each occupy 300 to 338. The final boolean varies per
            // variable, while isMicrochip and bytesOrder are common to all of them.
            variablesList.Add(new ModBusVariableFloat32("Давление (бар)",
                              addr, hr, bytesOrder, isMicrochip, false));
            addr += 2;
            variablesList.Add(new ModBusVariableFloat32("Температура",
                              addr, hr, bytesOrder, isMicrochip, false));
            addr += 2;
            variablesList.Add(new ModBusVariableFloat32("Абсолютное давление",
                              addr, hr, bytesOrder, isMicrochip, true));
            addr += 2;
            variablesList.Add(new ModBusVariableFloat32("Измеренное давление",
                              addr, hr, bytesOrder, isMicrochip, true));
            addr += 2;
            variablesList.Add(new ModBusVariableFloat32("Измеренная температура",
                              addr, hr, bytesOrder, isMicrochip, true));
            addr += 2;
            variablesList.Add(new ModBusVariableFloat32("Коэффициент коррекции",
                              addr, hr, bytesOrder, isMicrochip, true));
            addr += 2;
            variablesList.Add(new ModBusVariableFloat32("Коэффициент сжимаемости газа",
                              addr, hr, bytesOrder, isMicrochip, true));
            addr += 2;
            variablesList.Add(new ModBusVariableFloat32("Подстановочное значение давления",
                              addr, hr, bytesOrder, isMicrochip, false));
            addr += 2;
            variablesList.Add(new ModBusVariableFloat32("Подстановочное значение температуры",
                              addr, hr, bytesOrder, isMicrochip, false));
            addr += 2;
            variablesList.Add(new ModBusVariableFloat32("Содержание азота",
                              addr, hr, bytesOrder, isMicrochip, false));
            addr += 2;
            variablesList.Add(new ModBusVariableFloat32("Содержание водорода",
                              addr, hr, bytesOrder, isMicrochip, false));
            addr += 2;
            variablesList.Add(new ModBusVariableFloat32("Содержание двуокиси углерода",
                              addr, hr, bytesOrder, isMicrochip, false));
            addr += 2;
            variablesList.Add(new ModBusVariableFloat32("Плотность газа при нормальных условиях",
                              addr, hr, bytesOrder, isMicrochip, false));
            addr += 2;
            variablesList.Add(new ModBusVariableFloat32("Рабочий расход газа",
                              addr, hr, bytesOrder, isMicrochip, true));
            addr += 2;
            variablesList.Add(new ModBusVariableFloat32("Стандартный расход газа",
                              addr, hr, bytesOrder, isMicrochip, true));
            addr += 2;
            variablesList.Add(new ModBusVariableFloat32("Мощность",
                              addr, hr, bytesOrder, isMicrochip, true));
            addr += 2;
            variablesList.Add(new ModBusVariableFloat32("Теплотворная способность",
                              addr, hr, bytesOrder, isMicrochip, false));
            addr += 2;
            variablesList.Add(new ModBusVariableFloat32("Коэффициент плотности",
                              addr, hr, bytesOrder, isMicrochip, false));
            addr += 2;
            variablesList.Add(new ModBusVariableFloat32("Давление",
                              addr, hr, bytesOrder, isMicrochip, true));
            addr += 2;
            variablesList.Add(new ModBusVariableFloat32("Температура",
                              addr, hr, bytesOrder, isMicrochip, true));
            addr += 2;

            MakeNewGroupAndAddToBuf(curpos, variablesList.Count,
                                    colors.GetNextColor(), "Параметры термометра");

            #endregion // Группа 2

            #region Группа 3

            addr = 500;
            curpos = variablesList.Count;
            // Block 3 interleaves a one-register part with a two-register whole part, so the
            // address steps by 1 then 2: 500, 501, 503, 504, 506, 507, ending at 509.
            variablesList.Add(new ModBusVariableUInt16("Рабочий объём (ДЧ)",
                                                        addr, hr, false, true));
            addr++;
            variablesList.Add(new
                ModBusVariableUInt32("Рабочий объём, целая часть",
                                     addr, hr, bytesOrder, false, true));
            addr += 2;
            variablesList.Add(new ModBusVariableUInt16("Стандартный объём (ДЧ)",
                                                        addr, hr, false, true));
            addr++;
            variablesList.Add(new
                ModBusVariableUInt32("Стандартный объём, целая часть",
                                     addr, hr, bytesOrder, false, true));
            addr += 2;
            variablesList.Add(new ModBusVariableUInt16("Энергия (ДЧ)",
                                                        addr, hr, false, true));
            addr++;
            variablesList.Add(new
                ModBusVariableUInt32("Энергия, целая часть",
                                     addr, hr, bytesOrder, false, true));
            addr += 2;

            // Every block passes the same label string; only the color from the picker and the
            // index range tell the groups apart.
            MakeNewGroupAndAddToBuf(curpos, variablesList.Count, 
                                    colors.GetNextColor(), "Параметры термометра");

            #endregion // Группа 3

            #region Группа 4

            addr = 800;
            curpos = variablesList.Count;
            // Each 64-bit value spans four registers, placing the three counters at 800, 804 and
            // 808. Each is flagged IsBCD through the object initializer after construction.
            variablesList.Add(new ModBusVariableUInt64("Рабочий объём (10^-4 м³)",
                                                        addr, hr, bytesOrder, true)
                                                        { IsBCD = true });
            addr += 4;
            variablesList.Add(new ModBusVariableUInt64("Стандартный объём (10^-4 м³)",
                                                        addr, hr, bytesOrder, true)
                                                        { IsBCD = true });
            addr += 4;
            variablesList.Add(new ModBusVariableUInt64("Энергия (0,1 Вт)",
                                                        addr, hr, bytesOrder, true)
                                                        { IsBCD = true });
            addr += 4;
            // After the counters, two-register values sit at 812, 814 and 816 and a single
            // register at 818, leaving addr at 819.
            variablesList.Add(new ModBusVariableUInt32("Дата",
                                         addr, hr, bytesOrder, true, true));
            addr += 2;
            variablesList.Add(new ModBusVariableUInt32("Время",
                                         addr, hr, bytesOrder, true, true));
            addr += 2;
            variablesList.Add(new ModBusVariableUInt32("Серийный номер (1)",
                                         addr, hr, bytesOrder, true, true));
            addr += 2;
            variablesList.Add(new ModBusVariableUInt16("Серийный номер (2)",
                                                        addr, hr, true, true));
            addr++;

            MakeNewGroupAndAddToBuf(curpos, variablesList.Count, 
                                    colors.GetNextColor(), "Параметры термометра");

            #endregion // Группа 4
            #endregion // Регистры HR
        }
    }
}
