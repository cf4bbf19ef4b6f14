/*
 * Builds the register map of one Modbus slave device by filling the inherited variablesList in the
 * constructor. Each entry gets a display name, a register address, a memory segment and, for
 * numeric types, a byte order. Runs of consecutive entries are then closed into display groups.
 * Addresses come from one running counter that each entry advances by its own width, so every
 * entry's address depends on the sizes of all entries before it in the same segment. The first
 * part places 77 variables on input registers 0 to 153. The second part restarts at 0 and places
 * identification, settings and coefficient tables on holding registers 0 to 291, with each group
 * taking its colour from the next call on a single ColorPicker.
 */
using System;
using System.Linq;
using CALRATOR.ModBusAPI;

namespace CALRATOR.ModBus.SPISC
{
    /// <summary>
    /// The attribute makes instances eligible for runtime serialization. The class declares no
    /// fields of its own, so what is serialized is whatever state the base class holds, including
    /// the variable list this constructor fills.
    /// </summary>
    [Serializable()]
    class TFG_PP_A02 : ModBusSlaveDevice
    {
        /// <summary>
        /// The five base arguments are literals whose meaning is defined by ModBusSlaveDevice. The
        /// body builds the whole map in one pass and does nothing else. Because every address is
        /// derived from the running counter rather than written out, inserting, removing or
        /// resizing any variable shifts every later variable in the same segment. The device would
        /// then disagree with the map unless its firmware changed the same way.
        /// </summary>
        public TFG_PP_A02() : base(1, "Расходомер TFG-A02 (ПП)", 50, 1000, 1)
        {
            // One picker serves every group in both segments. Each MakeNewGroupAndAddToBuf call
            // below takes the colour from the next GetNextColor call, so adding, removing or
            // reordering a group changes the colours of all groups after it.
            ColorPicker col = new ColorPicker();

            // This single value is passed to every Float32 and UInt32 constructor in both
            // segments. Each of those values spans two consecutive 16-bit registers whose order
            // the variable takes from this enum, so editing it here changes decoding of the whole
            // map at once.
            ModBusBytesOrder byte_order = ModBusBytesOrder.BE_3412;
            // Passed as the last argument of every Float32 entry, so one edit changes float
            // handling for the whole map. The UInt32 entries pass literal flags instead and are
            // not affected by this variable.
            bool isMicrochip = false;
            // Each group is bracketed by the list Count read before its first Add and the Count
            // read after its last Add. For example, the first group gets 0 and 3, covering exactly
            // the three entries just added.
            int group_start = 0;
            // Only the holding-register part stores the end Count here before passing it. The
            // input-register part passes variablesList.Count inline, which is the same value at
            // that point.
            int group_end = 0;
            // Running address within the current segment, advanced after each Add by the width of
            // what was added. That width is 2 for every Float32 and UInt32 entry and 10 for each
            // ModBusVariableTelefonAKO_00. As a ushort it can only address up to 65535; here the
            // input part ends at 154 and the holding part at 292.
            ushort next_start_address = 0;
            // The map starts in input registers; the segment is switched once, further down, to
            // holding registers and never switched back.
            ModBusMemSegment segment = ModBusMemSegment.InputRegisters;

            //Group - Параметры термометра
            group_start = variablesList.Count;
            // Each Float32 takes two registers, so these three entries sit at 0, 2 and 4. The
            // counter then reads 6, and the group covers list indexes 0 to 2.
            this.variablesList.Add(new ModBusVariableFloat32("Сопротивление датчика температуры газа", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Температура газа", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Температура газа усреднённая", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            // Called only after the group's Adds, with start 0 and Count 3. Calling it before the
            // Adds would pass equal bounds and describe an empty group.
            base.MakeNewGroupAndAddToBuf(group_start, variablesList.Count, col.GetNextColor(), "Параметры термометра");

            //Group - Параметры анемометра
            group_start = variablesList.Count;
            // Seven floats at input registers 6, 8, 10, 12, 14, 16 and 18. This group starts at
            // list index 3 and ends at Count 10, leaving the counter at 20.
            this.variablesList.Add(new ModBusVariableFloat32("Напряжение на анемометре", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Ток анемометра", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Мощность анемометра", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Сопротивление анемометра", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Температура анемометра", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Дельта", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Напряжение управления нагревателем", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            base.MakeNewGroupAndAddToBuf(group_start, variablesList.Count, col.GetNextColor(), "Параметры анемометра");

            //Group - Параметры анемометра усреднённые
            group_start = variablesList.Count;
            // Six averaged counterparts at 20 to 30. There is no averaged heater control voltage,
            // so this group is one entry shorter than the one above and the next group starts at
            // 32 rather than 34.
            this.variablesList.Add(new ModBusVariableFloat32("Напряжение на анемометре усреднённое", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Ток анемометра усреднённый", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Мощность анемометра усреднённая", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Сопротивление анемометра усреднённое", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Температура анемометра усреднённая", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Дельта усреднённая", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            base.MakeNewGroupAndAddToBuf(group_start, variablesList.Count, col.GetNextColor(), "Параметры анемометра усреднённые");

            //Group - Параметры ДД
            group_start = variablesList.Count;
            // Four floats at input registers 32, 34, 36 and 38, list indexes 16 to 19.
            this.variablesList.Add(new ModBusVariableFloat32("Ток ДД", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Напряжение ДД", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Давление газа избыточное", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Давление газа абсолютное", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            base.MakeNewGroupAndAddToBuf(group_start, variablesList.Count, col.GetNextColor(), "Параметры ДД");

            //Group - Параметры ДД усреднённые
            group_start = variablesList.Count;
            // Three averaged floats at 40, 42 and 44. There is no averaged voltage entry, so the
            // counter ends at 46 rather than 48.
            this.variablesList.Add(new ModBusVariableFloat32("Ток ДД усреднённый", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Давление газа избыточное усреднённое", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Давление газа абсолютное усреднённое", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            base.MakeNewGroupAndAddToBuf(group_start, variablesList.Count, col.GetNextColor(), "Параметры ДД усреднённые");

            //Group - Расчёт плотности
            group_start = variablesList.Count;
            // Four primary-parameter floats at 46 to 52, list indexes 23 to 26.
            this.variablesList.Add(new ModBusVariableFloat32("Температура газа - первичный параметр", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Абс. давление газа - первичный параметр", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Ток анемометра - перв. параметр", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Мощность анемометра - перв. параметр", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            base.MakeNewGroupAndAddToBuf(group_start, variablesList.Count, col.GetNextColor(), "Расчёт плотности");

            //Group - Расчёт плотности
            group_start = variablesList.Count;
            // Four more floats at 54 to 60. They are closed into a separate group with the same
            // display label, so group boundaries come from the Count values and not from the label
            // text.
            this.variablesList.Add(new ModBusVariableFloat32("Fg", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Lg", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Диапазон по давлению", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Плотность (расчётная)", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            base.MakeNewGroupAndAddToBuf(group_start, variablesList.Count, col.GetNextColor(), "Расчёт плотности");

            //Group - расчёт объёма
            group_start = variablesList.Count;
            // Five entries at 62 to 70 that mix four floats with one UInt32 at 68. The integer
            // also advances the counter by 2, so the two-register stride holds regardless of type.
            this.variablesList.Add(new ModBusVariableFloat32("Число Нуссельта нескорректир.", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Число Нуссельта", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Число Рейнольдса", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            // Unlike every other UInt32 entry here, this one passes true as its last flag. What
            // the two flags select is defined by ModBusVariableUInt32.
            this.variablesList.Add(new ModBusVariableUInt32("Диапазон", next_start_address, segment, byte_order, false, true));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Мгновенный расход, м³/ч", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            base.MakeNewGroupAndAddToBuf(group_start, variablesList.Count, col.GetNextColor(), "Расчёт расхода");

            //Group - диагностика
            group_start = variablesList.Count;
            // tmp is typed as the base ModBusVariable so one local can hold each entry that needs
            // ShowHex set on the object before it is added. In this group the two status words at
            // 72 and 74 show in hex, while the counter at 76 and the four floats at 78 to 84 do
            // not.
            ModBusVariable tmp = new ModBusVariableUInt32("Нештатные ситуации", next_start_address, segment, byte_order, false, false);
            tmp.ShowHex = true;
            this.variablesList.Add(tmp);
            next_start_address += 2;
            tmp = new ModBusVariableUInt32("Предупреждения", next_start_address, segment, byte_order, false, false);
            tmp.ShowHex = true;
            this.variablesList.Add(tmp);
            next_start_address += 2;
            // Plain UInt32 at 76, added directly because it needs no hex display.
            this.variablesList.Add(new ModBusVariableUInt32("Номер текущего измерения (проверка слитности данных)", next_start_address, segment, byte_order, false, false));
            next_start_address += 2;
            // Four floats at 78, 80, 82 and 84, one temperature and one supply voltage for each of
            // two converters. The counter reaches 86.
            this.variablesList.Add(new ModBusVariableFloat32("Температура кристалла АЦП0", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Напряжение питания АЦП0", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Температура кристалла АЦП1", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Напряжение питания АЦП1", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            base.MakeNewGroupAndAddToBuf(group_start, variablesList.Count, col.GetNextColor(), "Диагностика");

            //Group - телеметрия от АЦП
            group_start = variablesList.Count;
            // Eight UInt32 codes at 86 to 100, each built through tmp so ShowHex can be turned on.
            // Every one takes two registers, so the counter ends at 102.
            tmp = new ModBusVariableUInt32("Kod_extUpt (Hex-коды АЦП)", next_start_address, segment, byte_order, false, false);
            tmp.ShowHex = true;
            this.variablesList.Add(tmp);
            next_start_address += 2;
            tmp = new ModBusVariableUInt32("Kod_extIpt (Hex-коды АЦП)", next_start_address, segment, byte_order, false, false);
            tmp.ShowHex = true;
            this.variablesList.Add(tmp);
            next_start_address += 2;
            tmp = new ModBusVariableUInt32("Kod_extDD (Hex-коды АЦП)", next_start_address, segment, byte_order, false, false);
            tmp.ShowHex = true;
            this.variablesList.Add(tmp);
            next_start_address += 2;
            tmp = new ModBusVariableUInt32("Kod_extT (Hex-коды АЦП)", next_start_address, segment, byte_order, false, false);
            tmp.ShowHex = true;
            this.variablesList.Add(tmp);
            next_start_address += 2;
            tmp = new ModBusVariableUInt32("Kod_extCT0 (Hex-коды АЦП)", next_start_address, segment, byte_order, false, false);
            tmp.ShowHex = true;
            this.variablesList.Add(tmp);
            next_start_address += 2;
            tmp = new ModBusVariableUInt32("Kod_extVdd0 (Hex-коды АЦП)", next_start_address, segment, byte_order, false, false);
            tmp.ShowHex = true;
            this.variablesList.Add(tmp);
            next_start_address += 2;
            tmp = new ModBusVariableUInt32("Kod_extCT1 (Hex-коды АЦП)", next_start_address, segment, byte_order, false, false);
            tmp.ShowHex = true;
            this.variablesList.Add(tmp);
            next_start_address += 2;
            tmp = new ModBusVariableUInt32("Kod_extVdd1 (Hex-коды АЦП)", next_start_address, segment, byte_order, false, false);
            tmp.ShowHex = true;
            this.variablesList.Add(tmp);
            next_start_address += 2;
            base.MakeNewGroupAndAddToBuf(group_start, variablesList.Count, col.GetNextColor(), "Диагностика 2");

            //Group - Счётчики ошибок АЦП
            group_start = variablesList.Count;
            // Eight UInt32 counters at 102 to 116, listed in the same channel order as the eight
            // codes above. They are added directly, without hex display, and the counter ends at
            // 118.
            this.variablesList.Add(new ModBusVariableUInt32("Error_extUpt", next_start_address, segment, byte_order, false, false));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableUInt32("Error_extIpt", next_start_address, segment, byte_order, false, false));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableUInt32("Error_extDD", next_start_address, segment, byte_order, false, false));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableUInt32("Error_extT", next_start_address, segment, byte_order, false, false));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableUInt32("Error_extCT0", next_start_address, segment, byte_order, false, false));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableUInt32("Error_extVdd0", next_start_address, segment, byte_order, false, false));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableUInt32("Error_extCT1", next_start_address, segment, byte_order, false, false));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableUInt32("Error_extVdd1", next_start_address, segment, byte_order, false, false));
            next_start_address += 2;
            base.MakeNewGroupAndAddToBuf(group_start, variablesList.Count, col.GetNextColor(), "Счётчики ошибок АЦП");

            //Group - напряжения на входах АЦП
            group_start = variablesList.Count;
            // Four floats at 118, 120, 122 and 124, covering only the first four channels of the
            // two eight-entry lists above.
            this.variablesList.Add(new ModBusVariableFloat32("Vadc_extUpt", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Vadc_extIpt", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Vadc_extDD", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Vadc_extT", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            base.MakeNewGroupAndAddToBuf(group_start, variablesList.Count, col.GetNextColor(), "Напряжения на входах АЦП");

            //Group - Структура (мгн. данные)
            group_start = variablesList.Count;
            // Fourteen entries at 126 to 152: twelve floats from 126 to 148, then two
            // hex-displayed UInt32 words at 150 and 152. The input segment ends with the counter
            // at 154, after 77 entries in total.
            this.variablesList.Add(new ModBusVariableFloat32("st_Qmgn", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("st_Diap", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("st_Pizb", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("st_Pabs", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("st_TemperC", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("st_Ta", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("st_Delta", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("st_Rej", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("st_Idd", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("st_Ita", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("st_Rpt", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("st_Upta", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            tmp = new ModBusVariableUInt32("st_Alarm", next_start_address, segment, byte_order, false, false);
            tmp.ShowHex = true;
            this.variablesList.Add(tmp);
            next_start_address += 2;
            tmp = new ModBusVariableUInt32("st_Warning", next_start_address, segment, byte_order, false, false);
            tmp.ShowHex = true;
            this.variablesList.Add(tmp);
            next_start_address += 2;
            // Closes the last input-register group at list indexes 63 to 76. Every entry added
            // after this point goes to holding registers.
            base.MakeNewGroupAndAddToBuf(group_start, variablesList.Count, col.GetNextColor(), "Структура для Иванова (мгн. данные)");
            

            //переходим на другую группу регистров и обратно нет смысла
            segment = ModBusMemSegment.HoldingRegisters;
            // Modbus numbers input registers and holding registers as separate tables, each
            // starting at 0, so the counter is reset together with the segment switch. Without the
            // reset the first holding entry would be addressed at 154.
            next_start_address = 0;

            //Group - Параметры идентификации
            group_start = variablesList.Count;
            // Two UInt32 entries at 0 and 2, with the control register shown in hex, followed by
            // two floats at 4 and 6. The counter then reaches 8.
            this.variablesList.Add(new ModBusVariableUInt32("Сетевой адрес прибора", next_start_address, segment, byte_order, false, false));
            next_start_address += 2;
            tmp = new ModBusVariableUInt32("Регистр управления", next_start_address, segment, byte_order, false, false);
            tmp.ShowHex = true;
            this.variablesList.Add(tmp);
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Версия метролог. значимого ПО", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Версия метролог. незначимого ПО", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            // ModBusVariableTelefonAKO_00 takes no byte order argument, and the counter moves by
            // 10 after each one. The four entries therefore sit at 8, 18, 28 and 38, and the
            // counter reaches 48.
            this.variablesList.Add(new ModBusVariableTelefonAKO_00("Серийный номер", next_start_address, segment, true));
            next_start_address += 10;
            this.variablesList.Add(new ModBusVariableTelefonAKO_00("Название прибора", next_start_address, segment, true));
            next_start_address += 10;
            this.variablesList.Add(new ModBusVariableTelefonAKO_00("Дата производства", next_start_address, segment, true));
            next_start_address += 10;
            this.variablesList.Add(new ModBusVariableTelefonAKO_00("Производитель", next_start_address, segment, true));
            next_start_address += 10;
            // From here on, the end Count is stored in group_end before being passed; it has the
            // same meaning as the inline Count in the input part.
            group_end = variablesList.Count;
            base.MakeNewGroupAndAddToBuf(group_start, group_end, col.GetNextColor(), "Идентификаторы");

            //Group - Настройки
            group_start = variablesList.Count;
            // Seven floats at 48 to 60, then three UInt32 display settings at 62, 64 and 66. This
            // group ends with the counter at 68.
            this.variablesList.Add(new ModBusVariableFloat32("Диаметр", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Атмосферное давление при н.у.", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Договорное абсолютное давление", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Договорное значение температуры", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Плотность газа - константа", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Уставка дельты", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Коэфф. системы поддержания дельты", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableUInt32("Номер экрана ЖКИ", next_start_address, segment, byte_order, false, false));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableUInt32("Яркость подсветки ЖКИ (0 - 65535)", next_start_address, segment, byte_order, false, false));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableUInt32("Контрастность ЖКИ (default 154)", next_start_address, segment, byte_order, false, false));
            next_start_address += 2;
            group_end = variablesList.Count;
            base.MakeNewGroupAndAddToBuf(group_start, group_end, col.GetNextColor(), "Настройки");

            //Group - Настройки
            group_start = variablesList.Count;
            // Four multiplier and addend pairs, for flow, temperature, anemometer temperature and
            // pressure, at 68 to 82. Each pair fills four consecutive registers with the
            // multiplier first, and the counter ends at 84.
            this.variablesList.Add(new ModBusVariableFloat32("Множ. поправки по расходу", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Слагаемое поправки по расходу", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Множ. поправки по темпер.", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Слагаемое поправки по темпер.", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Множ. поправки по темпер. анемометра", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Слагаемое поправки по темпер. анемометра", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Множ. поправки по давлению", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Слагаемое поправки по давлению", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            group_end = variablesList.Count;
            base.MakeNewGroupAndAddToBuf(group_start, group_end, col.GetNextColor(), "Настройки");

            //Group - Настройки
            group_start = variablesList.Count;
            // Four test values at 84, 86, 88 and 90, then four smoothing coefficients at 92, 94,
            // 96 and 98. The counter ends at 100.
            this.variablesList.Add(new ModBusVariableFloat32("Тестовое значение температуры", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Тестовое абсолютное давление", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Тестовое значение тока анемометра", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Тестовое значение мощности анемометра", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Коэффициент сглаживания температуры газа", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Коэффициент сглаживания температуры анемометра", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Коэффициент сглаживания давления газа", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Коэффициент сглаживания тока/мощности анемометра", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            group_end = variablesList.Count;
            base.MakeNewGroupAndAddToBuf(group_start, group_end, col.GetNextColor(), "Настройки");

            //Group - Настройки
            group_start = variablesList.Count;
            // Seven alarm limits and thresholds at 100 to 112, each a two-register float. The
            // counter ends at 114.
            this.variablesList.Add(new ModBusVariableFloat32("Макс. аварийное значение температуры газа", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Мин. аварийное значение температуры газа", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Макс. аварийное значение температуры анемометра", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Мин. аварийное значение температуры анемометра", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Макс. аварийное отклонение дельты (+-°C)", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Макс. отклонение дельты при расчёте расхода (+- °C)", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Нижний порог срабатывания НС по току анемометра", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            group_end = variablesList.Count;
            base.MakeNewGroupAndAddToBuf(group_start, group_end, col.GetNextColor(), "Настройки");

            //Group - Настройки
            group_start = variablesList.Count;
            // Six floats at 114 to 124: maximum and minimum voltage, upper and lower thresholds,
            // and maximum and minimum pressure. The next group repeats this layout for current at
            // 126.
            this.variablesList.Add(new ModBusVariableFloat32("Макс. значение напряжения ДД", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Мин. значение напряжения ДД", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Верхний порог срабатывания НС по напряжению ДД", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Нижний порог срабатывания НС по напряжению ДД", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Макс. давление потенциального ДД", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Миним. давление потенциального ДД", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            group_end = variablesList.Count;
            base.MakeNewGroupAndAddToBuf(group_start, group_end, col.GetNextColor(), "Настройки");

            //Group - Настройки
            group_start = variablesList.Count;
            // Same six-entry layout as the voltage group, at 126 to 136. The counter ends at 138.
            this.variablesList.Add(new ModBusVariableFloat32("Макс. значение тока ДД", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Мин. значение тока ДД", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("НС по ДД: Верхний порог срабатывания", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("НС по ДД: Нижний порог срабатывания", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Макс. давление ДД", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Миним. давление ДД", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            group_end = variablesList.Count;
            base.MakeNewGroupAndAddToBuf(group_start, group_end, col.GetNextColor(), "Настройки");

            //Group - Настройки
            group_start = variablesList.Count;
            // Fifteen calibration floats at 138 to 166, the largest settings group. The counter
            // ends at 168.
            this.variablesList.Add(new ModBusVariableFloat32("Задержка от вкл. ДД до измерения [сек.]", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Сопротивление термометра при 0°С", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Коэф. формулы температуры термометра (KA)", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Коэф. формулы температуры термометра (KB)", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Сопротивление анемометра при 0°С", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Коэф. формулы температуры анемометра (KAta)", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Коэф. формулы температуры анемометра (KBta)", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Внутрение опорное напряжение AD7793 (1.17V)", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Сопротивление Rref логометрической схемы", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Сопротивление опорного резистора ДД 4-20 мА", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("К. делителя на входе пот. ДД (default 2,0)", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("К. делителя на входе Upt (9,333333)", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Сопротивление резистора в цепи Ipt (default TFG-H - 10,0, TFG-S - 5,0)", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Диаметр датчика", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Площадь датчика", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            group_end = variablesList.Count;
            base.MakeNewGroupAndAddToBuf(group_start, group_end, col.GetNextColor(), "Настройки");
                
            //Group - Состав газа
            group_start = variablesList.Count;
            // Thirteen component values at 168 to 192. The counter ends at 194, where the
            // coefficient tables begin.
            this.variablesList.Add(new ModBusVariableFloat32("metan", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("etan", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("propan", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("butan", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("pentan", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("azot", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("co2", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("oxigen", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("H2S", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("humidity", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("N_butan", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("N_pentan", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            this.variablesList.Add(new ModBusVariableFloat32("hexan", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            group_end = variablesList.Count;
            base.MakeNewGroupAndAddToBuf(group_start, group_end, col.GetNextColor(), "Состав газа");

            //Group - коэффициенты числа Рейнольдса
            group_start = variablesList.Count;
            // Adds eight floats named Rej_0 to Rej_7. i runs 0, 2, and so on up to 14; the address
            // is next_start_address plus i and the name suffix is i/2, so with the counter at 194
            // the entries sit at 194 to 208. The sum is an int in C#, hence the cast back to
            // ushort. The loop never changes the counter, so the += 16 after it is what moves past
            // the table; without it the next table would reuse the same addresses.
            for (int i=0; i<8*2; i+=2)
                this.variablesList.Add(new ModBusVariableFloat32("Rej_"+(i/2).ToString(), (ushort)(next_start_address + i), segment, byte_order, isMicrochip));
            next_start_address += 8*2;
            group_end = variablesList.Count;
            base.MakeNewGroupAndAddToBuf(group_start, group_end, col.GetNextColor(), "числа Рейнольдса");

            //Group - коэффициенты A
            group_start = variablesList.Count;
            // Same eight-entry pattern at 210 to 224. Here group_end is read before the counter is
            // advanced, which makes no difference because group bounds are list counts, not
            // addresses.
            for (int i=0; i<8*2; i+=2)
                this.variablesList.Add(new ModBusVariableFloat32("A_"+(i/2).ToString(), (ushort)(next_start_address + i), segment, byte_order, isMicrochip));
            group_end = variablesList.Count;
            next_start_address += 8*2;
            base.MakeNewGroupAndAddToBuf(group_start, group_end, col.GetNextColor(), "Коэффициенты А");

            //Group - коэффициенты N
            group_start = variablesList.Count;
            // Eight floats N_0 to N_7 at 226 to 240, built the same way; the counter ends at 242.
            for (int i=0; i<8*2; i+=2)
                this.variablesList.Add(new ModBusVariableFloat32("N_"+(i/2).ToString(), (ushort)(next_start_address + i), segment, byte_order, isMicrochip));
            next_start_address += 8*2;
            group_end = variablesList.Count;
            base.MakeNewGroupAndAddToBuf(group_start, group_end, col.GetNextColor(), "Коэффициенты N");

            //Group - коэффициенты B
            group_start = variablesList.Count;
            // Eight floats B_0 to B_7 at 242 to 256; the counter ends at 258.
            for (int i=0; i<8*2; i+=2)
                this.variablesList.Add(new ModBusVariableFloat32("B_"+(i/2).ToString(), (ushort)(next_start_address + i), segment, byte_order, isMicrochip));
            next_start_address += 8*2;
            group_end = variablesList.Count;
            base.MakeNewGroupAndAddToBuf(group_start, group_end, col.GetNextColor(), "Коэффициенты B");

            //Group - коэффициенты K
            group_start = variablesList.Count;
            // Eight floats K_0 to K_7 at 258 to 272; the counter ends at 274.
            for (int i=0; i<8*2; i+=2)
                this.variablesList.Add(new ModBusVariableFloat32("K_"+(i/2).ToString(), (ushort)(next_start_address + i), segment, byte_order, isMicrochip));
            next_start_address += 8*2;
            group_end = variablesList.Count;
            base.MakeNewGroupAndAddToBuf(group_start, group_end, col.GetNextColor(), "Коэффициенты M");

            //Group - диапазоны по давлению
            group_start = variablesList.Count;
            // Eight floats P_0 to P_7 at 274 to 288; the counter ends at 290.
            for (int i=0; i<8*2; i+=2)
                this.variablesList.Add(new ModBusVariableFloat32("P_"+(i/2).ToString(), (ushort)(next_start_address + i), segment, byte_order, isMicrochip));
            next_start_address += 8*2;
            group_end = variablesList.Count;
            base.MakeNewGroupAndAddToBuf(group_start, group_end, col.GetNextColor(), "диапазоны по давлению");

            //Group - ПП 2013: отдельный канал по давлению
            group_start = variablesList.Count;
            // One float at 290, closed into its own one-entry group. The holding segment therefore
            // ends with the counter at 292, after 107 holding entries and 184 list entries
            // overall.
            this.variablesList.Add(new ModBusVariableFloat32("Давление подстановочное (для 3-х канального TFG)", next_start_address, segment, byte_order, isMicrochip));
            next_start_address += 2;
            group_end = variablesList.Count;
            base.MakeNewGroupAndAddToBuf(group_start, group_end, col.GetNextColor(), "диапазоны по давлению");

        }

    }
}
