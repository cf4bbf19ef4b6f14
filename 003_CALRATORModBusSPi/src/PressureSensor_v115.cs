/*
 * Builds the register map for this pressure sensor. Input registers from 0 hold measurements and
 * reserves. Holding registers, also counted from 0, hold identifiers, settings, passport values,
 * correction coefficients and software versions. Each block becomes a group, given by the [ind,
 * Count) range in variablesList and the next color from one picker. Float32 and UInt32 variables
 * take two registers each in BE_3412 order, and the two text variables take six.
 */
using System;
using System.Linq;

using CALRATOR.ModBusAPI;

namespace CALRATOR.ModBus.SPISC
{
    [Serializable]
    class PressureSensor_v115 : ModBusSlaveDevice
    {
        public PressureSensor_v115()
            : base(1, "Датчик давления", 50, 1000, 1)
        {
            ColorPicker cp = new ColorPicker();
            // This byte order is passed to every 32-bit variable in both segments.
            ModBusBytesOrder bOrder = ModBusBytesOrder.BE_3412;
            ModBusVariable tmp;
            Boolean isMicrochip = false;
            Boolean isBCD = false;

            Int32 ind = variablesList.Count;
            UInt16 memAdr = 0;
            ModBusMemSegment regSegment = ModBusMemSegment.InputRegisters;

            // The eight measurement variables sit at input addresses 0, 2, …, 14; Kod_Kin_P is the
            // only UInt32 among them.
            variablesList.Add(new ModBusVariableFloat32("Давление избыточное/абсолютное, Па (Pout)", memAdr, regSegment, bOrder, isMicrochip));
            memAdr += 2;
            variablesList.Add(new ModBusVariableFloat32("резерв ()", memAdr, regSegment, bOrder, isMicrochip));
            memAdr += 2;
            variablesList.Add(new ModBusVariableFloat32("Давление до обработки и коррекции, Па (Praw)", memAdr, regSegment, bOrder, isMicrochip));
            memAdr += 2;
            variablesList.Add(new ModBusVariableFloat32("Температура кристалла ADC, °С (T)", memAdr, regSegment, bOrder, isMicrochip));
            memAdr += 2;
            variablesList.Add(new ModBusVariableFloat32("Референсное напряжение АЦП при измереннии U_out_back в режиме 8h, В (Usup_adc)", memAdr, regSegment, bOrder, isMicrochip));
            memAdr += 2;
            variablesList.Add(new ModBusVariableFloat32("Теоретическое напряжение потенциального выхода в В  / токового входа в А (UI_out)", memAdr, regSegment, bOrder, isMicrochip));
            memAdr += 2;
            variablesList.Add(new ModBusVariableFloat32("Напряжение, измеренные АЦП на пот. выходе, В (U_out_back) в режиме 8h (U_out_back)", memAdr, regSegment, bOrder, isMicrochip));
            memAdr += 2;
            variablesList.Add(new ModBusVariableUInt32("Значение АЦП для тензомоста (Uref=Usup_adc~=3.12) (Kod_Kin_P)", memAdr, regSegment, bOrder));
            memAdr += 2;
            // The group's label is just text and is not derived from its range.
            MakeNewGroupAndAddToBuf(ind, variablesList.Count, cp.GetNextColor(), "Параметры 1-7");

            ind = variablesList.Count;
            // Twelve UInt32 reserves fill input addresses 16–38, leaving memAdr at 40 and unused
            // afterwards.
            for (Int32 i = 0; i < 12; i++)
            {
                tmp = new ModBusVariableUInt32("Резерв " + (i + 1).ToString(), memAdr, regSegment, bOrder, isBCD);
                variablesList.Add(tmp);
                memAdr += 2;
            }
            MakeNewGroupAndAddToBuf(ind, variablesList.Count, cp.GetNextColor(), "Параметры 10-14");

            ///Holding registers part 
            regSegment = ModBusMemSegment.HoldingRegisters;
            // Holding registers are a separate Modbus address space, so a separate counter
            // restarts at 0.
            UInt16 memAdrH = 0;
            ind = variablesList.Count;
            variablesList.Add(new ModBusVariableUInt32("Сетевой адрес прибора", memAdrH, regSegment, bOrder, isBCD));
            memAdrH += 2;
            tmp = new ModBusVariableUInt32("Регистр управления", memAdrH, regSegment, bOrder, isBCD);
            // The control register is flagged to be shown in hexadecimal.
            tmp.ShowHex = true;
            variablesList.Add(tmp);
            memAdrH += 2;
            // The address advances by 6, the same value given as the constructor's fourth
            // argument: the serial number is at 4, the name at 10, and the next block starts at
            // 16.
            variablesList.Add(new ModBusVariableTelefonAKO_00("Серийный номер", memAdrH, regSegment, 6, true));
            memAdrH += 6;
            variablesList.Add(new ModBusVariableTelefonAKO_00("Наименование прибора", memAdrH, regSegment, 6, true));
            memAdrH += 6;

            Int32 tmpInt = variablesList.Count;
            // Three groups use this same label; their index ranges and colors tell them apart.
            MakeNewGroupAndAddToBuf(ind, tmpInt, cp.GetNextColor(), "Идентификаторы");

            ind = variablesList.Count;

            // The settings block takes holding addresses 16–24: period 16, reserve 18, work_mode
            // 20, adc_P_mode 22, adc_T_mode 24.
            variablesList.Add(new ModBusVariableUInt32("Период проведения измерений, мсек (Period_oprosa_P)", memAdrH, regSegment, bOrder, isBCD));
            memAdrH += 2;
            variablesList.Add(new ModBusVariableUInt32("резерв ()", memAdrH, regSegment, bOrder, isBCD));
            memAdrH += 2;
            // The mode registers are declared Float32, so their values are read and written as
            // floats.
            variablesList.Add(new ModBusVariableFloat32("Регистр режима работы (1- кн.свет | 2- кн.P=0 | 4- ош->0V | 8- dac OC | 0x10- округл нуля ) (work_mode)", memAdrH, regSegment, bOrder, isMicrochip));
            memAdrH += 2;
            variablesList.Add(new ModBusVariableFloat32("Регистр режима ацп при измерении давления (0x2009) (adc_P_mode)", memAdrH, regSegment, bOrder, isMicrochip));
            memAdrH += 2;
            variablesList.Add(new ModBusVariableFloat32("Регистр режима ацп при измерении температуры (0x2005) (adc_T_mode)", memAdrH, regSegment, bOrder, isMicrochip));
            memAdrH += 2;

            tmpInt = variablesList.Count;
            MakeNewGroupAndAddToBuf(ind, tmpInt, cp.GetNextColor(), "Идентификаторы");

            ind = variablesList.Count;
            // Nine passport and range values fill holding addresses 26–42, and the next block
            // starts at 44.
            variablesList.Add(new ModBusVariableFloat32("паспортное значение значение чувствительности ПИП мВ/кПа (S_P)", memAdrH, regSegment, bOrder, isMicrochip));
            memAdrH += 2;
            variablesList.Add(new ModBusVariableFloat32("паспортное значение значение чувствительности термодатчика АЦП, мВ/гр.К (S_T)", memAdrH, regSegment, bOrder, isMicrochip));
            memAdrH += 2;
            variablesList.Add(new ModBusVariableFloat32("паспортное значение напряжения питания ПИП, В (Usup_P)", memAdrH, regSegment, bOrder, isMicrochip));
            memAdrH += 2;
            variablesList.Add(new ModBusVariableFloat32("Макс. давление измеряемого диапазона, Па (Pmax)", memAdrH, regSegment, bOrder, isMicrochip));
            memAdrH += 2;
            variablesList.Add(new ModBusVariableFloat32("Мин. давление измеряемого диапазона, Па (Pmin)", memAdrH, regSegment, bOrder, isMicrochip));
            memAdrH += 2;
            variablesList.Add(new ModBusVariableFloat32("Макс. значение напряжения пот. выхода в В / тока  ток. выхода в А (UIout_max)", memAdrH, regSegment, bOrder, isMicrochip));
            memAdrH += 2;
            variablesList.Add(new ModBusVariableFloat32("Мин. значение напряжения пот. выхода в В / тока  ток. выхода в А (UIout_min)", memAdrH, regSegment, bOrder, isMicrochip));
            memAdrH += 2;
            variablesList.Add(new ModBusVariableFloat32("Коэффициент усиления ADC из ряда: 1,2,4,8,16,32,64,128 (Kou_adc)", memAdrH, regSegment, bOrder, isMicrochip));
            memAdrH += 2;
            variablesList.Add(new ModBusVariableFloat32("резерв ()", memAdrH, regSegment, bOrder, isMicrochip));
            memAdrH += 2;

            tmpInt = variablesList.Count;
            MakeNewGroupAndAddToBuf(ind, tmpInt, cp.GetNextColor(), "Идентификаторы");

            ind = variablesList.Count;
            // P_zero is at 44, and the eight correction coefficients follow at 46–60.
            variablesList.Add(new ModBusVariableFloat32("Pout, соответствующее отображаемому 0Па (101325 Па для абсолютников) (P_zero)", memAdrH, regSegment, bOrder, isMicrochip));
            memAdrH += 2;

            variablesList.Add(new ModBusVariableFloat32("Коэффициент температурной коррекции давления (kt0_0_P)", memAdrH, regSegment, bOrder, isMicrochip));
            memAdrH += 2;
            variablesList.Add(new ModBusVariableFloat32("Коэффициент температурной коррекции давления (kt0_1_P)", memAdrH, regSegment, bOrder, isMicrochip));
            memAdrH += 2;
            variablesList.Add(new ModBusVariableFloat32("Коэффициент температурной коррекции давления (kt1_0_P)", memAdrH, regSegment, bOrder, isMicrochip));
            memAdrH += 2;
            variablesList.Add(new ModBusVariableFloat32("Коэффициент температурной коррекции давления (kt1_1_P)", memAdrH, regSegment, bOrder, isMicrochip));
            memAdrH += 2;
            variablesList.Add(new ModBusVariableFloat32("Коэффициент температурной коррекции температуры (kt0_T)", memAdrH, regSegment, bOrder, isMicrochip));
            memAdrH += 2;
            variablesList.Add(new ModBusVariableFloat32("Коэффициент температурной коррекции температуры (kt1_T)", memAdrH, regSegment, bOrder, isMicrochip));
            memAdrH += 2;
            variablesList.Add(new ModBusVariableFloat32("Коэффициент температурной коррекции аналогового выхода (kt0_UIout)", memAdrH, regSegment, bOrder, isMicrochip));
            memAdrH += 2;
            variablesList.Add(new ModBusVariableFloat32("Коэффициент температурной коррекции аналогового выхода (kt1_UIout)", memAdrH, regSegment, bOrder, isMicrochip));
            memAdrH += 2;

            tmpInt = variablesList.Count;
            MakeNewGroupAndAddToBuf(ind, tmpInt, cp.GetNextColor(), "Коэффициенты коррекции");

            ind = variablesList.Count;
            // The version block starts at 62: the two versions are at 62 and 64, the four reserves
            // at 66–72, and memAdrH ends at 74.
            variablesList.Add(new ModBusVariableFloat32("Версия метролог. значимого ПО (Ver_MZPO)", memAdrH, regSegment, bOrder, isMicrochip));
            memAdrH += 2;
            variablesList.Add(new ModBusVariableFloat32("Версия метролог. незначимого ПО (Ver_MNZPO)", memAdrH, regSegment, bOrder, isMicrochip));
            memAdrH += 2;

            for (Int32 i = 0; i < 4; i++)
            {
                variablesList.Add(new ModBusVariableFloat32("Резерв " + (i + 1).ToString(), memAdrH, regSegment, bOrder, isMicrochip));
                memAdrH += 2;
            }
            tmpInt = variablesList.Count;
            MakeNewGroupAndAddToBuf(ind, tmpInt, cp.GetNextColor(), "Версии ПО");
        }
    }
}
