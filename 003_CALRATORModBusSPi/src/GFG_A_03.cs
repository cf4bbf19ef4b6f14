/*
 * Builds the fixed Modbus register map for a GFG-A gas flow meter. The constructor fills the
 * inherited variablesList with typed variables and, after each run of them, calls
 * MakeNewGroupAndAddToBuf with that run's index range, a color and a caption. Addresses come from
 * one running counter, V_start. It starts at 0 in the input-register segment, moves by 2 for each
 * Float32 or UInt32 and by 10 for each text field, and is reset to 0 when the segment switches to
 * holding registers. The order of the Add calls therefore fixes each address taken from V_start:
 * inserting, removing or reordering a variable shifts every later one in the same segment.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using CALRATOR.ModBusAPI;
using System.Drawing;


namespace CALRATOR.ModBus.SPISC
{
    /// <summary>
    /// Модбас . Расходомер GFG-A
    /// </summary>
    [Serializable]
    class GFG_A_03 : ModBusSlaveDevice
    {
        /// <summary>
        /// All of the map is built here at construction, from constants and loops only. Every
        /// instance gets the same variables, addresses and groups.
        /// </summary>
        public GFG_A_03()
            : base(1, "Расходомер GFG-A (ПП)", 50, 1000, 1)
        {
            // One picker per instance. Each GetNextColor call advances it, so the color a group
            // gets depends on how many calls came before it in this constructor.
            ColorPicker cPick = new ColorPicker();
            // Passed to every Float32 and UInt32 variable in both segments. Changing it here
            // changes all of them at once; the text fields further down don't take it.
            ModBusBytesOrder order = ModBusBytesOrder.BE_3412;
            // Passed as the sixth argument of every Float32 variable here.
            bool isMicrochip = false;
            // Passed as the sixth argument of the UInt32 variables. The one UInt32 call that uses
            // a literal false in this position gets the same value.
            bool isBCD = false;
            // Stays false throughout. The 50 debug parameters pass a literal true in this position
            // instead.
            bool readOnly = false;
            // Index in variablesList where the current group starts. It is reset before each
            // group, so the group spans only the variables added since.
            int indxBGN;

            #region Чтение из Хреновой Модели

            // Input registers come first. MSeg and V_start are reassigned later for the
            // holding-register part, and nothing written there depends on the input-register
            // count.
            ModBusMemSegment MSeg = ModBusMemSegment.InputRegisters;
            // Running register address. Float32 and UInt32 both take two registers, so swapping
            // one type for the other keeps later addresses the same, while adding a variable moves
            // each later one by 2.
            ushort V_start = 0x0000;

            #region Сопротивление датчика температуры, перв. парам. температуры, темп.усредн.

            // Each group follows the same pattern: record Count, add the variables, then pass the
            // old and new Count to MakeNewGroupAndAddToBuf.
            indxBGN = variablesList.Count;
            // The three thermometer values land at input registers 0, 2 and 4, so V_start leaves
            // this group at 6.
            variablesList.Add(new ModBusVariableFloat32("Сопротивление датчика температуры газа", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;                                           //0
            variablesList.Add(new ModBusVariableFloat32("Температура газа", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableFloat32("Температура газа усреднённая", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            // Groups the three variables just added, at indices 0 to 2, under the first color the
            // picker returns.
            MakeNewGroupAndAddToBuf(indxBGN, variablesList.Count, cPick.GetNextColor(), "Параметры термометра");

            #endregion

            #region Частота, Част. усредн, % периодов...

            // Frequency values at input registers 6, 8 and 10.
            indxBGN = variablesList.Count;
            variablesList.Add(new ModBusVariableFloat32("Частота", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableFloat32("Частота усреднённая", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableFloat32("Процент периодов", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            MakeNewGroupAndAddToBuf(indxBGN, variablesList.Count, cPick.GetNextColor(), "Параметры САГ");

            // This group covers input registers 12, 14 and 16 and ends with V_start at 18.
            indxBGN = variablesList.Count;
            variablesList.Add(new ModBusVariableFloat32("Частота доп. процессора", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            // A 32-bit unsigned value that still takes two registers. The literal false sits where
            // the other UInt32 calls pass isBCD, which is also false.
            variablesList.Add(new ModBusVariableUInt32("Процент периодов доп. процессора", V_start, MSeg, order, false, readOnly)); V_start += 2;
            // Built into tmpVar rather than inline so that ShowHex can be set before Add. The same
            // local is reused for each hex-displayed value further down.
            ModBusVariable tmpVar = new ModBusVariableUInt32("Статус доп. процессора", V_start, MSeg, order, isBCD, readOnly);
            tmpVar.ShowHex = true;
            variablesList.Add(tmpVar);
            // Advanced on its own line because Add is not on the same line here. Without it, the
            // next variable would share address 16 with this status word.
            V_start += 2;
            MakeNewGroupAndAddToBuf(indxBGN, variablesList.Count, cPick.GetNextColor(), "Анализатора колебаний");

            #endregion

            #region Параметры ДД, ДД усреднённые...

            // Pressure-sensor values start at 18. The current and averaged triples together fill
            // input registers 18 to 28.
            indxBGN = variablesList.Count;
            variablesList.Add(new ModBusVariableFloat32("Напряжение ДД", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableFloat32("Избыточное давление газа", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableFloat32("Абсолютное давление газа", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            MakeNewGroupAndAddToBuf(indxBGN, variablesList.Count, cPick.GetNextColor(), "Параметры ДД");

            indxBGN = variablesList.Count;
            variablesList.Add(new ModBusVariableFloat32("Напряжение ДД усреднённое", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableFloat32("Избыточное давление газа усреднённое", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableFloat32("Абсолютное давление газа усреднённое", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            MakeNewGroupAndAddToBuf(indxBGN, variablesList.Count, cPick.GetNextColor(), "Параметры ДД усреднённые");

            // Primary parameters at 30, 32 and 34, leaving V_start at 36.
            indxBGN = variablesList.Count;
            variablesList.Add(new ModBusVariableFloat32("Температура газа  - первичный параметр (при  тесте - TemperC_test)", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableFloat32("Абс. давление газа  - первичный параметр (при  тесте - Pabs_test)", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableFloat32("Частота - перв. параметр (при  тесте - Freq_test)", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            MakeNewGroupAndAddToBuf(indxBGN, variablesList.Count, cPick.GetNextColor(), "Первичные параметры");

            #endregion

            #region Расчёт Ksg

            // Four Ksg values at 36 to 42. The blank line before the group call doesn't change the
            // range, since the range is taken from Count.
            indxBGN = variablesList.Count;
            variablesList.Add(new ModBusVariableFloat32("Промежуточные данные Ksg (Bm_out)", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableFloat32("Промежуточные данные Ksg (Cm_out)", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableFloat32("Коэффициент сжатия ", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableFloat32("Плотность газа - расчётная", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;

            MakeNewGroupAndAddToBuf(indxBGN, variablesList.Count, cPick.GetNextColor(), "Расчёт Ksg");

            #endregion

            #region Навигация и расчёты расхода

            // Flow group at 44, 46 and 48.
            indxBGN = variablesList.Count;
            variablesList.Add(new ModBusVariableFloat32("Диапазон", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableFloat32("Рабочий расход газа", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableFloat32("Расход, приведённый к стандартным условиям", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            MakeNewGroupAndAddToBuf(indxBGN, variablesList.Count, cPick.GetNextColor(), "Расчёт расхода");


            #endregion

            #region Фильтр
            // Five filter values at 50 to 58, leaving V_start at 60.
            indxBGN = variablesList.Count;
            variablesList.Add(new ModBusVariableFloat32("(UdPf) Напряжение датчика перепада на фильтре (кубик)", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableFloat32("(dPfrow) Нескорректированный перепад на фильтре(кубик)", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableFloat32("(dPf) Перепад на фильтре (кубик)", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableFloat32("(KofdPf) Коэффициент коррекции перепада на фильтре (кубик)", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableFloat32("(Qerr) Ошибка в % между расходом по F и по dPd", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            MakeNewGroupAndAddToBuf(indxBGN, variablesList.Count, cPick.GetNextColor(), "Фильтр (кубик)");
            #endregion

            #region Диагностика Nk,Ka_out,Kb_out...

            // Diagnostics start at input register 60. The first two words are shown in hex and sit
            // at 60 and 62.
            indxBGN = variablesList.Count;
            tmpVar = new ModBusVariableUInt32("Нештатные ситуации", V_start, MSeg, order, isBCD, readOnly);
            tmpVar.ShowHex = true;
            variablesList.Add(tmpVar);
            V_start += 2;
            tmpVar = new ModBusVariableUInt32("Предупреждения", V_start, MSeg, order, isBCD, readOnly);
            tmpVar.ShowHex = true;
            variablesList.Add(tmpVar);
            V_start += 2;
            // Plain decimal UInt32 at 64, because ShowHex isn't set. The four ADC readings that
            // follow fill 66 to 72.
            variablesList.Add(new ModBusVariableUInt32("Номер текущего измерения", V_start, MSeg, order, isBCD, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableFloat32("Температура кристалла АЦП0", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableFloat32("Напряжение питания АЦП0", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableFloat32("Температура кристалла АЦП1", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableFloat32("Напряжение питания АЦП1", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;

            MakeNewGroupAndAddToBuf(indxBGN, variablesList.Count, cPick.GetNextColor(), "Диагностика");
            #endregion

            #region Напряжения на входах АЦП

            // Four ADC input voltages at 74 to 80.
            indxBGN = variablesList.Count;
            variablesList.Add(new ModBusVariableFloat32("Vadc_intDD", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableFloat32("Vadc_intT", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableFloat32("Vadc_extDD1", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableFloat32("Vadc_extDD2", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;

            MakeNewGroupAndAddToBuf(indxBGN, variablesList.Count, cPick.GetNextColor(), "Напряжения на входах АЦП");
            #endregion

            #region  Hex-коды АЦП

            // Eight raw ADC codes at 82 to 96, each a UInt32 with ShowHex set through the same
            // tmpVar sequence. Each block must keep its V_start += 2, or the next code lands on
            // the same address.
            indxBGN = variablesList.Count;
            tmpVar = new ModBusVariableUInt32("Kod_intDD", V_start, MSeg, order, isBCD, readOnly);
            tmpVar.ShowHex = true;
            variablesList.Add(tmpVar);
            V_start += 2;

            tmpVar = new ModBusVariableUInt32("Kod_intT", V_start, MSeg, order, isBCD, readOnly);
            tmpVar.ShowHex = true;
            variablesList.Add(tmpVar);
            V_start += 2;

            tmpVar = new ModBusVariableUInt32("Kod_intCT0", V_start, MSeg, order, isBCD, readOnly);
            tmpVar.ShowHex = true;
            variablesList.Add(tmpVar);
            V_start += 2;

            tmpVar = new ModBusVariableUInt32("Kod_intVdd0", V_start, MSeg, order, isBCD, readOnly);
            tmpVar.ShowHex = true;
            variablesList.Add(tmpVar);
            V_start += 2;

            tmpVar = new ModBusVariableUInt32("Kod_extDD1", V_start, MSeg, order, isBCD, readOnly);
            tmpVar.ShowHex = true;
            variablesList.Add(tmpVar);
            V_start += 2;

            tmpVar = new ModBusVariableUInt32("Kod_extDD2", V_start, MSeg, order, isBCD, readOnly);
            tmpVar.ShowHex = true;
            variablesList.Add(tmpVar);
            V_start += 2;

            tmpVar = new ModBusVariableUInt32("Kod_extCT0", V_start, MSeg, order, isBCD, readOnly);
            tmpVar.ShowHex = true;
            variablesList.Add(tmpVar);
            V_start += 2;

            tmpVar = new ModBusVariableUInt32("Kod_extVdd0", V_start, MSeg, order, isBCD, readOnly);
            tmpVar.ShowHex = true;
            variablesList.Add(tmpVar);
            V_start += 2;

            MakeNewGroupAndAddToBuf(indxBGN, variablesList.Count, cPick.GetNextColor(), "Hex-коды АЦП");
            #endregion

            #region  Счётчики ошибок АЦП

            // Eight error counters at 98 to 112, shown in decimal. V_start leaves this group at
            // 114.
            indxBGN = variablesList.Count;

            variablesList.Add(new ModBusVariableUInt32("Error_intDD", V_start, MSeg, order, isBCD, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableUInt32("Error_intT", V_start, MSeg, order, isBCD, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableUInt32("Error_intCT0", V_start, MSeg, order, isBCD, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableUInt32("Error_intVdd0", V_start, MSeg, order, isBCD, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableUInt32("Error_extDD1", V_start, MSeg, order, isBCD, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableUInt32("Error_extDD2", V_start, MSeg, order, isBCD, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableUInt32("Error_extCT0", V_start, MSeg, order, isBCD, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableUInt32("Error_extVdd0", V_start, MSeg, order, isBCD, readOnly)); V_start += 2;

            MakeNewGroupAndAddToBuf(indxBGN, variablesList.Count, cPick.GetNextColor(), "Счётчики ошибок АЦП");
            #endregion
            

            #region Частота, Част. усредн, % 

            // Fourteen values at 114 to 140. The last two are UInt32 words without ShowHex, so
            // they display in decimal, unlike the hex-displayed words at 60 and 62.
            indxBGN = variablesList.Count;
            variablesList.Add(new ModBusVariableFloat32("Расход приведенный к стандартным условиям (st_Qc)", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableFloat32("Температура газа (st_TemperC)", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableFloat32("Абсолютное давление газа (st_Pabs)", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableFloat32("Частота (st_Frequency)", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableFloat32("Напряжение ДД (st_Vdd)", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableFloat32("Рабочий расход газа (st_Qrab)", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableFloat32("Избыточное давление газа (st_Pizb)", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableFloat32("Коэффициент сжатия (st_Ksg)", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableFloat32("Перепад на фильтре (st_dPf)", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableFloat32("Перепад на САГ (st_dPd)", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableFloat32("Ошибка в % между расходом по F и по dPd (st_Qerr)", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableFloat32("Диапазон (st_Diap)", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableUInt32("32-битное слово НС (st_Alarm)", V_start, MSeg, order, isBCD, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableUInt32("32-битное слово предупреждений (st_Warning)", V_start, MSeg, order, isBCD, readOnly)); V_start += 2;

            // The next group uses the same caption, so the two differ only in index range and
            // color.
            MakeNewGroupAndAddToBuf(indxBGN, variablesList.Count, cPick.GetNextColor(), "Input Register's");

            #endregion


            // Four more Float32 values at 142 to 148, leaving V_start at 150.
            indxBGN = variablesList.Count;
            variablesList.Add(new ModBusVariableFloat32("Частота, восстановленная из перепада (Frv)", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableFloat32("Расход, восстановленный из перепада (Qrabv)", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableFloat32("Ошибка в % между расходом по F и по dPf (Qerr)", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableFloat32("Номер диапазона по перепаду (SAG_diap)", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;

            MakeNewGroupAndAddToBuf(indxBGN, variablesList.Count, cPick.GetNextColor(), "Input Register's");

            #endregion

            #region debug parameters

            // Fifty debug floats fill input registers 150 to 248, so the input segment ends with
            // V_start at 250.
            indxBGN = variablesList.Count;
            for (int i = 0; i < 50; i++)
            {
                // Labels run from DebugParam_0 to DebugParam_49. A literal true replaces readOnly
                // for these variables only.
                variablesList.Add(new ModBusVariableFloat32("DebugParam_" + i.ToString(), V_start, MSeg, order, isMicrochip, true)); V_start += 2;
            }
            MakeNewGroupAndAddToBuf(indxBGN, variablesList.Count, cPick.GetNextColor(), "Отладка алгоритмов");
            #endregion

            #region Чтение из Хороших Моделей

            // Switching segments and resetting the counter makes holding addresses start again at
            // 0, independent of how many input registers came before.
            MSeg = ModBusMemSegment.HoldingRegisters;
            V_start = 0x0000;

            #region Идентификаторы

            indxBGN = variablesList.Count;
            // Holding register 0. The control word follows at 2 and the two version floats at 4
            // and 6.
            variablesList.Add(new ModBusVariableUInt32("Сетевой адрес прибора", V_start, MSeg, order, isBCD, readOnly)); V_start += 2;
            tmpVar = new ModBusVariableUInt32("Регистр управления (32 бита)", V_start, MSeg, order, isBCD, readOnly);
            tmpVar.ShowHex = true;
            variablesList.Add(tmpVar);
            V_start += 2;
            variablesList.Add(new ModBusVariableFloat32("Версия метролог. значимого ПО", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableFloat32("Версия метролог. незначимого ПО", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            // These text fields take no byte order or flags. The counter moves 0x0a = 10 registers
            // past each one, so the four land at 8, 18, 28 and 38 and V_start reaches 48.
            variablesList.Add(new ModBusVariableTelefonAKO_00("Серийный номер", V_start, MSeg, true)); V_start += 0x0a;
            variablesList.Add(new ModBusVariableTelefonAKO_00("Название прибора", V_start, MSeg, true)); V_start += 0x0a;
            variablesList.Add(new ModBusVariableTelefonAKO_00("Дата производства", V_start, MSeg, true)); V_start += 0x0a;
            variablesList.Add(new ModBusVariableTelefonAKO_00("Производитель", V_start, MSeg, true)); V_start += 0x0a;
            MakeNewGroupAndAddToBuf(indxBGN, variablesList.Count, cPick.GetNextColor(), "Идентификаторы");
            #endregion

            #region Настр. Параметры

            // Five settings floats at holding registers 48 to 56. The numbers in parentheses are
            // only part of the label text; nothing here writes them to the device.
            indxBGN = variablesList.Count;
            variablesList.Add(new ModBusVariableFloat32("[Patm] Атмосферное давление при н.у. (0.101325)", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableFloat32("[Fmax] Верхний предел частоты САГ	 (2400)", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableFloat32("[Fmin] Нижний предел частоты САГ (ограничение по низу) (9.9)", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableFloat32("[Pabs_dog] Договорное абсолютное давление (3)", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableFloat32("[TemperC_dog] Договорное значение температуры (21)", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            MakeNewGroupAndAddToBuf(indxBGN, variablesList.Count, cPick.GetNextColor(), "Настр. Параметры");

            // Twelve device parameters at 58 to 80, a mix of UInt32 and Float32 that spaces out
            // the same either way.
            indxBGN = variablesList.Count;
            variablesList.Add(new ModBusVariableUInt32("Кол-во усредняемых отсчётов частоты (1-10) (N_Freq)", V_start, MSeg, order, isBCD, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableUInt32("Период измерения давления, (х10 сек, 3-...)", V_start, MSeg, order, isBCD, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableUInt32("Период измерения перепадов на фильтре или САГ (x Period_DD х 10)", V_start, MSeg, order, isBCD, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableUInt32("Период вычисления Ksg (x Period_DD х 10 сек)",V_start, MSeg, order, isBCD, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableUInt32("[Period_Sp] Период измерения внутр. температуры и питания АЦП (x Period_DD х 10 сек.)", V_start, MSeg, order, isBCD, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableUInt32("[Num_diap] Кол-во диапазонов ЛКА (4-64)", V_start, MSeg, order, isBCD, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableUInt32("[Percent_min] Порог шума процедуры анализа (1-99%, default 25%)",V_start, MSeg, order, isBCD, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableUInt32("[Deviation] Допустимое отклонение периодов (степень двойки, 2-64, default 16)",	V_start, MSeg, order, isBCD, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableFloat32("[F1837_max] Верхний предел частоты для доп.процессора", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableUInt32("Текущий экран ЖКИ ( default 0 )", V_start, MSeg, order, isBCD, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableUInt32("Яркость подсветки ЖКИ (0 - 65535)", V_start, MSeg, order, isBCD, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableUInt32("Контрастность ЖКИ ( default 154 )", V_start, MSeg, order, isBCD, readOnly)); V_start += 2;
            MakeNewGroupAndAddToBuf(indxBGN, variablesList.Count, cPick.GetNextColor(), "Параметры прибора");

            #endregion

            #region Поправки
            // Four correction floats at 82 to 88.
            indxBGN = variablesList.Count;
            variablesList.Add(new ModBusVariableFloat32("Множитель поправки по температуре", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableFloat32("Слагаемое поправки по температуре", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableFloat32("Множитель поправки по давлению", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableFloat32("Слагаемое поправки по давлению", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            MakeNewGroupAndAddToBuf(indxBGN, variablesList.Count, cPick.GetNextColor(), "Поправки");
            #endregion

            #region Тестовые
            // Three test values at 90, 92 and 94.
            indxBGN = variablesList.Count;
            variablesList.Add(new ModBusVariableFloat32("Тестовое значение температуры",V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableFloat32("Тестовое абсолютное давление", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableFloat32("Тестовое значение частоты", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            MakeNewGroupAndAddToBuf(indxBGN, variablesList.Count, cPick.GetNextColor(), "Тестовые значения");
            #endregion

            #region Пределы НС

            // Four alarm thresholds at 96 to 102.
            indxBGN = variablesList.Count;
            variablesList.Add(new ModBusVariableFloat32("Верхний порог срабатывания НС по темп.", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableFloat32("Нижний порог срабатывания НС по темп.", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableFloat32("Верхний порог срабатывания НС по ДД", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableFloat32("Нижний порог срабатывания НС по ДД", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            MakeNewGroupAndAddToBuf(indxBGN, variablesList.Count, cPick.GetNextColor(), "Пределы НС");
            #endregion

            #region Параметры потенциального ДД (0,4-2 V)

            // Five pressure-sensor settings at 104 to 112.
            indxBGN = variablesList.Count;
            variablesList.Add(new ModBusVariableFloat32("Макс. Udd", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableFloat32("Миним. Udd", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableFloat32("Макс. давление ДД", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableFloat32("Миним. давление ДД", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableFloat32("Задержка от вкл. ДД до измерения [1-9 сек.]", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            MakeNewGroupAndAddToBuf(indxBGN, variablesList.Count, cPick.GetNextColor(), "Параметры потенциального ДД (0,4-2 V)");
            #endregion

            #region Параметры датчика перепада на фильтре

            // Filter differential-sensor settings at 114 to 122.
            indxBGN = variablesList.Count;
            variablesList.Add(new ModBusVariableFloat32("Cмещение нуля датчика перепада на фильтре", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableFloat32("Чувствительность датчика перепада на фильтре [В/кПа]", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableFloat32("Коэффициент наклона прямой [кПа/ºС]", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableFloat32("Коэффициент смещения нуля прямой [кПа]", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableFloat32("максимальный перепад давления на фильтре -> НС «ненорма фильтра» [кПа]", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            MakeNewGroupAndAddToBuf(indxBGN, variablesList.Count, cPick.GetNextColor(), "Параметры датчика перепада на фильтре (кубик)");
            #endregion


            #region Параметры датчика перепада на САГ (кубик)

            // SAG differential-sensor settings at 124 to 132.
            indxBGN = variablesList.Count;
            variablesList.Add(new ModBusVariableFloat32("Cмещение нуля датчика перепада на САГ", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableFloat32("Чувствительность датчика перепада на САГ [В/кПа]", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableFloat32("Коэффициент наклона прямой (САГ) [кПа/ ºС]", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableFloat32("Коэффициент смещения нуля прямой (САГ) [кПа]", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableFloat32("Максимальный перепад давления на САГ -> НС «ненорма САГ»[кПа]", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            MakeNewGroupAndAddToBuf(indxBGN, variablesList.Count, cPick.GetNextColor(), "Параметры датчика перепада на САГ (кубик)");
            #endregion

            #region Внутренние параметры

            // Six internal parameters at 134 to 144, so the numbered sets below begin at holding
            // register 146.
            indxBGN = variablesList.Count;
            variablesList.Add(new ModBusVariableFloat32("Внутрение опорное напряжение AD7793", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableFloat32("KA Коэф. Формулы температуры", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableFloat32("KB Коэф. Формулы температуры", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableFloat32("Сопротивление Rref логометрической схемы", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableFloat32("Сопротивление Pt резистора при 0°С", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            variablesList.Add(new ModBusVariableFloat32("Коэффициент делителя на входе ДД (x:1, default x=2)", V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            MakeNewGroupAndAddToBuf(indxBGN, variablesList.Count, cPick.GetNextColor(), "Внутренние параметры");

            #endregion

            #region Набор 1

            // Taken once before the loop, it colors the K1 tables of set 1. For set 2, K1 uses
            // whatever clr holds at the end of set 1, which is the K5 color, because clr is
            // renewed only after each K1 block.
            Color clr = cPick.GetNextColor();
            // The body runs twice. Each pass adds 8 scalar floats and 5 tables of 64 floats, 16 +
            // 640 = 656 registers, so set 1 spans 146 to 801 and set 2 starts at 802.
            for (int setNumber = 1; setNumber <= 2; setNumber++)
            {

                indxBGN = variablesList.Count;
                // Three separator rows open each set.
                for (int i = 0; i < 3; i++)
                {
                    // Separators get the fixed address 0xFFFF and don't advance V_start. They take
                    // no space in the map, and the next real variable follows straight on from the
                    // previous one.
                    variablesList.Add(new ModBusVariableFloat32("--------------------", 0xFFFF, MSeg, order, isMicrochip, readOnly));
                }
                // The separator group gets Color.Black and an empty caption instead of a picker
                // color, so the picker's sequence is not advanced here.
                MakeNewGroupAndAddToBuf(indxBGN, variablesList.Count, Color.Black, "");

                indxBGN = variablesList.Count;
                // setNumber goes into each label through String.Format. In set 1, Dy sits at 146;
                // in set 2 it sits at 818.
                variablesList.Add(new ModBusVariableFloat32(String.Format("Набор {0}: [Dy] Диаметр (100)",setNumber), V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
                variablesList.Add(new ModBusVariableFloat32(String.Format("Набор {0}: [Dсy] Диаметр сужающего устройства (52)", setNumber), V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
                variablesList.Add(new ModBusVariableFloat32(String.Format("Набор {0}: [Ksg_const] Коэффициент сжимаемости - константа (1)", setNumber), V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
                variablesList.Add(new ModBusVariableFloat32(String.Format("Набор {0}: [X1] Множитель поправки по расходу (1)", setNumber), V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
                variablesList.Add(new ModBusVariableFloat32(String.Format("Набор {0}: [X2] Слагаемое поправки по расходу (0)", setNumber), V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
                variablesList.Add(new ModBusVariableFloat32(String.Format("Набор {0}: [azot] Состав газа - азот (4.89)", setNumber), V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
                variablesList.Add(new ModBusVariableFloat32(String.Format("Набор {0}: [co2] Состав газа - co2 (0.71)", setNumber), V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
                variablesList.Add(new ModBusVariableFloat32(String.Format("Набор {0}: [Rn_const] Плотность газа - константа (0.696)", setNumber), V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
                // The caption is the same fixed string on both passes; only the variable labels
                // carry setNumber. V_start leaves this group at 162 in set 1 and 818 in set 2.
                MakeNewGroupAndAddToBuf(indxBGN, variablesList.Count, cPick.GetNextColor(), "Настр. Параметры набора №1");


                // Each table has 64 entries shown as groups of 32, so each table loop runs 64 / 32
                // = 2 times. Integer division would drop any remainder if the counts stopped
                // dividing evenly.
                const ushort KoeffCount = 64;
                const ushort DispCount = 32;

                // Both halves of a table share one color and one caption, because clr is not
                // changed inside this loop.
                for (int YCounter = 0; YCounter < (KoeffCount / DispCount); YCounter++)
                {
                    indxBGN = variablesList.Count;
                    for (int i = 0; i < DispCount; i++)
                    {
                        // The label index is DispCount * YCounter + i, so YCounter 1 with i 5
                        // gives F37. Here {1} is setNumber and {0} is the index. In set 1, F0 sits
                        // at 162 and F63 at 162 + 63 * 2 = 288.
                        variablesList.Add(new ModBusVariableFloat32(String.Format("Набор {1}: [Param0_{0}] F{0}", (DispCount * YCounter) + i, setNumber), V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
                    }
                    MakeNewGroupAndAddToBuf(indxBGN, variablesList.Count, clr, "Настройки К1");
                }

                // Each table after K1 takes a fresh color before its loop. In set 1, K2 starts at
                // 162 + 128 = 290.
                clr = cPick.GetNextColor();
                for (int YCounter = 0; YCounter < (KoeffCount / DispCount); YCounter++)
                {
                    indxBGN = variablesList.Count;
                    for (int i = 0; i < DispCount; i++)
                    {
                        // Same index formula with the A prefix. In set 1 these occupy 290 to 416.
                        variablesList.Add(new ModBusVariableFloat32(String.Format("Набор {1}: [Param1_{0}] A{0}", (DispCount * YCounter) + i, setNumber), V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
                    }
                    MakeNewGroupAndAddToBuf(indxBGN, variablesList.Count, clr, "Настройки К2");
                }

                // In set 1, K3 starts at 290 + 128 = 418.
                clr = cPick.GetNextColor();
                for (int YCounter = 0; YCounter < (KoeffCount / DispCount); YCounter++)
                {
                    indxBGN = variablesList.Count;
                    for (int i = 0; i < DispCount; i++)
                    {
                        variablesList.Add(new ModBusVariableFloat32(String.Format("Набор {1}: [Param2_{0}] K{0}", (DispCount * YCounter) + i, setNumber), V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
                    }
                    MakeNewGroupAndAddToBuf(indxBGN, variablesList.Count, clr, "Настройки К3");
                }

                // In set 1, K4 starts at 546.
                clr = cPick.GetNextColor();
                for (int YCounter = 0; YCounter < (KoeffCount / DispCount); YCounter++)
                {
                    indxBGN = variablesList.Count;
                    for (int i = 0; i < DispCount; i++)
                    {
                        variablesList.Add(new ModBusVariableFloat32(String.Format("Набор {1}: [Param3_{0}] dP{0}", (DispCount * YCounter) + i, setNumber), V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
                    }
                    MakeNewGroupAndAddToBuf(indxBGN, variablesList.Count, clr, "Настройки К4");
                }


                // In set 1, K5 starts at 674 and ends at 800, leaving V_start at 802 for set 2.
                clr = cPick.GetNextColor();
                for (int YCounter = 0; YCounter < (KoeffCount / DispCount); YCounter++)
                {
                    indxBGN = variablesList.Count;
                    for (int i = 0; i < DispCount; i++)
                    {
                        variablesList.Add(new ModBusVariableFloat32(String.Format("Набор {1}: [Param4_{0}] Uk{0}", (DispCount * YCounter) + i, setNumber), V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
                    }
                    MakeNewGroupAndAddToBuf(indxBGN, variablesList.Count, clr, "Настройки К5");
                }
            }
            #endregion

            #region Param5_

            // After both sets V_start is 818 + 640 = 1458, so these 32 floats fill 1458 to 1520
            // under one color.
            clr = cPick.GetNextColor();
            indxBGN = variablesList.Count;
            for (int i = 0; i < 32; i++)
            {
                // The same index i fills both placeholders, giving labels from Param5_0 (dPf_0) to
                // Param5_31 (dPf_31).
                variablesList.Add(new ModBusVariableFloat32(String.Format("Param5_{0} (dPf_{0})", i), V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            }
            MakeNewGroupAndAddToBuf(indxBGN, variablesList.Count, clr, "Перепад на GFG");

            #endregion

            #region Param6_

            // Thirty-two floats at 1522 to 1584, one group with its own color.
            clr = cPick.GetNextColor();
            indxBGN = variablesList.Count;
            for (int i = 0; i < 32; i++)
            {
                variablesList.Add(new ModBusVariableFloat32(String.Format("(T1) Param6_{0} (UdPf_{0})", i), V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            }
            MakeNewGroupAndAddToBuf(indxBGN, variablesList.Count, clr, "Перв. параметр ДД T1");

            #endregion

            #region Param7_

            // Thirty-two floats at 1586 to 1648.
            clr = cPick.GetNextColor();
            indxBGN = variablesList.Count;
            for (int i = 0; i < 32; i++)
            {
                variablesList.Add(new ModBusVariableFloat32(String.Format("(T2) Param7_{0} (UdPf_{0})", i), V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            }
            MakeNewGroupAndAddToBuf(indxBGN, variablesList.Count, clr, "Перв. параметр ДД T2");

            #endregion

            #region Param8_

            // Thirty-two floats at 1650 to 1712.
            clr = cPick.GetNextColor();
            indxBGN = variablesList.Count;
            for (int i = 0; i < 32; i++)
            {
                variablesList.Add(new ModBusVariableFloat32(String.Format("(T3) Param8_{0} (UdPf_{0})", i), V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            }
            MakeNewGroupAndAddToBuf(indxBGN, variablesList.Count, clr, "Перв. параметр ДД T3");

            #endregion

            #region Param9_

            // Thirty-two floats at 1714 to 1776.
            clr = cPick.GetNextColor();
            indxBGN = variablesList.Count;
            for (int i = 0; i < 32; i++)
            {
                variablesList.Add(new ModBusVariableFloat32(String.Format("(T4) Param9_{0} (UdPf_{0})", i), V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            }
            MakeNewGroupAndAddToBuf(indxBGN, variablesList.Count, clr, "Перв. параметр ДД T4");

            #endregion

            #region Param10_ Эталонные температуры

            // The final four floats sit at 1778 to 1784, so the holding map ends with V_start at
            // 1786.
            clr = cPick.GetNextColor();
            indxBGN = variablesList.Count;
            for (int i = 0; i < 4; i++)
            {
                // The label pairs a zero-based index with a one-based number, so i = 0 gives
                // "Param10_0: Эталонная температура 1".
                variablesList.Add(new ModBusVariableFloat32(String.Format("Param10_{0}: Эталонная температура {1}", i, 1 + i), V_start, MSeg, order, isMicrochip, readOnly)); V_start += 2;
            }
            MakeNewGroupAndAddToBuf(indxBGN, variablesList.Count, clr, "Эталонные температуры");

            #endregion
            

            #endregion
        }
    }
}
