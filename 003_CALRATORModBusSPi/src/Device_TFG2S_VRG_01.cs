/*
 * Defines the meter's register map as ModBus variables and groups them for display. The
 * constructor walks the device's address ranges in order, adding typed variables to the inherited
 * variablesList and advancing a running address by each variable's register width. Widths are 1
 * for UInt16, 2 for Float32 and UInt32, 4 for Float64, 7 for a date, and 10 or mv.Quantity for
 * ModBusVariableTelefonAKO_00 entries. After each range, the new index span (end exclusive), the
 * next ColorPicker color and a caption go to MakeNewGroupAndAddToBuf. Multi-register values use
 * the class-wide bytesOrder from the archive-access part.
 */
using System;
using CALRATOR.ModBusAPI;
using System.Windows.Forms;

namespace CALRATOR.ModBus.SPISC
{
    [Serializable()]
    partial class Device_TFG2S_VRG_01 : ModBusSlaveDevice
    {
        /// <summary>
        /// Every variable is created here once, in a fixed sequence. The order of the Add calls
        /// therefore fixes the list indices and the group sequence, and in the chained
        /// holding-register ranges it also fixes every address.
        /// </summary>
        public Device_TFG2S_VRG_01()
            : base(1, "Расходомер TFG-2S", 30, 1000, 1)
        { // :base(1, ..)  адрес (x01 )
            // Each group below asks this picker for its next color in turn, so group colors follow
            // the order in which groups are made.
            ColorPicker colorPicker = new ColorPicker();

            // Мгновенные значения
            bool readOnly = false;
            // readOnly, isBCD and isMicrochip stay false for the whole constructor and are passed
            // through to every variable that takes them.
            bool isBCD = false;
            bool isMicrochip = false;
            int variablesFirst;
            int variablesLast;
            // mv is reused for variables that need a property such as ShowHex set before they are
            // added to the list.
            ModBusVariable mv;
            UInt16 begAddr = 0x5000;
            // Each group is bracketed the same way: variablesFirst is the list count before its
            // Adds and variablesLast the count after them, so the span is first inclusive, last
            // exclusive.
            variablesFirst = variablesList.Count;
            // Instant values are input registers from 0x5000. The twelve floats sit at 0x5000,
            // 0x5002, and so on up to 0x5016, each taking two registers in bytesOrder.
            variablesList.Add(new ModBusVariableFloat32("Расход приведенный к стандартным условиям", begAddr, ModBusMemSegment.InputRegisters, bytesOrder, isMicrochip, readOnly)); begAddr += 2;
            variablesList.Add(new ModBusVariableFloat32("Номер диапазона", begAddr, ModBusMemSegment.InputRegisters, bytesOrder, isMicrochip, readOnly)); begAddr += 2;
            variablesList.Add(new ModBusVariableFloat32("Избыточное давление газа", begAddr, ModBusMemSegment.InputRegisters, bytesOrder, isMicrochip, readOnly)); begAddr += 2;
            variablesList.Add(new ModBusVariableFloat32("Абсолютное давление газа", begAddr, ModBusMemSegment.InputRegisters, bytesOrder, isMicrochip, readOnly)); begAddr += 2;
            variablesList.Add(new ModBusVariableFloat32("Температура газа", begAddr, ModBusMemSegment.InputRegisters, bytesOrder, isMicrochip, readOnly)); begAddr += 2;
            variablesList.Add(new ModBusVariableFloat32("Температура анемометра", begAddr, ModBusMemSegment.InputRegisters, bytesOrder, isMicrochip, readOnly)); begAddr += 2;
            variablesList.Add(new ModBusVariableFloat32("Дельта", begAddr, ModBusMemSegment.InputRegisters, bytesOrder, isMicrochip, readOnly)); begAddr += 2;
            variablesList.Add(new ModBusVariableFloat32("Число Рейнольдса", begAddr, ModBusMemSegment.InputRegisters, bytesOrder, isMicrochip, readOnly)); begAddr += 2;
            variablesList.Add(new ModBusVariableFloat32("MgnModBus.Up", begAddr, ModBusMemSegment.InputRegisters, bytesOrder, isMicrochip, readOnly)); begAddr += 2;
            variablesList.Add(new ModBusVariableFloat32("Ток термоанемометра", begAddr, ModBusMemSegment.InputRegisters, bytesOrder, isMicrochip, readOnly)); begAddr += 2;
            variablesList.Add(new ModBusVariableFloat32("Сопротивление термометра", begAddr, ModBusMemSegment.InputRegisters, bytesOrder, isMicrochip, readOnly)); begAddr += 2;
            variablesList.Add(new ModBusVariableFloat32("Напряжение термоанемометра", begAddr, ModBusMemSegment.InputRegisters, bytesOrder, isMicrochip, readOnly)); begAddr += 2;
            // The two 32-bit words at 0x5018 and 0x501A are shown in hex rather than decimal; the
            // range ends before 0x501C.
            mv = new ModBusVariableUInt32("32-битное слово НС", begAddr, ModBusMemSegment.InputRegisters, bytesOrder, isBCD, readOnly); mv.ShowHex = true;
            variablesList.Add(mv); begAddr += 2;
            mv = new ModBusVariableUInt32("32-битное слово предупреждений", begAddr, ModBusMemSegment.InputRegisters, bytesOrder, isBCD, readOnly); mv.ShowHex = true;
            variablesList.Add(mv); begAddr += 2;
            // variablesLast must be taken after the last Add of a group; a variable added after
            // this point would fall outside the group.
            variablesLast = variablesList.Count; // не включительно
            base.MakeNewGroupAndAddToBuf(variablesFirst, variablesLast, colorPicker.GetNextColor(), "Мгновенные значения");

            // Настроечные коэф. с паролем
            begAddr = 0x4000;
            variablesFirst = variablesList.Count;
            // Holding registers from 0x4000: seven one-register settings at 0x4000 to 0x4006, then
            // the 32-bit control register at 0x4007-0x4008, then the password from 0x4009.
            variablesList.Add(new ModBusVariableUInt16("Начало суток (час)", begAddr, ModBusMemSegment.HoldingRegisters, isBCD, readOnly)); begAddr += 1;
            variablesList.Add(new ModBusVariableUInt16("Расчётные сутки", begAddr, ModBusMemSegment.HoldingRegisters, isBCD, readOnly)); begAddr += 1;
            variablesList.Add(new ModBusVariableUInt16("dTimeArhive", begAddr, ModBusMemSegment.HoldingRegisters, isBCD, readOnly)); begAddr += 1;
            variablesList.Add(new ModBusVariableUInt16("lengthRecArhive", begAddr, ModBusMemSegment.HoldingRegisters, isBCD, readOnly)); begAddr += 1;
            variablesList.Add(new ModBusVariableUInt16("Количество каналов для архивации", begAddr, ModBusMemSegment.HoldingRegisters, isBCD, readOnly)); begAddr += 1;
            variablesList.Add(new ModBusVariableUInt16("Log_N", begAddr, ModBusMemSegment.HoldingRegisters, isBCD, readOnly)); begAddr += 1;
            variablesList.Add(new ModBusVariableUInt16("Номер ПП", begAddr, ModBusMemSegment.HoldingRegisters, isBCD, readOnly)); begAddr += 1;
            mv = new ModBusVariableUInt32("Управляющий регистр", begAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isBCD, readOnly); mv.ShowHex = true;
            variablesList.Add(mv); begAddr += 2;
            // The password's width comes from mv.Quantity, not a fixed step. Every holding address
            // after it, through the last coefficient table, is counted from here, so a different
            // Quantity shifts all of them.
            mv = new ModBusVariableTelefonAKO_00("Пароль (до 19 символов)", begAddr, ModBusMemSegment.HoldingRegisters, false);
            variablesList.Add(mv); begAddr += (UInt16)mv.Quantity;
            variablesLast = variablesList.Count; // не включительно
            base.MakeNewGroupAndAddToBuf(variablesFirst, variablesLast, colorPicker.GetNextColor(), "Настроечные коэф. с паролем");

            // 2
            variablesFirst = variablesList.Count;
            // Continues right after the password with device time (7 registers), an archive
            // number, a 7-register archive record date and a 32-bit event number: 17 registers in
            // all. The number-then-date pair has the same order and size as the 8-register block
            // SetTimeOfSearchArcRecord writes.
            variablesList.Add(new ModBusVariableDateAKO_00("Время по прибору", begAddr, ModBusMemSegment.HoldingRegisters, ModBusDateTimeViewMode.DateAndTime, readOnly)); begAddr += 7;
            variablesList.Add(new ModBusVariableUInt16("Номер архива", begAddr, ModBusMemSegment.HoldingRegisters, isBCD, readOnly)); begAddr += 1;
            variablesList.Add(new ModBusVariableDateAKO_00("Дата/время архивной записи", begAddr, ModBusMemSegment.HoldingRegisters, ModBusDateTimeViewMode.DateAndTime, readOnly)); begAddr += 7;
            variablesList.Add(new ModBusVariableUInt32("Номер события", begAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isBCD, readOnly)); begAddr += 2;
            variablesLast = variablesList.Count; // не включительно
            base.MakeNewGroupAndAddToBuf(variablesFirst, variablesLast, colorPicker.GetNextColor(), "Настройки 2");

            // 3
            variablesFirst = variablesList.Count;
            // Five flow values, two registers each, 10 registers in all, placed directly after the
            // event number.
            variablesList.Add(new ModBusVariableFloat32("Минимальный расход, м³/ч", begAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, readOnly)); begAddr += 2;
            variablesList.Add(new ModBusVariableFloat32("Максимальный расход, м³/ч", begAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, readOnly)); begAddr += 2;
            variablesList.Add(new ModBusVariableFloat32("Порог отсечки по расходу, м³/ч", begAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, readOnly)); begAddr += 2;
            variablesList.Add(new ModBusVariableFloat32("Договорной расход, м³/ч", begAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, readOnly)); begAddr += 2;
            variablesList.Add(new ModBusVariableFloat32("Договорной минимальный расход, м³/ч", begAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, readOnly)); begAddr += 2;
            variablesLast = variablesList.Count; // не включительно
            base.MakeNewGroupAndAddToBuf(variablesFirst, variablesLast, colorPicker.GetNextColor(), "Настройки 3");

            // 4
            variablesFirst = variablesList.Count;
            // Fourteen floats for gas composition and density, 28 registers in all. The captions
            // are shown as written, including the Latin ones.
            variablesList.Add(new ModBusVariableFloat32("Metan", begAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, readOnly)); begAddr += 2;
            variablesList.Add(new ModBusVariableFloat32("Etan", begAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, readOnly)); begAddr += 2;
            variablesList.Add(new ModBusVariableFloat32("Propan", begAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, readOnly)); begAddr += 2;
            variablesList.Add(new ModBusVariableFloat32("Butan", begAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, readOnly)); begAddr += 2;
            variablesList.Add(new ModBusVariableFloat32("Pentan", begAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, readOnly)); begAddr += 2;
            variablesList.Add(new ModBusVariableFloat32("Azot, %", begAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, readOnly)); begAddr += 2;
            variablesList.Add(new ModBusVariableFloat32("CO2, %", begAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, readOnly)); begAddr += 2;
            variablesList.Add(new ModBusVariableFloat32("Oxigen, %", begAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, readOnly)); begAddr += 2;
            variablesList.Add(new ModBusVariableFloat32("H2S, %", begAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, readOnly)); begAddr += 2;
            variablesList.Add(new ModBusVariableFloat32("Humidity", begAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, readOnly)); begAddr += 2;
            variablesList.Add(new ModBusVariableFloat32("N_butan, %", begAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, readOnly)); begAddr += 2;
            variablesList.Add(new ModBusVariableFloat32("N_pentan, %", begAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, readOnly)); begAddr += 2;
            variablesList.Add(new ModBusVariableFloat32("Hexan, %", begAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, readOnly)); begAddr += 2;
            variablesList.Add(new ModBusVariableFloat32("Плотность газа, кг/м³", begAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, readOnly)); begAddr += 2;
            variablesLast = variablesList.Count; // не включительно
            base.MakeNewGroupAndAddToBuf(variablesFirst, variablesLast, colorPicker.GetNextColor(), "Состав газа");

            // 5
            variablesFirst = variablesList.Count;
            // Nine floats, 18 registers in all. The captions starting with '>' are display names
            // and do not change addressing.
            variablesList.Add(new ModBusVariableFloat32("Диаметр трубы (внутр.), мм", begAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, readOnly)); begAddr += 2;
            variablesList.Add(new ModBusVariableFloat32("Барометрическое давление, мм.рт.ст.", begAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, readOnly)); begAddr += 2;
            variablesList.Add(new ModBusVariableFloat32("Договорное давление, МПа", begAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, readOnly)); begAddr += 2;
            variablesList.Add(new ModBusVariableFloat32("Договорная температура, °С", begAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, readOnly)); begAddr += 2;
            variablesList.Add(new ModBusVariableFloat32(">KoefPP.Rndog", begAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, readOnly)); begAddr += 2;
            variablesList.Add(new ModBusVariableFloat32(">KoefPP.dTdog", begAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, readOnly)); begAddr += 2;
            variablesList.Add(new ModBusVariableFloat32(">KoefPP.KdT", begAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, readOnly)); begAddr += 2;
            variablesList.Add(new ModBusVariableFloat32("Максимальная температура, °С", begAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, readOnly)); begAddr += 2;
            variablesList.Add(new ModBusVariableFloat32("Минимальная температура, °С", begAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, readOnly)); begAddr += 2;
            variablesLast = variablesList.Count; // не включительно
            base.MakeNewGroupAndAddToBuf(variablesFirst, variablesLast, colorPicker.GetNextColor(), "Настроечные коэф. 4");

            // 6
            variablesFirst = variablesList.Count;
            // Twelve floats, 24 registers in all, continuing the same chain of holding addresses.
            variablesList.Add(new ModBusVariableFloat32("KoefPP.Up_max", begAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, readOnly)); begAddr += 2;
            variablesList.Add(new ModBusVariableFloat32("KoefPP.Up_min", begAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, readOnly)); begAddr += 2;
            variablesList.Add(new ModBusVariableFloat32("KoefPP.UncMaxDD", begAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, readOnly)); begAddr += 2;
            variablesList.Add(new ModBusVariableFloat32("KoefPP.UncMinDD", begAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, readOnly)); begAddr += 2;
            variablesList.Add(new ModBusVariableFloat32("KoefPP.PmaxU", begAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, readOnly)); begAddr += 2;
            variablesList.Add(new ModBusVariableFloat32("KoefPP.PminU", begAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, readOnly)); begAddr += 2;
            variablesList.Add(new ModBusVariableFloat32("KoefPP.Ip_max", begAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, readOnly)); begAddr += 2;
            variablesList.Add(new ModBusVariableFloat32("KoefPP.Ip_min", begAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, readOnly)); begAddr += 2;
            variablesList.Add(new ModBusVariableFloat32("KoefPP.IncMaxDD", begAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, readOnly)); begAddr += 2;
            variablesList.Add(new ModBusVariableFloat32("KoefPP.IncMinDD", begAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, readOnly)); begAddr += 2;
            variablesList.Add(new ModBusVariableFloat32("KoefPP.PmaxI", begAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, readOnly)); begAddr += 2;
            variablesList.Add(new ModBusVariableFloat32("KoefPP.PminI", begAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, readOnly)); begAddr += 2;
            variablesLast = variablesList.Count; // не включительно
            base.MakeNewGroupAndAddToBuf(variablesFirst, variablesLast, colorPicker.GetNextColor(), "Настройки 5");

            // 7
            variablesFirst = variablesList.Count;
            // Mixed block of 48 registers: two 32-bit words, a 10-register string, two floats,
            // then three more 10-register strings.
            variablesList.Add(new ModBusVariableUInt32(">KoefPP.NetworkAdress", begAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isBCD, readOnly)); begAddr += 2;
            // The second 32-bit word is shown in hex, like the other register-style words in this
            // map.
            mv = new ModBusVariableUInt32("KoefPP.driveReg", begAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isBCD, readOnly); mv.ShowHex = true;
            variablesList.Add(mv); begAddr += 2;
            // Unlike the password, these entries step the address by a fixed 10. That step must
            // equal each such variable's register width for the later addresses to line up.
            variablesList.Add(new ModBusVariableTelefonAKO_00(">KoefPP.Серийный номер", begAddr, ModBusMemSegment.HoldingRegisters, false)); begAddr += 10;
            variablesList.Add(new ModBusVariableFloat32(">KoefPP.vMPO", begAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, readOnly)); begAddr += 2;
            variablesList.Add(new ModBusVariableFloat32(">KoefPP.vPO", begAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, readOnly)); begAddr += 2;
            variablesList.Add(new ModBusVariableTelefonAKO_00(">KoefPP.NameDevice", begAddr, ModBusMemSegment.HoldingRegisters, false)); begAddr += 10;
            variablesList.Add(new ModBusVariableTelefonAKO_00(">KoefPP.DateProduction", begAddr, ModBusMemSegment.HoldingRegisters, false)); begAddr += 10;
            variablesList.Add(new ModBusVariableTelefonAKO_00(">KoefPP.Producer", begAddr, ModBusMemSegment.HoldingRegisters, false)); begAddr += 10;
            variablesLast = variablesList.Count; // не включительно
            base.MakeNewGroupAndAddToBuf(variablesFirst, variablesLast, colorPicker.GetNextColor(), "Настройки 6");
            // !! Порядок _Float32 важен для программы
            variablesFirst = variablesList.Count;
            // Eight floats, 16 registers, directly after the mixed block.
            variablesList.Add(new ModBusVariableFloat32("Qk", begAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, readOnly)); begAddr += 2;
            variablesList.Add(new ModBusVariableFloat32("Qb", begAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, readOnly)); begAddr += 2;
            variablesList.Add(new ModBusVariableFloat32("Tk", begAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, readOnly)); begAddr += 2;
            variablesList.Add(new ModBusVariableFloat32("Tb", begAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, readOnly)); begAddr += 2;
            variablesList.Add(new ModBusVariableFloat32("TAk", begAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, readOnly)); begAddr += 2;
            variablesList.Add(new ModBusVariableFloat32("TAb", begAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, readOnly)); begAddr += 2;
            variablesList.Add(new ModBusVariableFloat32("Pk", begAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, readOnly)); begAddr += 2;
            variablesList.Add(new ModBusVariableFloat32("Pb", begAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, readOnly)); begAddr += 2;
            variablesLast = variablesList.Count; // не включительно
            base.MakeNewGroupAndAddToBuf(variablesFirst, variablesLast, colorPicker.GetNextColor(), "Настройки 7");

            // 8 - Rej
            UInt16 tmpBegAddr = begAddr;
            // The six tables below use a separate cursor, tmpBegAddr, that starts where the floats
            // above end. begAddr is not advanced by them and is reset to 0x7000 afterwards.
            ModBusMemSegment memSegment = ModBusMemSegment.HoldingRegisters;
            variablesFirst = variablesList.Count;
            // i steps 0, 2, ... 14, giving eight floats named Rej_0 to Rej_7 at tmpBegAddr+0 to
            // +14 (the name index is i/2).
            for (int i = 0; i < 16; i += 2)
            {
                variablesList.Add(new ModBusVariableFloat32("Rej_" + (i / 2), (UInt16)(i + tmpBegAddr), memSegment, bytesOrder, isMicrochip, readOnly));
            }
            // The cursor then moves by 16, the table's full width, so the next table starts right
            // after Rej_7.
            tmpBegAddr += 16; variablesLast = variablesList.Count;
            base.MakeNewGroupAndAddToBuf(variablesFirst, variablesLast, colorPicker.GetNextColor(), "числа Рейнольдса");

            // 9
            variablesFirst = variablesList.Count;
            // Same eight-float pattern, starting 16 registers after the start of the Rej table.
            for (int i = 0; i < 16; i += 2)
            {
                variablesList.Add(new ModBusVariableFloat32("A_" + (i / 2), (UInt16)(i + tmpBegAddr), memSegment, bytesOrder, isMicrochip, readOnly));
            }
            // The two statements here are independent, so taking variablesLast before moving the
            // cursor gives the same result as in the other tables.
            variablesLast = variablesList.Count; tmpBegAddr += 16;
            base.MakeNewGroupAndAddToBuf(variablesFirst, variablesLast, colorPicker.GetNextColor(), "Коэффициенты А");

            // 10
            variablesFirst = variablesList.Count;
            // Same layout again: eight floats over 16 registers from the current cursor.
            for (int i = 0; i < 16; i += 2)
            {
                variablesList.Add(new ModBusVariableFloat32("N_" + (i / 2), (UInt16)(i + tmpBegAddr), memSegment, bytesOrder, isMicrochip, readOnly));
            }
            tmpBegAddr += 16; variablesLast = variablesList.Count;
            base.MakeNewGroupAndAddToBuf(variablesFirst, variablesLast, colorPicker.GetNextColor(), "Коэффициенты N");

            // 11
            variablesFirst = variablesList.Count;
            // Same layout, named B_0 to B_7.
            for (int i = 0; i < 16; i += 2)
            {
                variablesList.Add(new ModBusVariableFloat32("B_" + (i / 2), (UInt16)(i + tmpBegAddr), memSegment, bytesOrder, isMicrochip, readOnly));
            }
            tmpBegAddr += 16; variablesLast = variablesList.Count;
            base.MakeNewGroupAndAddToBuf(variablesFirst, variablesLast, colorPicker.GetNextColor(), "Коэффициенты B");
            
            // 12
            variablesFirst = variablesList.Count;
            // Same layout, named K_0 to K_7; only the caption string becomes the group name.
            for (int i = 0; i < 16; i += 2)
            {
                variablesList.Add(new ModBusVariableFloat32("K_" + (i / 2), (UInt16)(i + tmpBegAddr), memSegment, bytesOrder, isMicrochip, readOnly));
            }
            tmpBegAddr += 16; variablesLast = variablesList.Count;
            base.MakeNewGroupAndAddToBuf(variablesFirst, variablesLast, colorPicker.GetNextColor(), "Коэффициенты M");
            
            // 13
            variablesFirst = variablesList.Count;
            // Last table, P_0 to P_7. After it, tmpBegAddr points just past the six tables, 96
            // registers after the eight floats above.
            for (int i = 0; i < 16; i += 2)
            {
                variablesList.Add(new ModBusVariableFloat32("P_" + (i / 2), (UInt16)(i + tmpBegAddr), memSegment, bytesOrder, isMicrochip, readOnly));
            }
            tmpBegAddr += 16; variablesLast = variablesList.Count;
            base.MakeNewGroupAndAddToBuf(variablesFirst, variablesLast, colorPicker.GetNextColor(), "диапазоны по давлению");

            // ArhiveEvInf
            begAddr = 0x7000;
            // Event-archive status in input registers from 0x7000: three 32-bit values at 0x7000,
            // 0x7002 and 0x7004, then two 7-register dates at 0x7006 and 0x700D, ending before
            // 0x7014.
            variablesFirst = variablesList.Count;
            variablesList.Add(new ModBusVariableUInt32("ArhiveEvInfModbus.BeginAdr", begAddr, ModBusMemSegment.InputRegisters, bytesOrder, isBCD, readOnly)); begAddr += 2;
            variablesList.Add(new ModBusVariableUInt32("ArhiveEvInfModbus.EndAdr", begAddr, ModBusMemSegment.InputRegisters, bytesOrder, isBCD, readOnly)); begAddr += 2;
            variablesList.Add(new ModBusVariableUInt32("ArhiveEvInfModbus.Cnt", begAddr, ModBusMemSegment.InputRegisters, bytesOrder, isBCD, readOnly)); begAddr += 2;
            variablesList.Add(new ModBusVariableDateAKO_00("ArhiveEvInfModbus.BeginTDT", begAddr, ModBusMemSegment.InputRegisters, ModBusDateTimeViewMode.DateAndTime, readOnly)); begAddr += 7;
            variablesList.Add(new ModBusVariableDateAKO_00("ArhiveEvInfModbus.EndTDT", begAddr, ModBusMemSegment.InputRegisters, ModBusDateTimeViewMode.DateAndTime, readOnly)); begAddr += 7;
            variablesLast = variablesList.Count; // не включительно
            base.MakeNewGroupAndAddToBuf(variablesFirst, variablesLast, colorPicker.GetNextColor(), "Состояние архива событий");

            // Доп. данные
            begAddr = 0x8000;
            // Extra data in holding registers from 0x8000: a 7-register date, two 32-bit counters
            // at 0x8007 and 0x8009, three doubles at 0x800B, 0x800F and 0x8013, then six single
            // registers from 0x8017 to 0x801C.
            variablesFirst = variablesList.Count;
            variablesList.Add(new ModBusVariableDateAKO_00("Дата и время последней записи в архив (Time)", begAddr, ModBusMemSegment.HoldingRegisters, ModBusDateTimeViewMode.DateAndTime, readOnly)); begAddr += 7;
            variablesList.Add(new ModBusVariableUInt32("Время работы в секундах (TimeWork)", begAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isBCD, readOnly)); begAddr += 2;
            variablesList.Add(new ModBusVariableUInt32("Время простоя в секундах (TimeUnWork)", begAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isBCD, readOnly)); begAddr += 2;
            // ModBusVariableFloat64 takes bytesOrder but no isMicrochip flag, and each one spans
            // four registers.
            variablesList.Add(new ModBusVariableFloat64("Расход нормальный средний для восстановления при НС (Qn_sr)", begAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, readOnly)); begAddr += 4;
            variablesList.Add(new ModBusVariableFloat64("Для расчета средней Т и востановления при НС (sumT)", begAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, readOnly)); begAddr += 4;
            variablesList.Add(new ModBusVariableFloat64("Для расчета среднего P и востановления при НС (sumP)", begAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, readOnly)); begAddr += 4;
            variablesList.Add(new ModBusVariableUInt16("Для востановления при НС (dTimeArhive)", begAddr, ModBusMemSegment.HoldingRegisters, isBCD, readOnly)); begAddr += 1;
            variablesList.Add(new ModBusVariableUInt16("Для востановления при НС (lengthRecArhive)", begAddr, ModBusMemSegment.HoldingRegisters, isBCD, readOnly)); begAddr += 1;
            variablesList.Add(new ModBusVariableUInt16("Счетчик пребывания в НС (cnt_NS)", begAddr, ModBusMemSegment.HoldingRegisters, isBCD, readOnly)); begAddr += 1;
            variablesList.Add(new ModBusVariableUInt16("Номер архива (N_arhieve)", begAddr, ModBusMemSegment.HoldingRegisters, isBCD, readOnly)); begAddr += 1;
            variablesList.Add(new ModBusVariableUInt16("Логический номер опрашиваемого ПП (ID_PP)", begAddr, ModBusMemSegment.HoldingRegisters, isBCD, readOnly)); begAddr += 1;
            // The last register, 0x801C, is shown in hex; the group ends before 0x801D.
            mv = new ModBusVariableUInt16("CRC16", begAddr, ModBusMemSegment.HoldingRegisters, isBCD, readOnly); mv.ShowHex = true;
            variablesList.Add(mv); begAddr += 1;
            variablesLast = variablesList.Count; // не включительно
            base.MakeNewGroupAndAddToBuf(variablesFirst, variablesLast, colorPicker.GetNextColor(), "Доп. данные");
        }
    }
}
