/*
 * Builds the Modbus register map of one slave device as an ordered list of typed variables,
 * grouped for display. The constructor appends variables to the inherited variablesList in address
 * order and moves a running register address forward by each variable's width. After each block it
 * calls MakeNewGroupAndAddToBuf with the half-open index range of the entries just added, the next
 * colour from a single ColorPicker, and a title. Input registers are laid out first, from address
 * 0. Holding registers then restart at 0 and continue without reset through identifiers, settings,
 * five 64-entry coefficient tables and a trailing block. Because addresses are only accumulated,
 * inserting, removing or retyping any entry shifts every later address in the same segment.
 */
using System;
using System.Windows.Forms;

using CALRATOR.ModBusAPI;
using CALRATOR.ModBusAPI.Forms;

namespace CALRATOR.ModBus.SPISC
{
    /// <summary>
    /// Serializers that honour this attribute need every instance field to be serializable, so any
    /// field added to this class must be serializable too.
    /// </summary>
    [Serializable]
    class GFG_A_02 : ModBusSlaveDevice
    {
        /// <summary>
        /// The base constructor runs first with these fixed arguments. variablesList must already
        /// exist when this body starts, because the first block reads its Count.
        /// </summary>
        public GFG_A_02() : base(1, "Расходомер GFG-A (ПП)", 50, 1000, 1)
		{
            // These two values bound the block being grouped. lIndStart is the list count before a
            // block is appended and lIndEnd is the count after it, so a group covers indices
            // lIndStart through lIndEnd - 1.
            int lIndStart, lIndEnd;
            // One picker is shared by every group, so each GetNextColor call moves along the same
            // sequence. The colour a group gets depends on how many groups were made before it,
            // and inserting a group changes the colours of all later ones.
            ColorPicker lColorsList = new ColorPicker();
            // A reusable holder for variables that need a property such as ShowHex set before they
            // are added to the list.
            ModBusVariable lVariable;

            // This byte order is passed to every Float32 and UInt32 variable below. The
            // ModBusVariableTelefonAKO_00 entries in the identifier block take no byte order
            // argument.
            ModBusBytesOrder lTypeBytesValue = ModBusBytesOrder.BE_3412;
            // This is the signedness flag for every Float32 and UInt32 constructor. It is never
            // reassigned, so each of those calls receives false.
            bool lIsUnsigned = false;

            // The current memory segment. It is set to input registers here and again at the start
            // of the input block, then switched once to holding registers and left there until the
            // constructor ends.
            ModBusMemSegment lMemSeg = ModBusMemSegment.InputRegisters;
            // The running register address. Each Float32 or UInt32 spans two 16-bit registers,
            // hence the += 2 after every add. It is reset only where the segment changes.
            UInt16 lAddress = 0;

            #region // Input Register's
            // Следующий фрагмент
            lMemSeg = ModBusMemSegment.InputRegisters;
            // Input registers start at 0, so the three thermometer values sit at 0, 2 and 4 and
            // leave lAddress at 6 for the next block.
            lAddress = 0x0000;
            lIndStart = variablesList.Count;
            variablesList.Add(new ModBusVariableFloat32("Сопротивление датчика температуры газа", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned));
            lAddress += 2;
            variablesList.Add(new ModBusVariableFloat32("Температура газа", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned));
            lAddress += 2;
            variablesList.Add(new ModBusVariableFloat32("Температура газа усреднённая", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned));
            lAddress += 2;
            // lIndEnd is read only after the block's last Add, which is what makes it the
            // exclusive end of the range; here the group spans three entries.
            lIndEnd = variablesList.Count;
            MakeNewGroupAndAddToBuf(lIndStart, lIndEnd, lColorsList.GetNextColor(), "Параметры термометра");

            // Следующий фрагмент
            lIndStart = variablesList.Count;
            // The address continues from 6 with no reset, so this block occupies 6, 8 and 10 and
            // ends at 12.
            variablesList.Add(new ModBusVariableFloat32("Частота", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned));
            lAddress += 2;
            variablesList.Add(new ModBusVariableFloat32("Частота усреднённая", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned));
            lAddress += 2;
            variablesList.Add(new ModBusVariableFloat32("Процент периодов", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned)); 
            lAddress += 2;
            lIndEnd = variablesList.Count;
            MakeNewGroupAndAddToBuf(lIndStart, lIndEnd, lColorsList.GetNextColor(), "Параметры САГ");

            // Следующий фрагмент
            lIndStart = variablesList.Count;
            variablesList.Add(new ModBusVariableFloat32("Частота доп. процессора", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned));
            lAddress += 2;
            // The literal false here has the same value as lIsUnsigned, so this call matches its
            // neighbours. The entry sits at address 14.
            variablesList.Add(new ModBusVariableUInt32("Процент периодов доп. процессора", lAddress, lMemSeg, lTypeBytesValue, false));
            lAddress += 2;
            // The status word at address 16 goes through lVariable so that ShowHex is set before
            // the object is added.
            lVariable = new ModBusVariableUInt32("Статус доп. процессора", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned);
            lVariable.ShowHex = true;
            variablesList.Add(lVariable);
            lAddress += 2;
            lIndEnd = variablesList.Count;
            MakeNewGroupAndAddToBuf(lIndStart, lIndEnd, lColorsList.GetNextColor(), "Анализатора колебаний");

            // Следующий фрагмент
            lIndStart = variablesList.Count;
            // The pressure-sensor block sits at 18, 20 and 22. Its averaged counterparts follow at
            // 24, 26 and 28, in the same order.
            variablesList.Add(new ModBusVariableFloat32("Напряжение ДД", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned)); 
            lAddress += 2;
            variablesList.Add(new ModBusVariableFloat32("Избыточное давление газа", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned)); 
            lAddress += 2;
            variablesList.Add(new ModBusVariableFloat32("Абсолютное давление газа", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned)); 
            lAddress += 2;
            lIndEnd = variablesList.Count;
            MakeNewGroupAndAddToBuf(lIndStart, lIndEnd, lColorsList.GetNextColor(), "Параметры ДД");

            // Следующий фрагмент
            lIndStart = variablesList.Count;
            variablesList.Add(new ModBusVariableFloat32("Напряжение ДД усреднённое", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned)); 
            lAddress += 2;
            variablesList.Add(new ModBusVariableFloat32("Избыточное давление газа усреднённое", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned)); 
            lAddress += 2;
            variablesList.Add(new ModBusVariableFloat32("Абсолютное давление газа усреднённое", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned));  
            lAddress += 2; 
            lIndEnd = variablesList.Count;
            MakeNewGroupAndAddToBuf(lIndStart, lIndEnd, lColorsList.GetNextColor(), "Параметры ДД усреднённые");

            // Следующий фрагмент
            lIndStart = variablesList.Count;
            // The primary parameters take 30, 32 and 34.
            variablesList.Add(new ModBusVariableFloat32("Температура газа  - первичный параметр (при  тесте - TemperC_test)", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned)); 
            lAddress += 2;
            variablesList.Add(new ModBusVariableFloat32("Абс. давление газа  - первичный параметр (при  тесте - Pabs_test)", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned)); 
            lAddress += 2;
            variablesList.Add(new ModBusVariableFloat32("Частота - перв. параметр (при  тесте - Freq_test)", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned)); 
            lAddress += 2;
            lIndEnd = variablesList.Count;
            MakeNewGroupAndAddToBuf(lIndStart, lIndEnd, lColorsList.GetNextColor(), "Первичные параметры");

            // Следующий фрагмент
            lIndStart = variablesList.Count;
            // The Ksg calculation block has four floats, at 36, 38, 40 and 42, so the next block
            // starts at 44.
            variablesList.Add(new ModBusVariableFloat32("Промежуточные данные Ksg (Bm_out)", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned)); 
            lAddress += 2;
            variablesList.Add(new ModBusVariableFloat32("Промежуточные данные Ksg (Cm_out)", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned)); 
            lAddress += 2;
            variablesList.Add(new ModBusVariableFloat32("Коэффициент сжатия ", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned)); 
            lAddress += 2;
            variablesList.Add(new ModBusVariableFloat32("Плотность газа - расчётная", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned)); 
            lAddress += 2;
            lIndEnd = variablesList.Count;
            MakeNewGroupAndAddToBuf(lIndStart, lIndEnd, lColorsList.GetNextColor(), "Расчёт Ksg");

            // Следующий фрагмент
            lIndStart = variablesList.Count;
            // The flow block sits at 44, 46 and 48.
            variablesList.Add(new ModBusVariableFloat32("Диапазон", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned)); 
            lAddress += 2;
            variablesList.Add(new ModBusVariableFloat32("Рабочий расход газа", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned)); 
            lAddress += 2;
            variablesList.Add(new ModBusVariableFloat32("Расход, приведённый к стандартным условиям", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned)); 
            lAddress += 2;
            lIndEnd = variablesList.Count;
            MakeNewGroupAndAddToBuf(lIndStart, lIndEnd, lColorsList.GetNextColor(), "Расчёт расхода");

            // Следующий фрагмент
            lIndStart = variablesList.Count;
            // The filter block holds five floats, 50 through 58, so the next block starts at 60.
            variablesList.Add(new ModBusVariableFloat32("(UdPf) Напряжение датчика перепада на фильтре (кубик)", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned));  
            lAddress += 2;
            variablesList.Add(new ModBusVariableFloat32("(dPfrow) Нескорректированный перепад на фильтре(кубик)", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned)); 
            lAddress += 2;
            variablesList.Add(new ModBusVariableFloat32("(dPf) Перепад на фильтре (кубик)", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned)); 
            lAddress += 2;
            variablesList.Add(new ModBusVariableFloat32("(KofdPf) Коэффициент коррекции перепада на фильтре (кубик)", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned)); 
            lAddress += 2;
            variablesList.Add(new ModBusVariableFloat32("(Qerr) Ошибка в % между расходом по F и по dPd", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned)); 
            lAddress += 2;
            lIndEnd = variablesList.Count;
            MakeNewGroupAndAddToBuf(lIndStart, lIndEnd, lColorsList.GetNextColor(), "Фильтр (кубик)");

            // Следующий фрагмент
            lIndStart = variablesList.Count;
            // Diagnostics mixes types: two ShowHex UInt32 words at 60 and 62, a plain UInt32
            // counter at 64, then four floats at 66 to 72. Every entry is still two registers
            // wide, so types can change without breaking the address step.
            lVariable = new ModBusVariableUInt32("Нештатные ситуации", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned);
            lVariable.ShowHex = true;
            variablesList.Add(lVariable); 
            lAddress += 2;
            lVariable = new ModBusVariableUInt32("Предупреждения", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned);
            lVariable.ShowHex = true;
            variablesList.Add(lVariable); 
            lAddress += 2;
            variablesList.Add(new ModBusVariableUInt32("Номер текущего измерения", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned)); 
            lAddress += 2;
            variablesList.Add(new ModBusVariableFloat32("Температура кристалла АЦП0", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned)); 
            lAddress += 2;
            variablesList.Add(new ModBusVariableFloat32("Напряжение питания АЦП0", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned)); 
            lAddress += 2;
            variablesList.Add(new ModBusVariableFloat32("Температура кристалла АЦП1", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned)); 
            lAddress += 2;
            variablesList.Add(new ModBusVariableFloat32("Напряжение питания АЦП1", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned)); 
            lAddress += 2;
            lIndEnd = variablesList.Count;
            MakeNewGroupAndAddToBuf(lIndStart, lIndEnd, lColorsList.GetNextColor(), "Диагностика");

            // Следующий фрагмент
            lIndStart = variablesList.Count;
            // The ADC input voltages occupy 74, 76, 78 and 80.
            variablesList.Add(new ModBusVariableFloat32("Vadc_intDD", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned)); 
            lAddress += 2;
            variablesList.Add(new ModBusVariableFloat32("Vadc_intT", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned)); 
            lAddress += 2;
            variablesList.Add(new ModBusVariableFloat32("Vadc_extDD1", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned)); 
            lAddress += 2;
            variablesList.Add(new ModBusVariableFloat32("Vadc_extDD2", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned)); 
            lAddress += 2;
            lIndEnd = variablesList.Count;
            MakeNewGroupAndAddToBuf(lIndStart, lIndEnd, lColorsList.GetNextColor(), "Напряжения на входах АЦП");

            // Следующий фрагмент
            lIndStart = variablesList.Count;
            // Eight raw ADC codes run from 82 to 96, each flagged ShowHex. A new object is created
            // for every entry, so each flag applies only to its own variable.
            lVariable = new ModBusVariableUInt32("Kod_intDD", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned);
            lVariable.ShowHex = true;
            variablesList.Add(lVariable); 
            lAddress += 2;
            lVariable = new ModBusVariableUInt32("Kod_intT", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned);
            lVariable.ShowHex = true;
            variablesList.Add(lVariable);  
            lAddress += 2;
            lVariable = new ModBusVariableUInt32("Kod_intCT0", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned);
            lVariable.ShowHex = true;
            variablesList.Add(lVariable); 
            lAddress += 2;
            lVariable = new ModBusVariableUInt32("Kod_intVdd0", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned);
            lVariable.ShowHex = true;
            variablesList.Add(lVariable); 
            lAddress += 2;
            lVariable = new ModBusVariableUInt32("Kod_extDD1", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned);
            lVariable.ShowHex = true;
            variablesList.Add(lVariable); 
            lAddress += 2;
            lVariable = new ModBusVariableUInt32("Kod_extDD2", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned);
            lVariable.ShowHex = true;
            variablesList.Add(lVariable); 
            lAddress += 2;
            lVariable = new ModBusVariableUInt32("Kod_extCT0", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned);
            lVariable.ShowHex = true;
            variablesList.Add(lVariable); 
            lAddress += 2;
            lVariable = new ModBusVariableUInt32("Kod_extVdd0", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned);
            lVariable.ShowHex = true;
            variablesList.Add(lVariable);  
            lAddress += 2;
            lIndEnd = variablesList.Count;
            MakeNewGroupAndAddToBuf(lIndStart, lIndEnd, lColorsList.GetNextColor(), "Hex-коды АЦП");

            // Следующий фрагмент
            lIndStart = variablesList.Count;
            // Eight error counters occupy 98 to 112 and are added without the ShowHex flag.
            variablesList.Add(new ModBusVariableUInt32("Error_intDD", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned));  
            lAddress += 2;
            variablesList.Add(new ModBusVariableUInt32("Error_intT", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned));  
            lAddress += 2;
            variablesList.Add(new ModBusVariableUInt32("Error_intCT0", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned));  
            lAddress += 2;
            variablesList.Add(new ModBusVariableUInt32("Error_intVdd0", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned));  
            lAddress += 2;
            variablesList.Add(new ModBusVariableUInt32("Error_extDD1", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned));  
            lAddress += 2;
            variablesList.Add(new ModBusVariableUInt32("Error_extDD2", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned));  
            lAddress += 2;
            variablesList.Add(new ModBusVariableUInt32("Error_extCT0", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned));  
            lAddress += 2;
            variablesList.Add(new ModBusVariableUInt32("Error_extVdd0", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned));  
            lAddress += 2;
            lIndEnd = variablesList.Count;
            MakeNewGroupAndAddToBuf(lIndStart, lIndEnd, lColorsList.GetNextColor(), "Счётчики ошибок АЦП");
            
            // Следующий фрагмент
            lIndStart = variablesList.Count;
            // The last input block has fourteen entries at 114 to 140: twelve floats, then two
            // UInt32 words. It leaves lAddress at 142, the end of the input map.
            variablesList.Add(new ModBusVariableFloat32("Расход приведенный к стандартным условиям (st_Qc)", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned)); 
            lAddress += 2;
            variablesList.Add(new ModBusVariableFloat32("Температура газа (st_TemperC)", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned)); 
            lAddress += 2;
            variablesList.Add(new ModBusVariableFloat32("Абсолютное давление газа (st_Pabs)", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned)); 
            lAddress += 2;
            variablesList.Add(new ModBusVariableFloat32("Частота (st_Frequency)", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned)); 
            lAddress += 2;
            variablesList.Add(new ModBusVariableFloat32("Напряжение ДД (st_Vdd)", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned)); 
            lAddress += 2;
            variablesList.Add(new ModBusVariableFloat32("Рабочий расход газа (st_Qrab)", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned)); 
            lAddress += 2;
            variablesList.Add(new ModBusVariableFloat32("Избыточное давление газа (st_Pizb)", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned)); 
            lAddress += 2;
            variablesList.Add(new ModBusVariableFloat32("Коэффициент сжатия (st_Ksg)", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned)); 
            lAddress += 2;
            variablesList.Add(new ModBusVariableFloat32("Перепад на фильтре (st_dPf)", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned)); 
            lAddress += 2;
            variablesList.Add(new ModBusVariableFloat32("Перепад на САГ (st_dPd)", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned)); 
            lAddress += 2;
            variablesList.Add(new ModBusVariableFloat32("Ошибка в % между расходом по F и по dPd (st_Qerr)", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned)); 
            lAddress += 2;
            variablesList.Add(new ModBusVariableFloat32("Диапазон (st_Diap)", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned)); 
            lAddress += 2;
            variablesList.Add(new ModBusVariableUInt32("32-битное слово НС (st_Alarm)", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned));
            lAddress += 2;
            variablesList.Add(new ModBusVariableUInt32("32-битное слово предупреждений (st_Warning)", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned)); 
            lAddress += 2;
            lIndEnd = variablesList.Count;
            MakeNewGroupAndAddToBuf(lIndStart, lIndEnd, lColorsList.GetNextColor(), "Input Register's");
            #endregion

            // --------------------------------------------
            // HOLDING_REGISTER
            // --------------------------------------------

            #region // HOLDING_REGISTER
            lMemSeg = ModBusMemSegment.HoldingRegisters;
            // Holding registers are a separate address space, so the address restarts at 0. The
            // segment set just above stays HoldingRegisters for every variable to the end of the
            // constructor.
            lAddress = 0x0000;
            lIndStart = variablesList.Count;

            // The network address is at 0, the control register at 2 and the two version floats at
            // 4 and 6, so the identifier strings start at 8.
            variablesList.Add(new ModBusVariableUInt32("Сетевой адрес прибора", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned));
            lAddress += 2;

            lVariable = new ModBusVariableUInt32("Регистр управления (32 бита)", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned);
			lVariable.ShowHex = true;
			variablesList.Add(lVariable);
			lAddress += 2;
            
            variablesList.Add(new ModBusVariableFloat32("Версия метролог. значимого ПО", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned));
			lAddress += 2;
            
            variablesList.Add(new ModBusVariableFloat32("Версия метролог. незначимого ПО", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned));
			lAddress += 2;
            
            // Each ModBusVariableTelefonAKO_00 entry moves the address by 10 registers rather than
            // 2. The four entries therefore sit at 8, 18, 28 and 38, ending at 48.
            variablesList.Add(new ModBusVariableTelefonAKO_00("Серийный номер", lAddress, lMemSeg, true)); 
            lAddress += 10;
            
            variablesList.Add(new ModBusVariableTelefonAKO_00("Название прибора", lAddress, lMemSeg, true));
            lAddress += 10;
            
            variablesList.Add(new ModBusVariableTelefonAKO_00("Дата производства", lAddress, lMemSeg, true));
            lAddress += 10;  
            
            variablesList.Add(new ModBusVariableTelefonAKO_00("Производитель", lAddress, lMemSeg, true));
            lAddress += 10; 
            
            lIndEnd = variablesList.Count;
            // This closes the eight identifier entries, indices for address 0 through register 47,
            // as one group.
            MakeNewGroupAndAddToBuf(lIndStart, lIndEnd, lColorsList.GetNextColor(), "Идентификаторы");
            #endregion

            // --------------------------------------------
            // 4.2.1 Блок настроек прибора
            // --------------------------------------------

            #region // 4.2.1 Блок настроек прибора
            // Следующий фрагмент
            lIndStart = variablesList.Count;

            // Settings continue from 48 in the holding segment with no reset. The ranges and
            // defaults in the titles are display text only; nothing here checks or writes values.
            variablesList.Add(new ModBusVariableUInt32("Кол-во усредняемых отсчётов частоты (1-10) (N_Freq)", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned));
            lAddress += 2;

            // This entry is at address 50. The period entries that follow sit at 52 and 54.
            variablesList.Add(new ModBusVariableUInt32("Период измерения давления, (х10 сек, минимум 3)", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned));
            lAddress += 2;

            variablesList.Add(new ModBusVariableUInt32("Период измерения перепадов на фильтре и/или САГ (x Period_DD х 10)", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned)); 
            lAddress += 2;
            
            variablesList.Add(new ModBusVariableUInt32("Период вычисления Ksg (x Period_DD х 10 сек)", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned));
            lAddress += 2;
            
            variablesList.Add(new ModBusVariableUInt32("Текущий экран ЖКИ ( default 0 )", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned)); 
            lAddress += 2;
            
            variablesList.Add(new ModBusVariableUInt32("Яркость подсветки ЖКИ (0 - 65535)", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned));
            lAddress += 2;
            
            variablesList.Add(new ModBusVariableUInt32("Контрастность ЖКИ ( default 154 )", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned));
            lAddress += 2;
            
            // Seven UInt32 entries occupy 48 to 60, and the next address is 62.
            lIndEnd = variablesList.Count;
            MakeNewGroupAndAddToBuf(lIndStart, lIndEnd, lColorsList.GetNextColor(), "Параметры прибора");

            // Следующий фрагмент
            lIndStart = variablesList.Count;
            
            // The configuration floats take 62 through 74, seven entries ending at 76.
            variablesList.Add(new ModBusVariableFloat32("Диаметр (Dy)", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned)); 
            lAddress += 2;
            
            variablesList.Add(new ModBusVariableFloat32("Атмосферное давление при н.у. (Patm)", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned));
            lAddress += 2;
            
            variablesList.Add(new ModBusVariableFloat32("Верхний предел частоты САГ (Fmax)", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned)); 
            lAddress += 2;
            
            variablesList.Add(new ModBusVariableFloat32("Нижний предел частоты САГ (Fmin)", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned)); 
            lAddress += 2;
            
            variablesList.Add(new ModBusVariableFloat32("Коэффициент сжимаемости - константа (Ksg_const)", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned)); 
            lAddress += 2;
            
            variablesList.Add(new ModBusVariableFloat32("Договорное абсолютное давление (Pabs_dog)", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned));
            lAddress += 2;
            
            variablesList.Add(new ModBusVariableFloat32("Договорное значение температуры (TemperC_dog)", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned));
            lAddress += 2;
            
            lIndEnd = variablesList.Count;
            MakeNewGroupAndAddToBuf(lIndStart, lIndEnd, lColorsList.GetNextColor(), "Настр. Параметры");

            // Следующий фрагмент
            lIndStart = variablesList.Count;
            // The corrections come as multiplier and addend pairs for flow, temperature and
            // pressure, at 76 to 86.
            variablesList.Add(new ModBusVariableFloat32("Множитель поправки по расходу", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned));
            lAddress += 2;
            
            variablesList.Add(new ModBusVariableFloat32("Слагаемое поправки по расходу", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned));
            lAddress += 2;
            
            variablesList.Add(new ModBusVariableFloat32("Множитель поправки по температуре", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned));
            lAddress += 2;

            variablesList.Add(new ModBusVariableFloat32("Слагаемое поправки по температуре", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned));
            lAddress += 2;
            
            variablesList.Add(new ModBusVariableFloat32("Множитель поправки по давлению", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned));
            lAddress += 2;
            
            variablesList.Add(new ModBusVariableFloat32("Слагаемое поправки по давлению", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned));
            lAddress += 2;
            
            lIndEnd = variablesList.Count;
            MakeNewGroupAndAddToBuf(lIndStart, lIndEnd, lColorsList.GetNextColor(), "Поправки");

            // Следующий фрагмент
            lIndStart = variablesList.Count;
            
            // The test values sit at 88, 90 and 92.
            variablesList.Add(new ModBusVariableFloat32("Тестовое значение температуры", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned)); 
            lAddress += 2;
            
            variablesList.Add(new ModBusVariableFloat32("Тестовое абсолютное давление", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned));
            lAddress += 2;
            
            variablesList.Add(new ModBusVariableFloat32("Тестовое значение частоты", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned));
            lAddress += 2;
            
            lIndEnd = variablesList.Count;
            MakeNewGroupAndAddToBuf(lIndStart, lIndEnd, lColorsList.GetNextColor(), "Тестовые значения");

            // Следующий фрагмент
            lIndStart = variablesList.Count;
            
            // The alarm thresholds take 94, 96, 98 and 100, upper before lower for each quantity.
            variablesList.Add(new ModBusVariableFloat32("Верхний порог срабатывания НС по темп.", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned));
            lAddress += 2;
            
            variablesList.Add(new ModBusVariableFloat32("Нижний порог срабатывания НС по темп.", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned)); 
            lAddress += 2;
            
            variablesList.Add(new ModBusVariableFloat32("Верхний порог срабатывания НС по ДД", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned)); 
            lAddress += 2;
            
            variablesList.Add(new ModBusVariableFloat32("Нижний порог срабатывания НС по ДД", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned)); 
            lAddress += 2;
            
            lIndEnd = variablesList.Count;
            MakeNewGroupAndAddToBuf(lIndStart, lIndEnd, lColorsList.GetNextColor(), "Пределы НС");

            // Следующий фрагмент
            lIndStart = variablesList.Count;
            
            // The pressure-sensor limits and the delay occupy 102 to 110. The delay is a Float32
            // even though its title gives whole seconds.
            variablesList.Add(new ModBusVariableFloat32("Макс. Udd", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned));
            lAddress += 2;
            
            variablesList.Add(new ModBusVariableFloat32("Миним. Udd", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned)); 
            lAddress += 2;
            
            variablesList.Add(new ModBusVariableFloat32("Макс. давление ДД", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned));
            lAddress += 2;
            
            variablesList.Add(new ModBusVariableFloat32("Миним. давление ДД", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned));
            lAddress += 2;
            
            variablesList.Add(new ModBusVariableFloat32("Задержка от вкл. ДД до измерения [1-9 сек.]", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned));
            lAddress += 2;
            
            lIndEnd = variablesList.Count;
            MakeNewGroupAndAddToBuf(lIndStart, lIndEnd, lColorsList.GetNextColor(), "Параметры потенциального ДД (0,4-2 V)");

            // Следующий фрагмент
            lIndStart = variablesList.Count;
            
            // The filter differential sensor parameters take 112 to 120.
            variablesList.Add(new ModBusVariableFloat32("Cмещение нуля датчика перепада на фильтре", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned)); 
            lAddress += 2;
            
            variablesList.Add(new ModBusVariableFloat32("Чувствительность датчика перепада на фильтре [В/кПа]", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned));
            lAddress += 2;
            
            variablesList.Add(new ModBusVariableFloat32("Коэффициент наклона прямой [кПа/ºС]", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned));
            lAddress += 2;
            
            variablesList.Add(new ModBusVariableFloat32("Коэффициент смещения нуля прямой [кПа]", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned));
            lAddress += 2;
            
            variablesList.Add(new ModBusVariableFloat32("максимальный перепад давления на фильтре -> НС «ненорма фильтра» [кПа]", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned));
            lAddress += 2;
            
            lIndEnd = variablesList.Count;
            MakeNewGroupAndAddToBuf(lIndStart, lIndEnd, lColorsList.GetNextColor(), "Параметры датчика перепада на фильтре (кубик)");

            // Следующий фрагмент
            lIndStart = variablesList.Count;
            
            // The same five-field layout is repeated for the second differential sensor at 122 to
            // 130.
            variablesList.Add(new ModBusVariableFloat32("Cмещение нуля датчика перепада на САГ", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned));
            lAddress += 2;
            
            variablesList.Add(new ModBusVariableFloat32("Чувствительность датчика перепада на САГ [В/кПа]", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned));
            lAddress += 2;
            
            variablesList.Add(new ModBusVariableFloat32("Коэффициент наклона прямой (САГ) [кПа/ ºС]", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned));
            lAddress += 2;
            
            variablesList.Add(new ModBusVariableFloat32("Коэффициент смещения нуля прямой (САГ) [кПа]", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned));
            lAddress += 2;
            
            variablesList.Add(new ModBusVariableFloat32("Максимальный перепад давления на САГ -> НС «ненорма САГ»[кПа]", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned));
            lAddress += 2;
            
            lIndEnd = variablesList.Count;
            MakeNewGroupAndAddToBuf(lIndStart, lIndEnd, lColorsList.GetNextColor(), "Параметры датчика перепада на САГ (кубик)");

            // Следующий фрагмент
            lIndStart = variablesList.Count;
            // The internal parameters take six floats at 132 to 142.
            variablesList.Add(new ModBusVariableFloat32("Внутрение опорное напряжение AD7793", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned)); 
            lAddress += 2;
            variablesList.Add(new ModBusVariableFloat32("KA Коэф. Формулы температуры", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned)); 
            lAddress += 2;
            variablesList.Add(new ModBusVariableFloat32("KB Коэф. Формулы температуры", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned)); 
            lAddress += 2;
            variablesList.Add(new ModBusVariableFloat32("Сопротивление Rref логометрической схемы", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned)); 
            lAddress += 2;
            variablesList.Add(new ModBusVariableFloat32("Сопротивление Pt резистора при 0°С", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned)); 
            lAddress += 2;
            variablesList.Add(new ModBusVariableFloat32("Коэффициент делителя на входе ДД (x:1, default 2,5)", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned)); 
            lAddress += 2;
            lIndEnd = variablesList.Count;
            MakeNewGroupAndAddToBuf(lIndStart, lIndEnd, lColorsList.GetNextColor(), "Внутренние параметры");
            
            // Следующий фрагмент
            lIndStart = variablesList.Count;
            // The gas composition entries sit at 144, 146 and 148, leaving lAddress at 150 where
            // the coefficient tables begin.
            variablesList.Add(new ModBusVariableFloat32("Азот (0-100%)", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned)); 
            lAddress += 2;
            variablesList.Add(new ModBusVariableFloat32("Углекислый газ (0-100%)", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned)); 
            lAddress += 2;
            variablesList.Add(new ModBusVariableFloat32("Плотность газа - константа (Rn_const)", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned)); 
            lAddress += 2;
            lIndEnd = variablesList.Count;
            MakeNewGroupAndAddToBuf(lIndStart, lIndEnd, lColorsList.GetNextColor(), "Cостав газа");

            // Следующий фрагмент
            for (int i = 0; i < 4; i++)
            {
                // Each 64-entry table is split into four groups of 16 so that each group gets its
                // own colour. All four groups of a table share one title.
                lIndStart = variablesList.Count;
                for (int j = 0; j < 16; j++)
                {
                    // The name index 16 * i + j numbers entries 0 to 63 across the four groups.
                    // For example, i = 2 and j = 5 give F37 at 150 + 2 * 37 = 224. The F table
                    // covers 150 to 276.
                    variablesList.Add(new ModBusVariableFloat32("F" + (16 * i + j).ToString(), lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned));
                    lAddress += 2;
                }
                lIndEnd = variablesList.Count;
                MakeNewGroupAndAddToBuf(lIndStart, lIndEnd, lColorsList.GetNextColor(), "Настройки К1");
            }

            // Следующий фрагмент
            for (int i = 0; i < 4; i++)
            {
                // The A table follows directly, at 278 to 404, that is 128 registers after the
                // start of the F table.
                lIndStart = variablesList.Count;
                for (int j = 0; j < 16; j++)
                {
                    variablesList.Add(new ModBusVariableFloat32("A" + (16 * i + j).ToString(), lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned));
                    lAddress += 2;
                }
                lIndEnd = variablesList.Count;
                MakeNewGroupAndAddToBuf(lIndStart, lIndEnd, lColorsList.GetNextColor(), "Настройки К2");
            }

            // Следующий фрагмент
            for (int i = 0; i < 4; i++)
            {
                // The K table occupies 406 to 532.
                lIndStart = variablesList.Count;
                for (int j = 0; j < 16; j++)
                {
                    variablesList.Add(new ModBusVariableFloat32("K" + (16 * i + j).ToString(), lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned));
                    lAddress += 2;
                }
                lIndEnd = variablesList.Count;
                MakeNewGroupAndAddToBuf(lIndStart, lIndEnd, lColorsList.GetNextColor(), "Настройки К3");
            }

            // Следующий фрагмент
            for (int i = 0; i < 4; i++)
            {
                // The dP table occupies 534 to 660.
                lIndStart = variablesList.Count;
                for (int j = 0; j < 16; j++)
                {
                    variablesList.Add(new ModBusVariableFloat32("dP" + (16 * i + j).ToString(), lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned));
                    lAddress += 2;
                }
                lIndEnd = variablesList.Count;
                MakeNewGroupAndAddToBuf(lIndStart, lIndEnd, lColorsList.GetNextColor(), "Настройки К4");
            }

            // Следующий фрагмент
            for (int i = 0; i < 4; i++)
            {
                // The Uk table occupies 662 to 788, so lAddress is 790 after this loop.
                lIndStart = variablesList.Count;
                for (int j = 0; j < 16; j++)
                {
                    variablesList.Add(new ModBusVariableFloat32("Uk" + (16 * i + j).ToString(), lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned));
                    lAddress += 2;
                }
                lIndEnd = variablesList.Count;
                MakeNewGroupAndAddToBuf(lIndStart, lIndEnd, lColorsList.GetNextColor(), "Настройки К5");
            }

            // Следующий фрагмент
            lIndStart = variablesList.Count;
            // The last block holds eleven entries at 790 to 810, and lAddress ends at 812, the
            // extent of the holding map.
            variablesList.Add(new ModBusVariableFloat32("Максимально допустимый перепад на фильтре", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned));
            lAddress += 2;
            
            variablesList.Add(new ModBusVariableFloat32("Максимально допустимый перепад на САГ", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned));
            lAddress += 2;
            
            // The UInt32 entries from here through 590 sit at 794, 796, 798 and 800. The float at
            // 593 takes 802.
            variablesList.Add(new ModBusVariableUInt32("Период измерения внутр. температуры и питания АЦП (x Period_DD х 10 сек.)", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned)); 
            lAddress += 2;
            
            variablesList.Add(new ModBusVariableUInt32("Кол-во диапазонов ЛКА (4-64)", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned)); 
            lAddress += 2;
            
            variablesList.Add(new ModBusVariableUInt32("Порог шума процедуры анализа (1-99%, default 25%)", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned));
            lAddress += 2;
            
            variablesList.Add(new ModBusVariableUInt32("Допустимое отклонение периодов (степень двойки, 2-64, default 16)", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned));
            lAddress += 2;
            
            variablesList.Add(new ModBusVariableFloat32("Верхний предел частоты для доп.процессора", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned)); 
            lAddress += 2;
            
            // The two sleep delays are at 804 and 806.
            variablesList.Add(new ModBusVariableUInt32("(U1Modbus_DelaySleep) Задержка вхождения в SLEEP после приёма последнего байта, мс (default 100)", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned));
            lAddress += 2;
            
            variablesList.Add(new ModBusVariableUInt32("(U2Modbus_DelaySleep) Задержка вхождения в SLEEP после приёма последнего байта, мс (default 100)", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned)); 
            lAddress += 2;
            
            // The reserve entries at 808 and 810 still take their registers, so they keep the
            // addresses of anything added after them stable.
            variablesList.Add(new ModBusVariableFloat32("Rezerv0 (Float32)", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned)); 
            lAddress += 2;
            
            variablesList.Add(new ModBusVariableUInt32("Rezerv1 (UInt32)", lAddress, lMemSeg, lTypeBytesValue, lIsUnsigned)); 
            lAddress += 2;
            
            lIndEnd = variablesList.Count;
            // This closes the final block, registering indices for the eleven entries just added
            // as one group.
            MakeNewGroupAndAddToBuf(lIndStart, lIndEnd, lColorsList.GetNextColor(), "Cостав газа");
            #endregion
        }
    }
}
