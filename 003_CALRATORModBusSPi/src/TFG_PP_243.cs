/*
 * Builds the register map of one Modbus slave device entirely inside its constructor. It appends
 * variable descriptors to the inherited variablesList: first a block of input registers, then a
 * block of holding registers. Each descriptor's address comes from a running counter that is
 * advanced by the width of the entry just added, so list order and address order match and there
 * are no gaps. After each run of entries, MakeNewGroupAndAddToBuf receives the list index where
 * the run began and the list count after it, which turns the run into a named, colored group.
 * Inserting, removing or reordering any entry shifts the address of every entry after it in the
 * same segment.
 */
using System.Collections.Generic;
using System.Drawing;
using CALRATOR.ModBusAPI;
using System;

namespace CALRATOR.ModBus.SPISC
{
    /// <summary>
    /// Marked with the Serializable attribute, so the .NET serializer accepts instances of this
    /// type; the class adds no fields of its own, only the constructor.
    /// </summary>
    [Serializable()]
    class TFG_PP_243 : ModBusSlaveDevice
    {
        /// <summary>
        /// Fills the whole variable table when the device object is created. The base call passes
        /// the display name and fixed numeric arguments whose meaning is defined in
        /// ModBusSlaveDevice, not here. In total 717 descriptors are added: 139 before the segment
        /// switch and 578 after it.
        /// </summary>
        public TFG_PP_243()
            : base(1, "Расходомер TFG-2.45 (ПП)", 50, 1000, 1)
        {
            // One picker serves the whole constructor, so each GetNextColor call continues the
            // same sequence. Groups get colors in the order they are created, so moving a group
            // changes which color it and every later picker-colored group receives.
            ColorPicker color_picker = new ColorPicker();

            // Every numeric descriptor below is built with this same byte order, and isMicrochip
            // stays false for every float; changing either value here changes the decoding of all
            // of them at once.
            ModBusBytesOrder order = ModBusBytesOrder.BE_3412;
            bool isMicrochip = false;
            // group_begin holds the list index of the first entry of the group being built. It
            // must be set to variablesList.Count before the first Add of each group; if it were
            // not reset, the next group would also cover the previous group's entries.
            int group_begin = 0;
            int group_end = 0;
            // addr is the running input-register address. Every Float32 and UInt32 entry advances
            // it by 2, two 16-bit registers per 32-bit value. The first entry therefore sits at 0,
            // the second at 2, the third at 4.
            ushort addr = 0;
            // Every entry added until ms is reassigned further down is placed in the
            // input-register segment.
            ModBusMemSegment ms = ModBusMemSegment.InputRegisters;

            // Thermometer group: three floats at addresses 0, 2 and 4, list indices 0 to 2,
            // leaving addr at 6. List index and register address are different numbers; the third
            // entry is index 2 but address 4.
            group_begin = variablesList.Count;
            variablesList.Add(new ModBusVariableFloat32("Сопротивление датчика температуры газа", addr, ms, order, isMicrochip));
            // Incrementing after every Add keeps the map gapless; if one increment were dropped,
            // the next variable would be placed on the same registers as the previous one.
            addr += 2;

            variablesList.Add(new ModBusVariableFloat32("Температура газа", addr, ms, order, isMicrochip));
            addr += 2;

            variablesList.Add(new ModBusVariableFloat32("Температура газа усреднённая", addr, ms, order, isMicrochip));
            addr += 2;
            // The end argument is variablesList.Count read after the last Add, so together with
            // group_begin it spans exactly the entries added since group_begin was set, here
            // indices 0, 1 and 2.
            MakeNewGroupAndAddToBuf(group_begin, variablesList.Count, color_picker.GetNextColor(), "Параметры термометра");

            // Seven anemometer floats at addresses 6 through 18, list indices 3 to 9; addr ends at
            // 20.
            group_begin = variablesList.Count;
            variablesList.Add(new ModBusVariableFloat32("Напряжение на анемометре", addr, ms, order, isMicrochip));
            addr += 2;

            variablesList.Add(new ModBusVariableFloat32("Ток анемометра", addr, ms, order, isMicrochip));
            addr += 2;

            variablesList.Add(new ModBusVariableFloat32("Мощность анемометра", addr, ms, order, isMicrochip));
            addr += 2;

            variablesList.Add(new ModBusVariableFloat32("Сопротивление анемометра", addr, ms, order, isMicrochip));
            addr += 2;

            variablesList.Add(new ModBusVariableFloat32("Температура анемометра", addr, ms, order, isMicrochip));
            addr += 2;

            variablesList.Add(new ModBusVariableFloat32("Дельта", addr, ms, order, isMicrochip));
            addr += 2;

            variablesList.Add(new ModBusVariableFloat32("Напряжение управления нагревателем", addr, ms, order, isMicrochip));
            addr += 2;
            // The group gets the picker's second color because it is the second call to
            // GetNextColor.
            MakeNewGroupAndAddToBuf(group_begin, variablesList.Count, color_picker.GetNextColor(), "Параметры анемометра");

            // Six averaged values at 20 through 30, list indices 10 to 15; addr ends at 32. This
            // group has one entry fewer than the previous one, so its addresses cannot be computed
            // from the instantaneous group by a fixed offset per entry.
            group_begin = variablesList.Count;
            variablesList.Add(new ModBusVariableFloat32("Напряжение на анемометре усреднённое", addr, ms, order, isMicrochip));
            addr += 2;

            variablesList.Add(new ModBusVariableFloat32("Ток анемометра усреднённый", addr, ms, order, isMicrochip));
            addr += 2;

            variablesList.Add(new ModBusVariableFloat32("Мощность анемометра усреднённая", addr, ms, order, isMicrochip));
            addr += 2;

            variablesList.Add(new ModBusVariableFloat32("Сопротивление анемометра усреднённое", addr, ms, order, isMicrochip));
            addr += 2;

            variablesList.Add(new ModBusVariableFloat32("Температура анемометра усреднённая", addr, ms, order, isMicrochip));
            addr += 2;

            variablesList.Add(new ModBusVariableFloat32("Дельта усреднённая", addr, ms, order, isMicrochip));
            addr += 2;
            MakeNewGroupAndAddToBuf(group_begin, variablesList.Count, color_picker.GetNextColor(), "Параметры анемометра усреднённые");

            // Four ДД values at 32 through 38, indices 16 to 19; addr ends at 40.
            group_begin = variablesList.Count;
            variablesList.Add(new ModBusVariableFloat32("Ток ДД", addr, ms, order, isMicrochip));
            addr += 2;

            variablesList.Add(new ModBusVariableFloat32("Напряжение ДД", addr, ms, order, isMicrochip));
            addr += 2;

            variablesList.Add(new ModBusVariableFloat32("Давление газа избыточное", addr, ms, order, isMicrochip));
            addr += 2;

            variablesList.Add(new ModBusVariableFloat32("Давление газа абсолютное", addr, ms, order, isMicrochip));
            addr += 2;
            MakeNewGroupAndAddToBuf(group_begin, variablesList.Count, color_picker.GetNextColor(), "Параметры ДД");

            // Three averaged ДД values at 40, 42 and 44, indices 20 to 22; addr ends at 46.
            group_begin = variablesList.Count;
            variablesList.Add(new ModBusVariableFloat32("Ток ДД усреднённый", addr, ms, order, isMicrochip));
            addr += 2;

            variablesList.Add(new ModBusVariableFloat32("Давление газа избыточное усреднённое", addr, ms, order, isMicrochip));
            addr += 2;

            variablesList.Add(new ModBusVariableFloat32("Давление газа абсолютное усреднённое", addr, ms, order, isMicrochip));
            addr += 2;
            MakeNewGroupAndAddToBuf(group_begin, variablesList.Count, color_picker.GetNextColor(), "Параметры ДД усреднённые");

            // Five floats at 46 through 54, indices 23 to 27, ending addr at 56. This group and
            // the next are given the same title; they are two separate groups, each covering its
            // own index range.
            group_begin = variablesList.Count;
            variablesList.Add(new ModBusVariableFloat32("Температура газа - первичный параметр", addr, ms, order, isMicrochip));
            addr += 2;

            variablesList.Add(new ModBusVariableFloat32("Абс. давление газа - первичный параметр", addr, ms, order, isMicrochip));
            addr += 2;

            // The label contains a carriage return and line feed, so the display text spans two
            // lines; the bracketed part is ordinary label text.
            variablesList.Add(new ModBusVariableFloat32("Влажность газа - перв. параметр\r\n[Humidity_first]", addr, ms, order, isMicrochip));
            addr += 2;

            variablesList.Add(new ModBusVariableFloat32("Ток анемометра - перв. параметр", addr, ms, order, isMicrochip));
            addr += 2;

            variablesList.Add(new ModBusVariableFloat32("Мощность анемометра - перв. параметр", addr, ms, order, isMicrochip));
            addr += 2;
            MakeNewGroupAndAddToBuf(group_begin, variablesList.Count, color_picker.GetNextColor(), "Расчёт плотности");

            // Four floats at 56 through 62, indices 28 to 31; addr ends at 64.
            group_begin = variablesList.Count;
            variablesList.Add(new ModBusVariableFloat32("Fg", addr, ms, order, isMicrochip));
            addr += 2;

            variablesList.Add(new ModBusVariableFloat32("Lg", addr, ms, order, isMicrochip));
            addr += 2;

            variablesList.Add(new ModBusVariableFloat32("Диапазон по давлению", addr, ms, order, isMicrochip));
            addr += 2;

            variablesList.Add(new ModBusVariableFloat32("Плотность (расчётная)", addr, ms, order, isMicrochip));
            addr += 2;
            MakeNewGroupAndAddToBuf(group_begin, variablesList.Count, color_picker.GetNextColor(), "Расчёт плотности");

            // Flow-calculation group at 64 through 72, indices 32 to 36; addr ends at 74.
            group_begin = variablesList.Count;
            variablesList.Add(new ModBusVariableFloat32("Число Нуссельта нескорректир.", addr, ms, order, isMicrochip));
            addr += 2;

            variablesList.Add(new ModBusVariableFloat32("Число Нуссельта", addr, ms, order, isMicrochip));
            addr += 2;

            variablesList.Add(new ModBusVariableFloat32("Число Рейнольдса", addr, ms, order, isMicrochip));
            addr += 2;

            // This entry is read as an unsigned 32-bit integer inside a group of floats. It still
            // spans two registers, so the step stays 2. Its constructor receives an extra true
            // argument that the other UInt32 entries in this map do not get.
            variablesList.Add(new ModBusVariableUInt32("Диапазон", addr, ms, order, false, true));
            addr += 2;

            variablesList.Add(new ModBusVariableFloat32("Мгновенный расход, м³/ч", addr, ms, order, isMicrochip));
            addr += 2;
            MakeNewGroupAndAddToBuf(group_begin, variablesList.Count, color_picker.GetNextColor(), "Расчёт расхода");

            // Diagnostics group starts at address 74, index 37. It holds two status words at 74
            // and 76, a counter at 78, and four ADC floats at 80 through 86. addr ends at 88.
            group_begin = variablesList.Count;
            // ShowHex is set on the descriptor before it is added, so only these flagged words are
            // marked for hexadecimal display. A new object is constructed each time var32u is
            // reassigned, so the flagged entries never share an instance.
            ModBusVariableUInt32 var32u = new ModBusVariableUInt32("Нештатные ситуации", addr, ms, order, false);
            var32u.ShowHex = true;
            variablesList.Add(var32u);
            addr += 2;
            
            var32u = new ModBusVariableUInt32("Предупреждения", addr, ms, order, false);
            var32u.ShowHex = true;
            variablesList.Add(var32u);
            addr += 2;

            // Plain UInt32 without ShowHex, so this counter is left to the descriptor's default
            // display.
            variablesList.Add(new ModBusVariableUInt32("Номер текущего измерения (проверка слитности данных)", addr, ms, order, false));
            addr += 2;

            variablesList.Add(new ModBusVariableFloat32("Температура кристалла АЦП0", addr, ms, order, isMicrochip));
            addr += 2;

            variablesList.Add(new ModBusVariableFloat32("Напряжение питания АЦП0", addr, ms, order, isMicrochip));
            addr += 2;

            variablesList.Add(new ModBusVariableFloat32("Температура кристалла АЦП1", addr, ms, order, isMicrochip));
            addr += 2;

            variablesList.Add(new ModBusVariableFloat32("Напряжение питания АЦП1", addr, ms, order, isMicrochip));
            addr += 2;
            MakeNewGroupAndAddToBuf(group_begin, variablesList.Count, color_picker.GetNextColor(), "Диагностика");

            // Eight hex-flagged UInt32 words at 88 through 102, indices 44 to 51. Each uses the
            // same create, set ShowHex, add sequence; addr ends at 104.
            group_begin = variablesList.Count;
            var32u = new ModBusVariableUInt32("Kod_extUpt (Hex-коды АЦП)", addr, ms, order, false);
            var32u.ShowHex = true;
            variablesList.Add(var32u);
            addr += 2;

            var32u = new ModBusVariableUInt32("Kod_extIpt (Hex-коды АЦП)", addr, ms, order, false);
            var32u.ShowHex = true;
            variablesList.Add(var32u);
            addr += 2;

            var32u = new ModBusVariableUInt32("Kod_extDD (Hex-коды АЦП)", addr, ms, order, false);
            var32u.ShowHex = true;
            variablesList.Add(var32u);
            addr += 2;

            var32u = new ModBusVariableUInt32("Kod_extT (Hex-коды АЦП)", addr, ms, order, false);
            var32u.ShowHex = true;
            variablesList.Add(var32u);
            addr += 2;

            var32u = new ModBusVariableUInt32("Kod_extCT0 (Hex-коды АЦП)", addr, ms, order, false);
            var32u.ShowHex = true;
            variablesList.Add(var32u);
            addr += 2;

            var32u = new ModBusVariableUInt32("Kod_extVdd0 (Hex-коды АЦП)", addr, ms, order, false);
            var32u.ShowHex = true;
            variablesList.Add(var32u);
            addr += 2;

            var32u = new ModBusVariableUInt32("Kod_extCT1 (Hex-коды АЦП)", addr, ms, order, false);
            var32u.ShowHex = true;
            variablesList.Add(var32u);
            addr += 2;

            var32u = new ModBusVariableUInt32("Kod_extVdd1 (Hex-коды АЦП)", addr, ms, order, false);
            var32u.ShowHex = true;
            variablesList.Add(var32u);
            addr += 2;
            MakeNewGroupAndAddToBuf(group_begin, variablesList.Count, color_picker.GetNextColor(), "Диагностика 2");

            // Eight error counters at 104 through 118, indices 52 to 59. They are plain UInt32
            // with ShowHex left unset; addr ends at 120.
            group_begin = variablesList.Count;
            variablesList.Add(new ModBusVariableUInt32("Error_extUpt", addr, ms, order, false));
            addr += 2;

            variablesList.Add(new ModBusVariableUInt32("Error_extIpt", addr, ms, order, false));
            addr += 2;

            variablesList.Add(new ModBusVariableUInt32("Error_extDD", addr, ms, order, false));
            addr += 2;

            variablesList.Add(new ModBusVariableUInt32("Error_extT", addr, ms, order, false));
            addr += 2;

            variablesList.Add(new ModBusVariableUInt32("Error_extCT0", addr, ms, order, false));
            addr += 2;

            variablesList.Add(new ModBusVariableUInt32("Error_extVdd0", addr, ms, order, false));
            addr += 2;

            variablesList.Add(new ModBusVariableUInt32("Error_extCT1", addr, ms, order, false));
            addr += 2;

            variablesList.Add(new ModBusVariableUInt32("Error_extVdd1", addr, ms, order, false));
            addr += 2;
            MakeNewGroupAndAddToBuf(group_begin, variablesList.Count, color_picker.GetNextColor(), "Счётчики ошибок АЦП");

            // Four ADC input voltages at 120 through 126, indices 60 to 63; addr ends at 128.
            group_begin = variablesList.Count;
            variablesList.Add(new ModBusVariableFloat32("Vadc_extUpt", addr, ms, order, isMicrochip));
            addr += 2;

            variablesList.Add(new ModBusVariableFloat32("Vadc_extIpt", addr, ms, order, isMicrochip));
            addr += 2;

            variablesList.Add(new ModBusVariableFloat32("Vadc_extDD", addr, ms, order, isMicrochip));
            addr += 2;

            variablesList.Add(new ModBusVariableFloat32("Vadc_extT", addr, ms, order, isMicrochip));
            addr += 2;
            MakeNewGroupAndAddToBuf(group_begin, variablesList.Count, color_picker.GetNextColor(), "Напряжения на входах АЦП");

            // Fourteen entries from address 128 to 154, indices 64 to 77: twelve floats followed
            // by two hex-flagged UInt32 words. addr ends at 156.
            group_begin = variablesList.Count;
            variablesList.Add(new ModBusVariableFloat32("st_Qmgn", addr, ms, order, isMicrochip));
            addr += 2;

            variablesList.Add(new ModBusVariableFloat32("st_Diap", addr, ms, order, isMicrochip));
            addr += 2;

            variablesList.Add(new ModBusVariableFloat32("st_Pizb", addr, ms, order, isMicrochip));
            addr += 2;

            variablesList.Add(new ModBusVariableFloat32("st_Pabs", addr, ms, order, isMicrochip));
            addr += 2;

            variablesList.Add(new ModBusVariableFloat32("st_TemperC", addr, ms, order, isMicrochip));
            addr += 2;

            variablesList.Add(new ModBusVariableFloat32("st_Ta", addr, ms, order, isMicrochip));
            addr += 2;

            variablesList.Add(new ModBusVariableFloat32("st_Delta", addr, ms, order, isMicrochip));
            addr += 2;

            variablesList.Add(new ModBusVariableFloat32("st_Rej", addr, ms, order, isMicrochip));
            addr += 2;

            variablesList.Add(new ModBusVariableFloat32("st_Idd", addr, ms, order, isMicrochip));
            addr += 2;

            variablesList.Add(new ModBusVariableFloat32("st_Ita", addr, ms, order, isMicrochip));
            addr += 2;

            variablesList.Add(new ModBusVariableFloat32("st_Rpt", addr, ms, order, isMicrochip));
            addr += 2;

            variablesList.Add(new ModBusVariableFloat32("st_Upta", addr, ms, order, isMicrochip));
            addr += 2;

            // The two hex-flagged words close this group at addresses 152 and 154.
            var32u = new ModBusVariableUInt32("st_Alarm", addr, ms, order, false);
            var32u.ShowHex = true;
            variablesList.Add(var32u);
            addr += 2;
            
            var32u = new ModBusVariableUInt32("st_Warning", addr, ms, order, false);
            var32u.ShowHex = true;
            variablesList.Add(var32u);
            addr += 2;
            MakeNewGroupAndAddToBuf(group_begin, variablesList.Count, color_picker.GetNextColor(), "Структура для Петрова (мгн. данные)");

            // Fifty-eight floats named DebugParam_0 through DebugParam_57 take 116 registers, 156
            // through 270, indices 78 to 135; addr ends at 272. Each gets an extra true
            // constructor argument that the named floats above do not receive.
            group_begin = variablesList.Count;
            for (int i = 0; i < 58; i++)
            {
                variablesList.Add(new ModBusVariableFloat32("DebugParam_" + i.ToString(), addr, ms, order, isMicrochip, true));
                addr += 2;
            }
            MakeNewGroupAndAddToBuf(group_begin, variablesList.Count, color_picker.GetNextColor(), "Отладка алгоритмов");

            // Three floats with the label exactly as written, at 272, 274 and 276, indices 136 to
            // 138, ending addr at 278. 139 descriptors are in the list at this point.
            group_begin = variablesList.Count;
            for (int i = 0; i < 3; i++)
            {
                variablesList.Add(new ModBusVariableFloat32("Hfpltkbntkb", addr, ms, order, isMicrochip, true));
                addr += 2;
            }
            // This group is given Color.Black directly, so it does not advance the picker's color
            // sequence.
            MakeNewGroupAndAddToBuf(group_begin, variablesList.Count, Color.Black, "Отладка алгоритмов");

            //
            // INTERNAL VARIABLES
            //
            ms = ModBusMemSegment.HoldingRegisters;
            // The holding segment has its own counter starting again at 0, so input and holding
            // addresses overlap numerically. Entries can only be told apart by the segment value
            // each one was constructed with.
            ushort hold_addr = 0;

            // Identifier group starts at list index 139. It holds the network address at 0, the
            // hex-flagged control word at 2, and two version floats at 4 and 6.
            group_begin = variablesList.Count;
            variablesList.Add(new ModBusVariableUInt32("Сетевой адрес прибора", hold_addr, ms, order, false));
            hold_addr += 2;

            var32u = new ModBusVariableUInt32("Регистр управления", hold_addr, ms, order, false);
            var32u.ShowHex = true;
            variablesList.Add(var32u);
            hold_addr += 2;

            variablesList.Add(new ModBusVariableFloat32("Версия метролог. значимого ПО", hold_addr, ms, order, isMicrochip));
            hold_addr += 2;

            variablesList.Add(new ModBusVariableFloat32("Версия метролог. незначимого ПО", hold_addr, ms, order, isMicrochip));
            hold_addr += 2;

            // Each of these four entries advances hold_addr by 10 instead of 2, so ten registers
            // are reserved for each; they start at 8, 18, 28 and 38, and the counter ends at 48.
            // This type is constructed without the byte-order argument the numeric entries take.
            variablesList.Add(new ModBusVariableTelefonAKO_00("Серийный номер", hold_addr, ms, true));
            hold_addr += 10;

            variablesList.Add(new ModBusVariableTelefonAKO_00("Название прибора", hold_addr, ms, true));
            hold_addr += 10;

            variablesList.Add(new ModBusVariableTelefonAKO_00("Дата производства", hold_addr, ms, true));
            hold_addr += 10;

            variablesList.Add(new ModBusVariableTelefonAKO_00("Производитель", hold_addr, ms, true));
            hold_addr += 10;

            // group_end captures the count once and then becomes the next group_begin. This gives
            // the same value as reading Count twice, because nothing is added in between.
            group_end = variablesList.Count;
            MakeNewGroupAndAddToBuf(group_begin, group_end, color_picker.GetNextColor(), "Идентификаторы");
            group_begin = group_end;

            // Settings group at indices 147 to 153. It holds four floats at 48 through 54 and
            // three UInt32 display parameters at 56, 58 and 60; hold_addr ends at 62.
            variablesList.Add(new ModBusVariableFloat32("Атмосферное давление при н.у.", hold_addr, ms, order, isMicrochip));
            hold_addr += 2;

            variablesList.Add(new ModBusVariableFloat32("Договорное абсолютное давление", hold_addr, ms, order, isMicrochip));
            hold_addr += 2;

            variablesList.Add(new ModBusVariableFloat32("Договорное значение температуры", hold_addr, ms, order, isMicrochip));
            hold_addr += 2;

            variablesList.Add(new ModBusVariableFloat32("Плотность газа - константа", hold_addr, ms, order, isMicrochip));
            hold_addr += 2;

            variablesList.Add(new ModBusVariableUInt32("Номер экрана ЖКИ", hold_addr, ms, order, false));
            hold_addr += 2;

            variablesList.Add(new ModBusVariableUInt32("Яркость подсветки ЖКИ (0 - 65535)", hold_addr, ms, order, false));
            hold_addr += 2;

            variablesList.Add(new ModBusVariableUInt32("Контрастность ЖКИ (default 154)", hold_addr, ms, order, false));
            hold_addr += 2;

            group_end = variablesList.Count;
            MakeNewGroupAndAddToBuf(group_begin, group_end, color_picker.GetNextColor(), "Настройки");
            group_begin = group_end;

            // Six correction factors, multiplier and addend in pairs, at 62 through 72, indices
            // 154 to 159; hold_addr ends at 74.
            variablesList.Add(new ModBusVariableFloat32("Множ. поправки по темпер.", hold_addr, ms, order, isMicrochip));
            hold_addr += 2;

            variablesList.Add(new ModBusVariableFloat32("Слагаемое поправки по темпер.", hold_addr, ms, order, isMicrochip));
            hold_addr += 2;

            variablesList.Add(new ModBusVariableFloat32("Множ. поправки по темпер. анемометра", hold_addr, ms, order, isMicrochip));
            hold_addr += 2;

            variablesList.Add(new ModBusVariableFloat32("Слагаемое поправки по темпер. анемометра", hold_addr, ms, order, isMicrochip));
            hold_addr += 2;

            variablesList.Add(new ModBusVariableFloat32("Множ. поправки по давлению", hold_addr, ms, order, isMicrochip));
            hold_addr += 2;

            variablesList.Add(new ModBusVariableFloat32("Слагаемое поправки по давлению", hold_addr, ms, order, isMicrochip));
            hold_addr += 2;

            group_end = variablesList.Count;
            MakeNewGroupAndAddToBuf(group_begin, group_end, color_picker.GetNextColor(), "Настройки");
            group_begin = group_end;

            // Four test values at 74 through 80 and four smoothing coefficients at 82 through 88
            // form one group, indices 160 to 167. The blank line between them does not split the
            // group, since no MakeNewGroupAndAddToBuf call falls between them; hold_addr ends at
            // 90.
            variablesList.Add(new ModBusVariableFloat32("Тестовое значение температуры", hold_addr, ms, order, isMicrochip));
            hold_addr += 2;

            variablesList.Add(new ModBusVariableFloat32("Тестовое абсолютное давление", hold_addr, ms, order, isMicrochip));
            hold_addr += 2;

            variablesList.Add(new ModBusVariableFloat32("Тестовое значение тока анемометра", hold_addr, ms, order, isMicrochip));
            hold_addr += 2;

            variablesList.Add(new ModBusVariableFloat32("Тестовое значение мощности анемометра", hold_addr, ms, order, isMicrochip));
            hold_addr += 2;


            variablesList.Add(new ModBusVariableFloat32("Коэффициент сглаживания температуры газа", hold_addr, ms, order, isMicrochip));
            hold_addr += 2;

            variablesList.Add(new ModBusVariableFloat32("Коэффициент сглаживания температуры анемометра", hold_addr, ms, order, isMicrochip));
            hold_addr += 2;

            variablesList.Add(new ModBusVariableFloat32("Коэффициент сглаживания давления газа", hold_addr, ms, order, isMicrochip));
            hold_addr += 2;

            variablesList.Add(new ModBusVariableFloat32("Коэффициент сглаживания тока/мощности анемометра", hold_addr, ms, order, isMicrochip));
            hold_addr += 2;

            group_end = variablesList.Count;
            MakeNewGroupAndAddToBuf(group_begin, group_end, color_picker.GetNextColor(), "Настройки");
            group_begin = group_end;

            // Seven alarm thresholds at 90 through 102, indices 168 to 174; hold_addr ends at 104.
            variablesList.Add(new ModBusVariableFloat32("Макс. аварийное значение температуры газа", hold_addr, ms, order, isMicrochip));
            hold_addr += 2;

            variablesList.Add(new ModBusVariableFloat32("Мин. аварийное значение температуры газа", hold_addr, ms, order, isMicrochip));
            hold_addr += 2;

            variablesList.Add(new ModBusVariableFloat32("Макс. аварийное значение температуры анемометра", hold_addr, ms, order, isMicrochip));
            hold_addr += 2;

            variablesList.Add(new ModBusVariableFloat32("Мин. аварийное значение температуры анемометра", hold_addr, ms, order, isMicrochip));
            hold_addr += 2;

            variablesList.Add(new ModBusVariableFloat32("Макс. аварийное отклонение дельты (+-°C)", hold_addr, ms, order, isMicrochip));
            hold_addr += 2;

            variablesList.Add(new ModBusVariableFloat32("Макс. отклонение дельты при расчёте расхода (+- °C)", hold_addr, ms, order, isMicrochip));
            hold_addr += 2;

            variablesList.Add(new ModBusVariableFloat32("Нижний порог срабатывания НС по току анемометра", hold_addr, ms, order, isMicrochip));
            hold_addr += 2;

            group_end = variablesList.Count;
            MakeNewGroupAndAddToBuf(group_begin, group_end, color_picker.GetNextColor(), "Настройки");
            group_begin = group_end;

            // Six ДД limits at 104 through 114, indices 175 to 180. The bracketed identifier after
            // the line break is part of each label; hold_addr ends at 116.
            variablesList.Add(new ModBusVariableFloat32("Макс. значение тока/напряжения ДД\r\n[Idd_Vdd_max]", hold_addr, ms, order, isMicrochip));
            hold_addr += 2;

            variablesList.Add(new ModBusVariableFloat32("Мин. значение тока/напряжения ДД\r\n[Idd_Vdd_min]", hold_addr, ms, order, isMicrochip));
            hold_addr += 2;

            variablesList.Add(new ModBusVariableFloat32("Верхний порог срабатывания НС по току/напряжению ДД\r\n[Idd_Vdd_maxerr]", hold_addr, ms, order, isMicrochip));
            hold_addr += 2;

            variablesList.Add(new ModBusVariableFloat32("Нижний порог срабатывания НС по по току/напряжению ДД\r\n[Idd_Vdd_minerr]", hold_addr, ms, order, isMicrochip));
            hold_addr += 2;

            variablesList.Add(new ModBusVariableFloat32("Верхний предел измерения давления ДД\r\n[Pmax]", hold_addr, ms, order, isMicrochip));
            hold_addr += 2;

            variablesList.Add(new ModBusVariableFloat32("Нижний предел измерения давления ДД\r\n[Pmin]", hold_addr, ms, order, isMicrochip));
            hold_addr += 2;

            group_end = variablesList.Count;
            MakeNewGroupAndAddToBuf(group_begin, group_end, color_picker.GetNextColor(), "Параметры ДД (потенц./токового)");
            group_begin = group_end;

            // The internal-parameter group has fifteen entries, indices 181 to 195. It opens with
            // one UInt32 at 116, followed by fourteen floats at 118 through 144; hold_addr ends at
            // 146.
            variablesList.Add(new ModBusVariableUInt32("[Rashod_TO_max] Интервал между расчётами расхода при не норме коридора дельты, с.", hold_addr, ms, order, false));
            hold_addr += 2;

            variablesList.Add(new ModBusVariableFloat32("Сопротивление термометра при 0°С", hold_addr, ms, order, isMicrochip));
            hold_addr += 2;

            variablesList.Add(new ModBusVariableFloat32("Коэф. формулы температуры термометра (KA)", hold_addr, ms, order, isMicrochip));
            hold_addr += 2;

            variablesList.Add(new ModBusVariableFloat32("Коэф. формулы температуры термометра (KB)", hold_addr, ms, order, isMicrochip));
            hold_addr += 2;

            variablesList.Add(new ModBusVariableFloat32("Сопротивление анемометра при 0°С", hold_addr, ms, order, isMicrochip));
            hold_addr += 2;

            variablesList.Add(new ModBusVariableFloat32("Коэф. формулы температуры анемометра (KAta)", hold_addr, ms, order, isMicrochip));
            hold_addr += 2;

            variablesList.Add(new ModBusVariableFloat32("Коэф. формулы температуры анемометра (KBta)", hold_addr, ms, order, isMicrochip));
            hold_addr += 2;

            // The voltage and default values in this and the following labels are display text
            // only; nothing in the constructor writes them to the device.
            variablesList.Add(new ModBusVariableFloat32("Внутрение опорное напряжение AD7793 (1.17V)", hold_addr, ms, order, isMicrochip));
            hold_addr += 2;

            variablesList.Add(new ModBusVariableFloat32("Сопротивление Rref логометрической схемы", hold_addr, ms, order, isMicrochip));
            hold_addr += 2;

            variablesList.Add(new ModBusVariableFloat32("Сопротивление опорного резистора ДД 4-20 мА", hold_addr, ms, order, isMicrochip));
            hold_addr += 2;

            variablesList.Add(new ModBusVariableFloat32("К. делителя на входе пот. ДД (default 2,0)", hold_addr, ms, order, isMicrochip));
            hold_addr += 2;

            variablesList.Add(new ModBusVariableFloat32("К. делителя на входе Upt (9,333333)", hold_addr, ms, order, isMicrochip));
            hold_addr += 2;

            variablesList.Add(new ModBusVariableFloat32("Сопротивление резистора в цепи Ipt (default TFG-H - 10,0, TFG-S - 5,0)", hold_addr, ms, order, isMicrochip));
            hold_addr += 2;

            variablesList.Add(new ModBusVariableFloat32("Диаметр датчика", hold_addr, ms, order, isMicrochip));
            hold_addr += 2;

            variablesList.Add(new ModBusVariableFloat32("Площадь датчика", hold_addr, ms, order, isMicrochip));
            hold_addr += 2;

            group_end = variablesList.Count;
            MakeNewGroupAndAddToBuf(group_begin, group_end, color_picker.GetNextColor(), "Внутренние параметры");
            // group_begin is read from Count directly here rather than copied from group_end; both
            // hold 196 at this point.
            group_begin = variablesList.Count;

            // Four cleaning parameters, UInt32 and float mixed, at 146, 148, 150 and 152, indices
            // 196 to 199; hold_addr ends at 154.
            variablesList.Add(new ModBusVariableUInt32("[Period_clean] Период самоочистки, сек (86400)", hold_addr, ms, order, false));
            hold_addr += 2;

            variablesList.Add(new ModBusVariableFloat32("[Temp_clean] Температура самоочистки, °С (150)", hold_addr, ms, order, isMicrochip));
            hold_addr += 2;

            variablesList.Add(new ModBusVariableUInt32("[t_heat] Время нагрева/очистки, с (100)", hold_addr, ms, order, false));
            hold_addr += 2;

            variablesList.Add(new ModBusVariableUInt32("[t_cool] Время остывания, с (100)", hold_addr, ms, order, false));
            hold_addr += 2;

            group_end = variablesList.Count;
            // This group is created with an empty title.
            MakeNewGroupAndAddToBuf(group_begin, group_end, color_picker.GetNextColor(), "");


            // Each gas label is a composite format string: {0} takes a set number, {1} the gas
            // index and {2} a group key. With 6, 0 and "sg", the first element becomes "[Param6_0]
            // sg_Metan (Метан)". The array holds 58 labels, so every gas block spans 116
            // registers.
            string[] InterestingGases = new string[] { "[Param{0}_{1}] {2}_Metan (Метан)", "[Param{0}_{1}] {2}_Etan (Этан)", "[Param{0}_{1}] {2}_Propan (Пропан)", 
                "[Param{0}_{1}] {2}_n_Butan (н-Бутан)", "[Param{0}_{1}] {2}_2_Metilpropan (2-Метилпропан)", "[Param{0}_{1}] {2}_n_Pentan (н-Пентан)", 
                "[Param{0}_{1}] {2}_2_metilbutan (2-Метилбутан)", "[Param{0}_{1}] {2}_2_2_Dimetilpropan (2.2-Диметилпропан)", "[Param{0}_{1}] {2}_n_Hexan (н-Гексан)", 
                "[Param{0}_{1}] {2}_2_Metilpentan (2-Метилпентан)", "[Param{0}_{1}] {2}_3_Metilpentan (3-Метилпентан)", "[Param{0}_{1}] {2}_2_2_Dimetilbutan (2.2-Диметилбутан)", 
                "[Param{0}_{1}] {2}_2_3_Dimetilbutan (2.3-Диметилбутан)", "[Param{0}_{1}] {2}_n_Geptan (н-Гептан)", "[Param{0}_{1}] {2}_n_Octan (н-Октан)", 
                "[Param{0}_{1}] {2}_n_Nonan (н-Нонан)", "[Param{0}_{1}] {2}_n_Dekan (н-Декан)", "[Param{0}_{1}] {2}_Etilen (Этилен)", 
                "[Param{0}_{1}] {2}_Propilen (Пропилен)", "[Param{0}_{1}] {2}_1_Buten (1-Бутен)", "[Param{0}_{1}] {2}_cis_2_Buten (цис-2-Бутен)", 
                "[Param{0}_{1}] {2}_trans_2_Buten (транс-2-Бутен)", "[Param{0}_{1}] {2}_2_Metilpropilen (2-Метилпропилен)", "[Param{0}_{1}] {2}_1_Penten (1-Пентен)", 
                "[Param{0}_{1}] {2}_Propadien (Пропадиен)", "[Param{0}_{1}] {2}_1_2_Butadien (1.2-Бутадиен)", "[Param{0}_{1}] {2}_1_3_Butadien (1.3-Бутадиен)", 
                "[Param{0}_{1}] {2}_Acetylen (Ацетилен)", "[Param{0}_{1}] {2}_Сyclopentan (Циклопентан)", "[Param{0}_{1}] {2}_Metilcyclopentan (Метилциклопентан)", 
                "[Param{0}_{1}] {2}_Etilcyclopentan (Этилциклопентан)", "[Param{0}_{1}] {2}_Сyclohexan (Циклогексан)", "[Param{0}_{1}] {2}_Metilcyclohexan (Метилциклогексан)", 
                "[Param{0}_{1}] {2}_Etilcyclohexan (Этилциклогексан)", "[Param{0}_{1}] {2}_Bensol (Бензол)", "[Param{0}_{1}] {2}_Toluol (Толуол)", 
                "[Param{0}_{1}] {2}_Etilbensol (Этилбензол)", "[Param{0}_{1}] {2}_o_Xylol (o-Ксилол)", "[Param{0}_{1}] {2}_Metanol (Метанол)", 
                "[Param{0}_{1}] {2}_Metantiol (Метантиол)", "[Param{0}_{1}] {2}_Hydrogen (Водород)", "[Param{0}_{1}] {2}_Water (Вода)", 
                "[Param{0}_{1}] {2}_Hydrogen_sulphide (Сульфид водорода)", "[Param{0}_{1}] {2}_Ammonia (Аммиак)", "[Param{0}_{1}] {2}_Hydrogen_cyanide (Цианид водорода)", 
                "[Param{0}_{1}] {2}_carbon_monooxide (Монооксид углерода)", "[Param{0}_{1}] {2}_Сarbonilsulphid (Карбонилсульфид)", "[Param{0}_{1}] {2}_Carbon_bisulphide (Дисульфид углерода)", 
                "[Param{0}_{1}] {2}_Helium (Гелий)", "[Param{0}_{1}] {2}_Neon (Неон)", "[Param{0}_{1}] {2}_Argon (Аргон)", 
                "[Param{0}_{1}] {2}_Nitrogen (Азот)", "[Param{0}_{1}] {2}_Oxigen (Кислород)", "[Param{0}_{1}] {2}_Carbon_dioxide (Диоксид углерода)", 
                "[Param{0}_{1}] {2}_Sulfur_dioxide (Диоксид серы)", "[Param{0}_{1}] {2}_Dinitrogen_monooxide (Монооксид диазота)", 
                "[Param{0}_{1}] {2}_Krypton (Криптон)", "[Param{0}_{1}] {2}_Xenon (Ксенон)" };




            // Six key and color pairs. Entry 0 supplies the key and color for the two gas blocks
            // inside the coefficient sets. Entries 1 to 5 each drive one gas block added after the
            // pressure ranges, with the key filling {2} and the color used as the group color.
            KeyValuePair<string, Color>[] InterestingGasGroups = new KeyValuePair<string, Color>[]
            { 
                new KeyValuePair<string, Color>("sg",   Color.FromArgb(230,184,183)),
                new KeyValuePair<string, Color>("mi",   Color.FromArgb(196,215,155)),
                new KeyValuePair<string, Color>("b0i",  Color.FromArgb(250,191,143)),
                new KeyValuePair<string, Color>("b20i", Color.FromArgb(146,205,220)),
                new KeyValuePair<string, Color>("hvsi", Color.FromArgb(232,225,134)),
                new KeyValuePair<string, Color>("hvii", Color.FromArgb(242,242,242))
            };

            // sg_mol feeds only the group titles, so every gas block title ends in SG_10.
            // group_num is the base value for the {0} placeholder: 6 for both coefficient sets and
            // 7 through 11 for the later blocks.
            int sg_mol = 10;
            int group_num = 6;
            group_begin = variablesList.Count;
            for (int i = 0; i < 3; i++)
            {
                variablesList.Add(new ModBusVariableFloat32("Hfpltkbntkb", addr, ms, order, isMicrochip, true));
                addr += 2;
            }
            MakeNewGroupAndAddToBuf(group_begin, variablesList.Count, Color.Black, "Отладка алгоритмов");

            // The first coefficient set starts at holding address 154, list index 203. It begins
            // with six floats at 154 through 164; hold_addr ends at 166. The (I) prefix is the
            // only difference from the labels of the second set.
            group_begin = variablesList.Count;
            variablesList.Add(new ModBusVariableFloat32("(I) [Hm_const] Влажность газа - константа\r\n", hold_addr, ms, order, isMicrochip));
            hold_addr += 2;

            variablesList.Add(new ModBusVariableFloat32("(I) [Dy] Диаметр", hold_addr, ms, order, isMicrochip));
            hold_addr += 2;

            variablesList.Add(new ModBusVariableFloat32("(I) [X1] Множ. поправки по расходу\r\n(Qout=Q*X1+X2)", hold_addr, ms, order, isMicrochip));
            hold_addr += 2;

            variablesList.Add(new ModBusVariableFloat32("(I) [X2] Слагаемое поправки по расходу\r\n(Qout=Q*X1+X2)", hold_addr, ms, order, isMicrochip));
            hold_addr += 2;

            variablesList.Add(new ModBusVariableFloat32("(I) [Delta_ust] Уставка дельты", hold_addr, ms, order, isMicrochip));
            hold_addr += 2;

            variablesList.Add(new ModBusVariableFloat32("(I) [Karu] Коэфф. системы поддержания дельты", hold_addr, ms, order, isMicrochip));
            hold_addr += 2;
            MakeNewGroupAndAddToBuf(group_begin, variablesList.Count, color_picker.GetNextColor(), "1-й набор коэффициентов");

            // The loop steps r by 2, so r is both the register offset and, halved, the index in
            // the name. r=0 gives Rej_0 at 166, and r=14 gives Rej_7 at 180. hold_addr is left
            // unchanged inside the loop and is advanced once afterwards.
            group_begin = variablesList.Count;
            for (int r = 0; r < 16; r += 2)
            {
                // The ushort cast is required because r + hold_addr is computed as int. Every sum
                // in this constructor stays far below 65535; the largest address assigned in the
                // holding segment is 1168.
                variablesList.Add(new ModBusVariableFloat32("(I) Rej_" + (r / 2).ToString(), (ushort)(r + hold_addr), ms, order, isMicrochip));
            }
            // This 16 must equal the loop bound. If only the bound changed, the next table would
            // overlap this one or leave a gap.
            hold_addr += 16;
            MakeNewGroupAndAddToBuf(group_begin, variablesList.Count, color_picker.GetNextColor(), "числа Рейнольдса");

            // A_0 to A_7 at 182 through 196. The N, B and K tables that follow repeat the same
            // loop-then-advance pattern at 198, 214 and 230; hold_addr ends at 246.
            group_begin = variablesList.Count;
            for (int r = 0; r < 16; r += 2)
            {
                variablesList.Add(new ModBusVariableFloat32("(I) A_" + (r / 2).ToString(), (ushort)(r + hold_addr), ms, order, isMicrochip));
            }
            group_end = variablesList.Count;
            hold_addr += 16;
            MakeNewGroupAndAddToBuf(group_begin, group_end, color_picker.GetNextColor(), "Коэффициенты А");

            group_begin = variablesList.Count;
            for (int r = 0; r < 16; r += 2)
            {
                variablesList.Add(new ModBusVariableFloat32("(I) N_" + (r / 2).ToString(), (ushort)(r + hold_addr), ms, order, isMicrochip));
            }
            hold_addr += 16;
            MakeNewGroupAndAddToBuf(group_begin, variablesList.Count, color_picker.GetNextColor(), "Коэффициенты N");

            group_begin = variablesList.Count;
            for (int r = 0; r < 16; r += 2)
            {
                variablesList.Add(new ModBusVariableFloat32("(I) B_" + (r / 2).ToString(), (ushort)(r + hold_addr), ms, order, isMicrochip));
            }
            hold_addr += 16;
            MakeNewGroupAndAddToBuf(group_begin, variablesList.Count, color_picker.GetNextColor(), "Коэффициенты B");

            group_begin = variablesList.Count;
            for (int r = 0; r < 16; r += 2)
            {
                variablesList.Add(new ModBusVariableFloat32("(I) K_" + (r / 2).ToString(), (ushort)(r + hold_addr), ms, order, isMicrochip));
            }
            hold_addr += 16;
            MakeNewGroupAndAddToBuf(group_begin, variablesList.Count, color_picker.GetNextColor(), "Коэффициенты M");

            // The first set's gas block spans 58 floats at 246 through 360, indices 249 to 306;
            // hold_addr ends at 362.
            Color sgColor = InterestingGasGroups[0].Value;
            group_begin = variablesList.Count;
            for (int r = 0; r < InterestingGases.Length; r++)
            {
                // "(I) " is prepended to the format string before String.Format runs, so only the
                // placeholders are substituted. For example, index 57 yields "(I) [Param6_57]
                // sg_Xenon (Ксенон)".
                variablesList.Add(new ModBusVariableFloat32(String.Format("(I) " + InterestingGases[r], group_num, r, InterestingGasGroups[0].Key), hold_addr, ms, order, isMicrochip));
                hold_addr += 2;
            }
            // The title is built from sg_mol, giving "Параметры газов SG_10", and the group is
            // colored with the first pair's color rather than a picker color.
            MakeNewGroupAndAddToBuf(group_begin, variablesList.Count, sgColor, "Параметры газов SG_" + sg_mol.ToString());
            sgColor = Color.FromArgb(sgColor.R - 10, sgColor.G - 10, sgColor.B - 10);

            group_begin = variablesList.Count;
            for (int i = 0; i < 3; i++)
            {
                variablesList.Add(new ModBusVariableFloat32("Hfpltkbntkb", addr, ms, order, isMicrochip, true));
                addr += 2;
            }
            MakeNewGroupAndAddToBuf(group_begin, variablesList.Count, Color.Black, "Отладка алгоритмов");

            // The second set mirrors the first with the (II) prefix. Six floats sit at 362 through
            // 372, then Rej at 374, A at 390, N at 406, B at 422 and K at 438, each table eight
            // floats long; hold_addr ends at 454.
            group_begin = variablesList.Count;
            variablesList.Add(new ModBusVariableFloat32("(II) [Hm_const] Влажность газа - константа\r\n", hold_addr, ms, order, isMicrochip));
            hold_addr += 2;

            variablesList.Add(new ModBusVariableFloat32("(II) [Dy] Диаметр", hold_addr, ms, order, isMicrochip));
            hold_addr += 2;

            variablesList.Add(new ModBusVariableFloat32("(II) [X1] Множ. поправки по расходу\r\n(Qout=Q*X1+X2)", hold_addr, ms, order, isMicrochip));
            hold_addr += 2;

            variablesList.Add(new ModBusVariableFloat32("(II) [X2] Слагаемое поправки по расходу\r\n(Qout=Q*X1+X2)", hold_addr, ms, order, isMicrochip));
            hold_addr += 2;

            variablesList.Add(new ModBusVariableFloat32("(II) [Delta_ust] Уставка дельты", hold_addr, ms, order, isMicrochip));
            hold_addr += 2;

            variablesList.Add(new ModBusVariableFloat32("(II) [Karu] Коэфф. системы поддержания дельты", hold_addr, ms, order, isMicrochip));
            hold_addr += 2;
            MakeNewGroupAndAddToBuf(group_begin, variablesList.Count, color_picker.GetNextColor(), "2-й набор коэффициентов");

            group_begin = variablesList.Count;
            // The same stepped loop as in the first set; for example, r=6 places (II) Rej_3 at 374
            // + 6 = 380.
            for (int r = 0; r < 16; r += 2)
            {
                variablesList.Add(new ModBusVariableFloat32("(II) Rej_" + (r / 2).ToString(), (ushort)(r + hold_addr), ms, order, isMicrochip));
            }
            hold_addr += 16;
            MakeNewGroupAndAddToBuf(group_begin, variablesList.Count, color_picker.GetNextColor(), "числа Рейнольдса");

            group_begin = variablesList.Count;
            for (int r = 0; r < 16; r += 2)
            {
                variablesList.Add(new ModBusVariableFloat32("(II) A_" + (r / 2).ToString(), (ushort)(r + hold_addr), ms, order, isMicrochip));
            }
            group_end = variablesList.Count;
            hold_addr += 16;
            MakeNewGroupAndAddToBuf(group_begin, group_end, color_picker.GetNextColor(), "Коэффициенты А");

            group_begin = variablesList.Count;
            for (int r = 0; r < 16; r += 2)
            {
                variablesList.Add(new ModBusVariableFloat32("(II) N_" + (r / 2).ToString(), (ushort)(r + hold_addr), ms, order, isMicrochip));
            }
            hold_addr += 16;
            MakeNewGroupAndAddToBuf(group_begin, variablesList.Count, color_picker.GetNextColor(), "Коэффициенты N");

            group_begin = variablesList.Count;
            for (int r = 0; r < 16; r += 2)
            {
                variablesList.Add(new ModBusVariableFloat32("(II) B_" + (r / 2).ToString(), (ushort)(r + hold_addr), ms, order, isMicrochip));
            }
            hold_addr += 16;
            MakeNewGroupAndAddToBuf(group_begin, variablesList.Count, color_picker.GetNextColor(), "Коэффициенты B");

            group_begin = variablesList.Count;
            for (int r = 0; r < 16; r += 2)
            {
                variablesList.Add(new ModBusVariableFloat32("(II) K_" + (r / 2).ToString(), (ushort)(r + hold_addr), ms, order, isMicrochip));
            }
            hold_addr += 16;
            MakeNewGroupAndAddToBuf(group_begin, variablesList.Count, color_picker.GetNextColor(), "Коэффициенты M");

            // The second gas block reuses set number 6 and key "sg", so its labels differ from the
            // first block's only by the (II) prefix. It spans 454 through 568, and its title gains
            // a leading II.
            sgColor = InterestingGasGroups[0].Value;
            group_begin = variablesList.Count;
            for (int i = 0; i < InterestingGases.Length; i++)
            {
                variablesList.Add(new ModBusVariableFloat32(String.Format("(II) " + InterestingGases[i], group_num, i, InterestingGasGroups[0].Key), hold_addr, ms, order, isMicrochip));
                hold_addr += 2;
            }
            MakeNewGroupAndAddToBuf(group_begin, variablesList.Count, sgColor, "II Параметры газов SG_" + sg_mol.ToString());
            sgColor = Color.FromArgb(sgColor.R - 10, sgColor.G - 10, sgColor.B - 10);

            group_begin = variablesList.Count;
            for (int i = 0; i < 3; i++)
            {
                variablesList.Add(new ModBusVariableFloat32("Hfpltkbntkb", addr, ms, order, isMicrochip, true));
                addr += 2;
            }
            MakeNewGroupAndAddToBuf(group_begin, variablesList.Count, Color.Black, "Отладка алгоритмов");

            // ====================  Дипазоны давлений  и их коэффициенты
            group_begin = variablesList.Count;
            // Eight pressure ranges, P_0 to P_7, at 570 through 584 using the same stepped loop;
            // hold_addr ends at 586. These labels carry no set prefix.
            for (int i = 0; i < 16; i += 2)
            {
                variablesList.Add(new ModBusVariableFloat32("P_" + (i / 2).ToString(), (ushort)(i + hold_addr), ms, order, isMicrochip));
            }
            hold_addr += 16;
            MakeNewGroupAndAddToBuf(group_begin, variablesList.Count, color_picker.GetNextColor(), "диапазоны по давлению");
            // ====================  Дипазоны давлений  и их коэффициенты



            for (int i = 1; i < InterestingGasGroups.Length; i++)
            {
                // The outer loop starts at 1 because pair 0 was already used by both
                // coefficient-set blocks. For i=1, {0} becomes 7 and the key is "mi"; for i=5, {0}
                // becomes 11 and the key is "hvii". The five blocks of 116 registers occupy 586
                // through 1164, each colored with its pair's fixed color.
                sgColor = InterestingGasGroups[i].Value;
                group_begin = variablesList.Count;
                for (int r = 0; r < InterestingGases.Length; r++)
                {
                    // Here the array element itself is the format string, with no (I) or (II)
                    // prefix. For example, i=2 and r=40 produce "[Param8_40] b0i_Hydrogen
                    // (Водород)".
                    variablesList.Add(new ModBusVariableFloat32(String.Format(InterestingGases[r], group_num + i, r, InterestingGasGroups[i].Key), hold_addr, ms, order, isMicrochip));
                    hold_addr += 2;
                }
                // All five titles are the same string, "Параметры газов SG_10", because the title
                // depends on sg_mol and not on i.
                MakeNewGroupAndAddToBuf(group_begin, variablesList.Count, sgColor, "Параметры газов SG_" + sg_mol.ToString());
                sgColor = Color.FromArgb(sgColor.R - 10, sgColor.G - 10, sgColor.B - 10);
            }

            // Final group at list indices 715 and 716: a float at 1166 and a hex-flagged UInt32 at
            // 1168. hold_addr ends at 1170.
            group_begin = variablesList.Count;
            variablesList.Add(new ModBusVariableFloat32("(Pabs_pod) Подстановочное значение давления для ведомых ПП", hold_addr, ms, order, isMicrochip));
            hold_addr += 2;

            var32u = new ModBusVariableUInt32("Rezerv1", hold_addr, ms, order, false);
            var32u.ShowHex = true;
            variablesList.Add(var32u);
            hold_addr += 2;
            MakeNewGroupAndAddToBuf(group_begin, variablesList.Count, color_picker.GetNextColor(), "числа Рейнольдса");
        }
    }
}
