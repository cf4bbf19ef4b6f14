/*
 * Builds the register map of one Modbus slave device by filling the inherited variablesList with
 * typed variable descriptors and splitting them into colored, titled groups. All of the work
 * happens in the constructor. A running register address, StartMemAdr, advances by the width of
 * each variable: first through the input-register segment from address 0, then through the
 * holding-register segment after a reset to 0. Each group is framed by reading variablesList.Count
 * before and after its Add calls. That index range, the next color from one shared ColorPicker and
 * a title are then passed to MakeNewGroupAndAddToBuf. The order of the Add calls therefore fixes
 * both the register addresses and the group boundaries, so inserting or moving a variable shifts
 * every address after it in the same segment.
 */
using System;
using CALRATOR.ModBusAPI;

namespace CALRATOR.ModBus.SPISC
{
	/// <summary>
	/// SerializableAttribute is not inherited by derived types, so this class has to carry it
	/// itself to be processed by .NET serialization.
	/// </summary>
	[Serializable]
	class GFG_A_01 : ModBusSlaveDevice
	{
		/// <summary>
		/// The base call passes fixed arguments, including the display name. The body only appends
		/// to the inherited variablesList, which must already exist when the body starts; C# runs
		/// base constructors and base field initializers before this body.
		/// </summary>
		public GFG_A_01()
			: base(1, "Расходомер GFG-A (ПП)", 50, 1000, 1)
		{
			// Holder for variables that need ShowHex set before they are added. The list keeps
			// each object, so pointing mbv at a new variable later leaves earlier entries
			// unchanged.
			ModBusVariable			mbv;
			// One picker for the whole map, asked exactly once per group, so group colors follow
			// the order in which groups are created.
			ColorPicker				colorPicker = new ColorPicker();
			// This single byte order is handed to every Float32 and UInt32 variable in both
			// segments. The ModBusVariableTelefonAKO_00 entries are constructed without it.
			ModBusBytesOrder		mbo = ModBusBytesOrder.BE_3412;
			// Passed as the last argument of every Float32 variable and never changed, so all
			// floats are built the same way.
			bool					isMicrochip = false;
			// Used only by the analyzer status word. Every other UInt32 variable passes a literal
			// false in that position.
			bool					isBCD = false;
			// Index of the first variable in the group being built, read before any of that
			// group's Add calls.
			int						GroupStart;
			// Read after the group's last Add, so it is one past the group's last index. For
			// example, if the list is empty on entry, the thermometer group gets GroupStart 0 and
			// GroupEnd 3.
			int						GroupEnd;
			// Segment tag for every variable until the switch to holding registers after the
			// input-register blocks.
			ModBusMemSegment		mbms = ModBusMemSegment.InputRegisters;
			// Running register address. Each Float32 and UInt32 spans two 16-bit registers and
			// advances it by 2, so addresses within a segment are contiguous with no gaps.
			ushort					StartMemAdr = 0;
			
			//--- Input Register's

			//-- Блок параметров термометра
			GroupStart = variablesList.Count;

			// With StartMemAdr at 0, the three thermometer floats land at 0, 2 and 4, and the next
			// block starts at 6.
			variablesList.Add(new ModBusVariableFloat32("Сопротивление датчика температуры газа", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;

			variablesList.Add(new ModBusVariableFloat32("Температура газа", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;

			variablesList.Add(new ModBusVariableFloat32("Температура газа усреднённая", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;

			GroupEnd = variablesList.Count;
			// Must come after the group's Add calls, because GroupEnd only covers the new
			// variables once they are in the list.
			MakeNewGroupAndAddToBuf(GroupStart, GroupEnd, colorPicker.GetNextColor(), "Параметры термометра");


			//-- Блок параметров САГ
			GroupStart = variablesList.Count;

			// This block continues at 6, 8 and 10.
			variablesList.Add(new ModBusVariableFloat32("Частота", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;

			variablesList.Add(new ModBusVariableFloat32("Частота усреднённая", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;

			variablesList.Add(new ModBusVariableFloat32("Процент периодов", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;

			GroupEnd = variablesList.Count;
			MakeNewGroupAndAddToBuf(GroupStart, GroupEnd, colorPicker.GetNextColor(), "Параметры САГ");

			//-- Блок анализатора колебаний
			GroupStart = variablesList.Count;

			// Two floats at 12 and 14 precede the status word.
			variablesList.Add(new ModBusVariableFloat32("Частота доп. процессора", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;

			variablesList.Add(new ModBusVariableFloat32("Процент периодов доп. процессора", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;

			// A UInt32 rather than a float, built into mbv first so ShowHex can be switched on
			// before the list takes it. StartMemAdr is 16 here.
			mbv = new ModBusVariableUInt32("Статус доп. процессора", StartMemAdr, mbms, mbo, isBCD);
			mbv.ShowHex = true;
			variablesList.Add(mbv);
			StartMemAdr += 2;

			GroupEnd = variablesList.Count;
			MakeNewGroupAndAddToBuf(GroupStart, GroupEnd, colorPicker.GetNextColor(), "Анализатора колебаний");

			//-- Блок параметров ДД
			GroupStart = variablesList.Count;
			
			// Pressure-sensor values at 18, 20 and 22.
			variablesList.Add(new ModBusVariableFloat32("Напряжение ДД", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableFloat32("Избыточное давление газа", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableFloat32("Абсолютное давление газа", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;

			GroupEnd = variablesList.Count;
			MakeNewGroupAndAddToBuf(GroupStart, GroupEnd, colorPicker.GetNextColor(), "Параметры ДД");

			//-- Блок параметров ДД усреднённые
			GroupStart = variablesList.Count;
			
			// Averaged counterparts at 24, 26 and 28, directly after the instantaneous ones.
			variablesList.Add(new ModBusVariableFloat32("Напряжение ДД усреднённое", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableFloat32("Избыточное давление газа усреднённое", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableFloat32("Абсолютное давление газа усреднённое", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;

			GroupEnd = variablesList.Count;
			MakeNewGroupAndAddToBuf(GroupStart, GroupEnd, colorPicker.GetNextColor(), "Параметры ДД усреднённые");

			//-- Блок первичных параметров
			GroupStart = variablesList.Count;
			
			// Primary parameters at 30, 32 and 34.
			variablesList.Add(new ModBusVariableFloat32("Температура газа  - первичный параметр (при  тесте - TemperC_test)", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableFloat32("Абс. давление газа  - первичный параметр (при  тесте - Pabs_test)", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableFloat32("Частота - перв. параметр (при  тесте - Freq_test)", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;

			GroupEnd = variablesList.Count;
			MakeNewGroupAndAddToBuf(GroupStart, GroupEnd, colorPicker.GetNextColor(), "Первичные параметры");

			//-- Блок Ksg
			GroupStart = variablesList.Count;
			
			// Four floats at 36, 38, 40 and 42; this group is one variable wider than the
			// preceding ones.
			variablesList.Add(new ModBusVariableFloat32("Промежуточные данные Ksg (Bm_out)", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableFloat32("Промежуточные данные Ksg (Cm_out)", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableFloat32("Коэффициент сжатия ", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableFloat32("Плотность газа - расчётная", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;

			GroupEnd = variablesList.Count;
			MakeNewGroupAndAddToBuf(GroupStart, GroupEnd, colorPicker.GetNextColor(), "Расчёт Ksg");

			//-- Блок расчёта Qst и Qrab - расчета расхода
			GroupStart = variablesList.Count;

			// Flow calculation values at 44, 46 and 48.
			variablesList.Add(new ModBusVariableFloat32("Диапазон", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableFloat32("Рабочий расход газа", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableFloat32("Расход, приведённый к стандартным условиям", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;
			
			GroupEnd = variablesList.Count;
			MakeNewGroupAndAddToBuf(GroupStart, GroupEnd, colorPicker.GetNextColor(), "Расчёт расхода");

			//--Блок фильтра
			GroupStart = variablesList.Count;

			// Five floats from 50 to 58, leaving StartMemAdr at 60.
			variablesList.Add(new ModBusVariableFloat32("Напряжение датчика перепада на фильтре", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableFloat32("Напряжение датчика перепада на САГ", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableFloat32("Перепад на фильтре", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableFloat32("Перепад на САГ", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableFloat32("Ошибка в % между расходом по F и по dPd", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;

			GroupEnd = variablesList.Count;
			MakeNewGroupAndAddToBuf(GroupStart, GroupEnd, colorPicker.GetNextColor(), "Фильтр (кубик)");

			//-- Блок дискретных регистров (Alarm, Warning)
			GroupStart = variablesList.Count;
	
			// The diagnostics block starts at 60 with two hex-shown status words, at 60 and 62.
			mbv = new ModBusVariableUInt32("Нештатные ситуации", StartMemAdr, mbms, mbo, false);
			mbv.ShowHex = true;
			variablesList.Add(mbv);
			StartMemAdr += 2;

			mbv = new ModBusVariableUInt32("Предупреждения", StartMemAdr, mbms, mbo, false);
			mbv.ShowHex = true;
			variablesList.Add(mbv);
			StartMemAdr += 2;

			// The measurement counter at 64 is shown in decimal because ShowHex is not set on it.
			// The four floats that follow fill 66 to 72.
			variablesList.Add(new ModBusVariableUInt32("Номер текущего измерения", StartMemAdr, mbms, mbo, false));
			StartMemAdr += 2;

			variablesList.Add(new ModBusVariableFloat32("Температура кристалла АЦП0", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;

			variablesList.Add(new ModBusVariableFloat32("Напряжение питания АЦП0", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;

			variablesList.Add(new ModBusVariableFloat32("Температура кристалла АЦП1", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;

			variablesList.Add(new ModBusVariableFloat32("Напряжение питания АЦП1", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;

			GroupEnd = variablesList.Count;
			MakeNewGroupAndAddToBuf(GroupStart, GroupEnd, colorPicker.GetNextColor(), "Диагностика");

			//--Блок напряжений на входах АЦП
			GroupStart = variablesList.Count;
			
			// ADC input voltages at 74, 76, 78 and 80.
			variablesList.Add(new ModBusVariableFloat32("Vadc_intDD", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableFloat32("Vadc_intT", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableFloat32("Vadc_extDD1", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableFloat32("Vadc_extDD2", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;

			GroupEnd = variablesList.Count;
			MakeNewGroupAndAddToBuf(GroupStart, GroupEnd, colorPicker.GetNextColor(), "Напряжения на входах АЦП");

			//--Блок hex-кодов АЦП
			GroupStart = variablesList.Count;

			// Eight raw ADC codes, all shown in hex, occupy 82 to 96.
			mbv = new ModBusVariableUInt32("Kod_intDD", StartMemAdr, mbms, mbo, false);
			mbv.ShowHex = true;
			variablesList.Add(mbv);
			StartMemAdr += 2;

			mbv = new ModBusVariableUInt32("Kod_intT", StartMemAdr, mbms, mbo, false);
			mbv.ShowHex = true;
			variablesList.Add(mbv);
			StartMemAdr += 2;

			mbv = new ModBusVariableUInt32("Kod_intCT0", StartMemAdr, mbms, mbo, false);
			mbv.ShowHex = true;
			variablesList.Add(mbv);
			StartMemAdr += 2;
			
			mbv = new ModBusVariableUInt32("Kod_intVdd0", StartMemAdr, mbms, mbo, false);
			mbv.ShowHex = true;
			variablesList.Add(mbv);
			StartMemAdr += 2;
			
			mbv = new ModBusVariableUInt32("Kod_extDD1", StartMemAdr, mbms, mbo, false);
			mbv.ShowHex = true;
			variablesList.Add(mbv);
			StartMemAdr += 2;
			
			mbv = new ModBusVariableUInt32("Kod_extDD2", StartMemAdr, mbms, mbo, false);
			mbv.ShowHex = true;
			variablesList.Add(mbv);
			StartMemAdr += 2;

			mbv = new ModBusVariableUInt32("Kod_extCT0", StartMemAdr, mbms, mbo, false);
			mbv.ShowHex = true;
			variablesList.Add(mbv);
			StartMemAdr += 2;

			mbv = new ModBusVariableUInt32("Kod_extVdd0", StartMemAdr, mbms, mbo, false);
			mbv.ShowHex = true;
			variablesList.Add(mbv);
			StartMemAdr += 2;

			GroupEnd = variablesList.Count;
			MakeNewGroupAndAddToBuf(GroupStart, GroupEnd, colorPicker.GetNextColor(), "Hex-коды АЦП");

			//---Блок счётчиков ошибок АЦП
			GroupStart = variablesList.Count;
			
			// Eight error counters from 98 to 112, added directly, so they display in decimal.
			variablesList.Add(new ModBusVariableUInt32("Error_intDD", StartMemAdr, mbms, mbo, false));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableUInt32("Error_intT", StartMemAdr, mbms, mbo, false));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableUInt32("Error_intCT0", StartMemAdr, mbms, mbo, false));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableUInt32("Error_intVdd0", StartMemAdr, mbms, mbo, false));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableUInt32("Error_extDD1", StartMemAdr, mbms, mbo, false));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableUInt32("Error_extDD2", StartMemAdr, mbms, mbo, false));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableUInt32("Error_extCT0", StartMemAdr, mbms, mbo, false));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableUInt32("Error_extVdd0", StartMemAdr, mbms, mbo, false));
			StartMemAdr += 2;

			GroupEnd = variablesList.Count;
			MakeNewGroupAndAddToBuf(GroupStart, GroupEnd, colorPicker.GetNextColor(), "Счётчики ошибок АЦП");

			//--Блок локального архива - основные параметры первичного измерения
			GroupStart = variablesList.Count;

			// The archive block starts at 114. Twelve floats fill 114 to 136, then two UInt32
			// words follow at 138 and 140.
			variablesList.Add(new ModBusVariableFloat32("Расход приведенный к стандартным условиям (st_Qc)", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableFloat32("Температура газа (st_TemperC)", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableFloat32("Абсолютное давление газа (st_Pabs)", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableFloat32("Частота (st_Frequency)", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableFloat32("Напряжение ДД (st_Vdd)", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableFloat32("Рабочий расход газа (st_Qrab)", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableFloat32("Избыточное давление газа (st_Pizb)", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableFloat32("Коэффициент сжатия (st_Ksg)", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableFloat32("Перепад на фильтре (st_dPf)", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableFloat32("Перепад на САГ (st_dPd)", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableFloat32("Ошибка в % между расходом по F и по dPd (st_Qerr)", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableFloat32("Диапазон (st_Diap)", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;

			// Unlike the live alarm and warning words at 60 and 62, these two are added without
			// ShowHex.
			variablesList.Add(new ModBusVariableUInt32("32-битное слово НС (st_Alarm)", StartMemAdr, mbms, mbo, false));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableUInt32("32-битное слово предупреждений (st_Warning)", StartMemAdr, mbms, mbo, false));
			StartMemAdr += 2;

			GroupEnd = variablesList.Count;
			// Closes the last input-register group. StartMemAdr is 142 here, so the input segment
			// covers registers 0 to 141.
			MakeNewGroupAndAddToBuf(GroupStart, GroupEnd, colorPicker.GetNextColor(), "Input Register's");

			//--Holding регистры (н.у.)

			mbms = ModBusMemSegment.HoldingRegisters;
			// Holding registers have their own address space, so the counter restarts at 0. The
			// segment switch on the previous line has to come first, or the following variables
			// would be tagged as input registers at reused addresses.
			StartMemAdr = 0;

			//-- Идентификаторы
			GroupStart = variablesList.Count;
			
			// The first holding variable sits at 0.
			variablesList.Add(new ModBusVariableUInt32("Сетевой адрес прибора", StartMemAdr, mbms, mbo, false));
			StartMemAdr += 2;
			
			// The control word at 2 is shown in hex. The two version floats follow at 4 and 6.
			mbv = new ModBusVariableUInt32("Регистр управления (32 бита)", StartMemAdr, mbms, mbo, false);
			mbv.ShowHex = true;
			variablesList.Add(mbv);
			StartMemAdr += 2;
			
			variablesList.Add(new ModBusVariableFloat32("Версия метролог. значимого ПО", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableFloat32("Версия метролог. незначимого ПО", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;

			// Starts at 8 and takes no byte-order argument. The step of 10 registers after it
			// keeps the next entry from overlapping it, so the four entries start at 8, 18, 28 and
			// 38.
			variablesList.Add(new ModBusVariableTelefonAKO_00("Серийный номер", StartMemAdr, mbms, true));
			StartMemAdr += 10;

			variablesList.Add(new ModBusVariableTelefonAKO_00("Название прибора", StartMemAdr, mbms, true));
			StartMemAdr += 10;

			variablesList.Add(new ModBusVariableTelefonAKO_00("Дата производства", StartMemAdr, mbms, true));
			StartMemAdr += 10;

			variablesList.Add(new ModBusVariableTelefonAKO_00("Производитель", StartMemAdr, mbms, true));
			StartMemAdr += 10;

			// The identifier block ends with StartMemAdr at 48.
			GroupEnd = variablesList.Count;
			MakeNewGroupAndAddToBuf(GroupStart, GroupEnd, colorPicker.GetNextColor(), "Идентификаторы");

			//-- Блок параметров прибора
			GroupStart = variablesList.Count;
			
			// Seven UInt32 device settings from 48 to 60.
			variablesList.Add(new ModBusVariableUInt32("Кол-во усредняемых отсчётов частоты (1-10) (N_Freq)", StartMemAdr, mbms, mbo, false));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableUInt32("Период измерения давления, (х10 сек)", StartMemAdr, mbms, mbo, false));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableUInt32("Период измерения перепадов на фильтре и/или САГ (x Period_DD х 10)", StartMemAdr, mbms, mbo, false));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableUInt32("Период вычисления Ksg (x Period_DD х 10 сек)", StartMemAdr, mbms, mbo, false));
			StartMemAdr += 2;

			variablesList.Add(new ModBusVariableUInt32("Текущий экран ЖКИ ( default 0 )", StartMemAdr, mbms, mbo, false));
			StartMemAdr += 2;

			variablesList.Add(new ModBusVariableUInt32("Яркость подсветки ЖКИ (0 - 65535)", StartMemAdr, mbms, mbo, false));
			StartMemAdr += 2;

			variablesList.Add(new ModBusVariableUInt32("Контрастность ЖКИ ( default 154 )", StartMemAdr, mbms, mbo, false));
			StartMemAdr += 2;

			GroupEnd = variablesList.Count;
			MakeNewGroupAndAddToBuf(GroupStart, GroupEnd, colorPicker.GetNextColor(), "Параметры прибора");

			//-- Блок параметров настройки
			GroupStart = variablesList.Count;
			
			// Seven configuration floats from 62 to 74.
			variablesList.Add(new ModBusVariableFloat32("Диаметр (Dy)", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableFloat32("Атмосферное давление при н.у. (Patm)", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableFloat32("Верхний предел частоты САГ (Fmax)", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableFloat32("Нижний предел частоты САГ (Fmin)", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableFloat32("Коэффициент сжимаемости - константа (Ksg_const)", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableFloat32("Договорное абсолютное давление (Pabs_dog)", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableFloat32("Договорное значение температуры (TemperC_dog)", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;

			GroupEnd = variablesList.Count;
			MakeNewGroupAndAddToBuf(GroupStart, GroupEnd, colorPicker.GetNextColor(), "Настр. Параметры");

			//-- Блок поправок
			GroupStart = variablesList.Count;
			
			// Six correction floats from 76 to 86, in multiplier and addend pairs.
			variablesList.Add(new ModBusVariableFloat32("Множитель поправки по расходу", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableFloat32("Слагаемое поправки по расходу", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableFloat32("Множитель поправки по температуре", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableFloat32("Слагаемое поправки по температуре", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableFloat32("Множитель поправки по давлению", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableFloat32("Слагаемое поправки по давлению", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;

			GroupEnd = variablesList.Count;
			MakeNewGroupAndAddToBuf(GroupStart, GroupEnd, colorPicker.GetNextColor(), "Поправки");

			//--Блок тестовых значений
			GroupStart = variablesList.Count;
			
			// Three test values at 88, 90 and 92.
			variablesList.Add(new ModBusVariableFloat32("Тестовое значение температуры", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableFloat32("Тестовое абсолютное давление", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableFloat32("Тестовое значение частоты", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;

			GroupEnd = variablesList.Count;
			MakeNewGroupAndAddToBuf(GroupStart, GroupEnd, colorPicker.GetNextColor(), "Тестовые значения");

			//-- Блок пределы НС
			GroupStart = variablesList.Count;
			
			// Four limit floats from 94 to 100.
			variablesList.Add(new ModBusVariableFloat32("Верхний порог срабатывания НС по темп.", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableFloat32("Нижний порог срабатывания НС по темп.", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableFloat32("Верхний порог срабатывания НС по ДД", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableFloat32("Нижний порог срабатывания НС по ДД", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;

			GroupEnd = variablesList.Count;
			MakeNewGroupAndAddToBuf(GroupStart, GroupEnd, colorPicker.GetNextColor(), "Пределы НС");

			//-- Блок параметр ДД
			GroupStart = variablesList.Count;
			
			// Five floats from 102 to 110.
			variablesList.Add(new ModBusVariableFloat32("Макс. Udd", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableFloat32("Миним. Udd", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableFloat32("Макс. давление ДД", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableFloat32("Миним. давление ДД", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableFloat32("Задержка от вкл. ДД до измерения [1-9 сек.]", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;

			GroupEnd = variablesList.Count;
			MakeNewGroupAndAddToBuf(GroupStart, GroupEnd, colorPicker.GetNextColor(), "Параметры потенциального ДД (0,4-2 V)");

			//-- Блок параметры ДД (фильтр). Кубик
			GroupStart = variablesList.Count;
			
			// Five floats from 112 to 120 for the filter sensor.
			variablesList.Add(new ModBusVariableFloat32("Cмещение нуля датчика перепада на фильтре", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableFloat32("Чувствительность датчика перепада на фильтре [В/кПа]", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableFloat32("Коэффициент наклона прямой [кПа/ºС]", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableFloat32("Коэффициент смещения нуля прямой [кПа]", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableFloat32("максимальный перепад давления на фильтре -> НС «ненорма фильтра» [кПа]", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;

			GroupEnd = variablesList.Count;
			MakeNewGroupAndAddToBuf(GroupStart, GroupEnd, colorPicker.GetNextColor(), "Параметры датчика перепада на фильтре (кубик)");

			//-- Блок параметры ДД (САГ). Кубик
			GroupStart = variablesList.Count;
			
			// The same five-float layout repeats from 122 to 130 for the second sensor.
			variablesList.Add(new ModBusVariableFloat32("Cмещение нуля датчика перепада на САГ", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableFloat32("Чувствительность датчика перепада на САГ [В/кПа]", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableFloat32("Коэффициент наклона прямой (САГ) [кПа/ ºС]", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableFloat32("Коэффициент смещения нуля прямой (САГ) [кПа]", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableFloat32("Максимальный перепад давления на САГ -> НС «ненорма САГ»[кПа]", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;

			GroupEnd = variablesList.Count;
			MakeNewGroupAndAddToBuf(GroupStart, GroupEnd, colorPicker.GetNextColor(), "Параметры датчика перепада на САГ (кубик)");

			//-- Внутрение параметры
			GroupStart = variablesList.Count;
			
			// Six internal floats from 132 to 142.
			variablesList.Add(new ModBusVariableFloat32("Внутрение опорное напряжение AD7793", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableFloat32("KA Коэф. Формулы температуры", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableFloat32("KB Коэф. Формулы температуры", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableFloat32("Сопротивление Rref логометрической схемы", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableFloat32("Сопротивление Pt резистора при 0°С", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableFloat32("Коэффициент делителя на входе ДД (x:1, default 2,5)", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;

			GroupEnd = variablesList.Count;
			MakeNewGroupAndAddToBuf(GroupStart, GroupEnd, colorPicker.GetNextColor(), "Внутренние параметры");

			//-- Состав газа
			GroupStart = variablesList.Count;
			
			// Three floats at 144, 146 and 148, leaving StartMemAdr at 150 for the tables below.
			variablesList.Add(new ModBusVariableFloat32("Азот (0-100%)", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableFloat32("Углекислый газ (0-100%)", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableFloat32("Плотность газа - константа (Rn_const)", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;

			GroupEnd = variablesList.Count;
			MakeNewGroupAndAddToBuf(GroupStart, GroupEnd, colorPicker.GetNextColor(), "Cостав газа");

			// Four groups of 16 floats named F0 to F63. The name index is 16*i+j, so i=2, j=5
			// gives F37. Starting at 150, each group spans 32 registers: F0 at 150, F16 at 182,
			// F32 at 214, F48 at 246. The loop leaves StartMemAdr at 278.
			for (int i = 0; i < 4; i++)
			{
				GroupStart = variablesList.Count;

				for (int j = 0; j < 16; j++)
				{
					// The address comes only from the running counter, so element n sits at 150 +
					// 2n; for example, F37 is at 224.
					variablesList.Add(new ModBusVariableFloat32("F" + ((16 * i) + j).ToString(), StartMemAdr, mbms, mbo, isMicrochip));
					StartMemAdr += 2;
				}

				GroupEnd = variablesList.Count;
				// GroupStart is re-read on every outer pass, so the four groups cover separate
				// index ranges. All four receive the same title but each gets its own color.
				MakeNewGroupAndAddToBuf(GroupStart, GroupEnd, colorPicker.GetNextColor(), "Настройки К1");
			}

			// Same four-by-sixteen layout for A0 to A63, occupying 278 to 404 and ending at 406.
			for (int i = 0; i < 4; i++)
			{
				GroupStart = variablesList.Count;

				for (int j = 0; j < 16; j++)
				{
					variablesList.Add(new ModBusVariableFloat32("A" + ((16 * i) + j).ToString(), StartMemAdr, mbms, mbo, isMicrochip));
					StartMemAdr += 2;
				}

				GroupEnd = variablesList.Count;
				MakeNewGroupAndAddToBuf(GroupStart, GroupEnd, colorPicker.GetNextColor(), "Настройки К2");
			}

			// K0 to K63 occupy 406 to 532, ending at 534.
			for (int i = 0; i < 4; i++)
			{
				GroupStart = variablesList.Count;

				for (int j = 0; j < 16; j++)
				{
					variablesList.Add(new ModBusVariableFloat32("K" + ((16 * i) + j).ToString(), StartMemAdr, mbms, mbo, isMicrochip));
					StartMemAdr += 2;
				}

				GroupEnd = variablesList.Count;
				MakeNewGroupAndAddToBuf(GroupStart, GroupEnd, colorPicker.GetNextColor(), "Настройки К3");
			}

			// dP0 to dP63 occupy 534 to 660, ending at 662.
			for (int i = 0; i < 4; i++)
			{
				GroupStart = variablesList.Count;

				for (int j = 0; j < 16; j++)
				{
					variablesList.Add(new ModBusVariableFloat32("dP" + ((16 * i) + j).ToString(), StartMemAdr, mbms, mbo, isMicrochip));
					StartMemAdr += 2;
				}

				GroupEnd = variablesList.Count;
				MakeNewGroupAndAddToBuf(GroupStart, GroupEnd, colorPicker.GetNextColor(), "Настройки К4");
			}

			// Uk0 to Uk63 occupy 662 to 788, leaving StartMemAdr at 790.
			for (int i = 0; i < 4; i++)
			{
				GroupStart = variablesList.Count;

				for (int j = 0; j < 16; j++)
				{
					variablesList.Add(new ModBusVariableFloat32("Uk" + ((16 * i) + j).ToString(), StartMemAdr, mbms, mbo, isMicrochip));
					StartMemAdr += 2;
				}

				GroupEnd = variablesList.Count;
				MakeNewGroupAndAddToBuf(GroupStart, GroupEnd, colorPicker.GetNextColor(), "Настройки К5");
			}

			// The last group mixes Float32 and UInt32 variables. Both advance the address by 2, so
			// its nine variables take 790 to 806.
			GroupStart = variablesList.Count;
			
			variablesList.Add(new ModBusVariableFloat32("Максимально допустимый перепад на фильтре", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableFloat32("Максимально допустимый перепад на САГ", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;
			// The four unsigned settings sit at 794, 796, 798 and 800, and pass a literal false as
			// their last argument.
			variablesList.Add(new ModBusVariableUInt32("Период измерения внутр. температуры и питания АЦП (x Period_DD х 10 сек.)", StartMemAdr, mbms, mbo, false));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableUInt32("Кол-во диапазонов ЛКА (4-64)", StartMemAdr, mbms, mbo, false));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableUInt32("Порог шума процедуры анализа (1-99%, default 25%)", StartMemAdr, mbms, mbo, false));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableUInt32("Допустимое отклонение периодов (степень двойки, 2-64, default 16)", StartMemAdr, mbms, mbo, false));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableFloat32("Верхний предел частоты для доп.процессора", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;
			// The two reserved variables are at 804 and 806, after the float at 802.
			variablesList.Add(new ModBusVariableFloat32("Rezerv_Float32", StartMemAdr, mbms, mbo, isMicrochip));
			StartMemAdr += 2;
			variablesList.Add(new ModBusVariableUInt32("Rezerv_UInt32", StartMemAdr, mbms, mbo, false));
			StartMemAdr += 2;

			GroupEnd = variablesList.Count;
			// Closes the final group. StartMemAdr ends at 808, so the holding map covers registers
			// 0 to 807.
			MakeNewGroupAndAddToBuf(GroupStart, GroupEnd, colorPicker.GetNextColor(), "Cостав газа");
		}
	}
}
